/*
 * Plays hands at a classic table through the client UI and checks the table panel's seats, pot,
 * chips, cards, chat, gifts and menus. Each test seats the player with the base class's Table,
 * then reads labels and sprite names under the ZhaJinHuaPanel. Some tests change server state
 * directly, setting the player's gold through Me or fixing the next cards with Deal, so that a
 * chosen case such as all-in or a trail hand happens. Several waits poll the UI and act from
 * inside the condition, so one loop both plays the turns and watches for the result.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class TableTests : Play
{
    /// <summary>
    /// Path prefix of the table panel that almost every path below builds on.
    /// </summary>
    const string Z = "UI Root/ZhaJinHuaPanel/";
    const string Pot = Z + "PotLabel/PotText";
    const string Rounds = Z + "RoundsLabel/RoundsText";
    const string MyChips = Z + "UserInfo/ChipsCount";
    const string Blind = Z + "HandleCol/BlindButton";
    const string Profile = "UI Root/ProFilePanel/ProFileBox/";
    /// <summary>
    /// Card codes written into the player's hand by Deal; the jackpot and show tests rely on this
    /// hand.
    /// </summary>
    static readonly int[] AceTrail = { 1141, 1142, 1143 };

    /// <summary>
    /// It is the player's turn when the countdown background on the player's own info is shown.
    /// </summary>
    static bool MyTurn { get { return Shown(Z + "UserInfo/CountDownBG"); } }
    /// <summary>
    /// int.Parse allows no group separators, so Num only suits labels showing plain digits such as
    /// the pot, chips and round counter.
    /// </summary>
    static int Num(string path) { return int.Parse(Text(path)); }
    static Account Me { get { return Accounts.Get(PlayerData.Instance.GameID); } }
    /// <summary>
    /// Paths of the opponent seats that are shown, checked at seats 1, 2, 4 and 5 only.
    /// </summary>
    static string[] Opponents { get { return new[] { 1, 2, 4, 5 }.Select(i => Z + "PlayerInfo_" + i).Where(Shown).ToArray(); } }

    /// <summary>The sprite names of the shown children under path.</summary>
    static List<string> Sprites(string path)
    {
        List<string> l = new List<string>();
        foreach (Transform t in EnginePlayer.FindPath(path).transform)
            if (t.gameObject.activeInHierarchy) l.Add(t.GetComponent<UISprite>().spriteName);
        return l;
    }

    /// <summary>
    /// Collects the child sprite name of each child whose own sprite is "card_u", giving one entry
    /// per such card; other cards are skipped.
    /// </summary>
    static List<string> Ranks(string path)
    {
        List<string> l = new List<string>();
        foreach (Transform t in EnginePlayer.FindPath(path).transform)
            if (t.GetComponent<UISprite>().spriteName == "card_u") l.Add(t.GetChild(0).GetComponent<UISprite>().spriteName);
        return l;
    }

    /// <summary>
    /// Counts the entries equal to "card_b_14" or "card_r_14".
    /// </summary>
    static int Aces(IEnumerable<string> ranks) { return ranks.Count(r => r == "card_b_14" || r == "card_r_14"); }

    static float Alpha(string path) { return EnginePlayer.FindPath(path).GetComponent<UISprite>().alpha; }

    /// <summary>
    /// Stores the cards under the player's game id in Tables.Hands while holding its lock.
    /// </summary>
    static void Deal(int[] cards) { lock (Tables.Hands) Tables.Hands[PlayerData.Instance.GameID] = cards; }

    [Fact]
    public void J25_SeatedWithTwoOpponentsJackpotShownAndHandDealt()
    {
        Table();
        Assert.Equal(2, Opponents.Length);
        // The two opponents must have distinct, non-empty names.
        Assert.Equal(2, Opponents.Select(o => Text(o + "/PlayerName")).Where(n => n != "").Distinct().Count());
        Assert.Equal("Guest10001", Text(Z + "UserInfo/UserName"));
        Until(() => Text(Z + "Jackpot/JackpotLabel") == "500,000");
        // The pot is expected to reach 300 once AnimBox holds nine sprites.
        Until(() => Sprites(Z + "AnimBox").Count == 9 && Text(Pot) == "300", 20);
        Assert.Equal("20900", Text(MyChips));

        // A show named with a player this table does not hold, and that player's coupons, pass by.
        NetClient.Instance.myNetWork.OnRequestHandle("S2CRoomInfo", new SpObject(SpObject.ArgType.ARG_TABLE, "invite", PlayerData.Instance.GameID, "invitee", 999999));
        NetClient.Instance.myNetWork.OnRequestHandle("S2CAttrChange", new SpObject(SpObject.ArgType.ARG_TABLE, "sAttr", "coupon", "val", 5, "pid", 999999));
    }

    [Fact]
    public void J26_SeeButtonTurnsOwnCardsFaceUp()
    {
        Table();
        Deal(new[] { 1141, 1132, 1123 });
        Until(() => Shown(Z + "SeeButton"), 20);
        Click(Z + "SeeButton");
        Until(() => Ranks(Z + "AnimBox").Count == 3);
        Assert.Equal(new[] { "card_b_12", "card_b_14", "card_r_13" }, Ranks(Z + "AnimBox").OrderBy(r => r));
        Assert.False(Shown(Z + "SeeButton"));
    }

    [Fact]
    public void J27_ChaalAndRaiseMoveChipsToThePot()
    {
        Table();
        Until(() => MyTurn, 40);
        // The chaal amount is read from the button label before clicking, so the expected pot and
        // chips follow from it.
        int pot = Num(Pot), chips = Num(MyChips), chaal = Num(Blind + "/chaalBox/ChaalLabel"), round = Num(Rounds);
        Click(Blind);
        Until(() => Num(Pot) == pot + chaal && Num(MyChips) == chips - chaal);
        Until(() => !MyTurn);
        Until(() => MyTurn, 40);
        Assert.Equal(round + 1, Num(Rounds));
        pot = Num(Pot);
        chips = Num(MyChips);
        int raise = Num(Z + "HandleCol/RaiseButton/RaiseLabel");
        Click(Z + "HandleCol/RaiseButton");
        Until(() => Num(Pot) == pot + raise && Num(MyChips) == chips - raise);
    }

    [Fact]
    public void J28_J38_AllInWithLowChipsAndATrailWinsTheJackpot()
    {
        Table();
        // With 300 gold the player cannot cover a normal chaal, so the blind button is expected to
        // offer all-in and the raise button to be disabled.
        Me.Gold = 300;
        Deal(AceTrail);
        Until(() => MyTurn, 40);
        Assert.True(Shown(Blind + "/allin"));
        Assert.False(Shown(Blind + "/chaalBox"));
        Assert.Equal("disabled: " + Z + "HandleCol/RaiseButton", EnginePlayer.Click(Z + "HandleCol/RaiseButton"));
        // Example: a pot of 300 gives pot = 500, jackpot = 500000 + 50 = 500050 and reward =
        // 50005, so the label shows 450,045; integer division drops any remainder.
        int pot = Num(Pot) + 200, jackpot = 500000 + pot / 10, reward = jackpot / 10;
        Click(Blind);
        Until(() => Text(MyChips) == "0" && Num(Pot) == pot);
        string me = PlayerData.Instance.NickName;
        Until(() => Text("UI Root/PKPanel/Id_left") == me || Text("UI Root/PKPanel/Id_right") == me);

        Until(() => Text("UI Root/TipsLabelPanel/TipsLabel") == "Congratulations on winning " + reward + " chips from prize pool rewards", 30);
        // N0 formats with group separators for the current culture, which matches the jackpot
        // label's format.
        Assert.Equal((jackpot - reward).ToString("N0"), Text(Z + "Jackpot/JackpotLabel"));
        Click(Z + "Jackpot");
        const string row = "UI Root/JackpotPanel/JackpotBox/Scroll View/JackpotItem/";
        Until(() => Shown(row + "NameLabel"));
        Assert.Equal("Guest10001", Text(row + "NameLabel"));
        Assert.Equal(reward.ToString("N0"), Text(row + "GoldLabel"));
        // The jackpot row lists the winning hand, and that hand must hold three of the counted
        // cards.
        Assert.Equal(3, Aces(Ranks(row.TrimEnd('/'))));
        Assert.Equal((jackpot - reward).ToString("N0"), Text("UI Root/JackpotPanel/JackpotBox/jackpotLabel"));
    }

    [Fact]
    public void J29_J31_PackThenTheWinnerTakesThePotAndTheNextHandStarts()
    {
        Table();
        Until(() => Shown(Z + "SeeButton"), 20);
        // Records each opponent's chips so the loop below can spot the first increase.
        Dictionary<string, int> last = Opponents.ToDictionary(o => o, o => Num(o + "/ChipsCount"));
        Click(Z + "HandleCol/PackButton");
        int gain = 0, pot = 0;
        Until(() =>
        {
            foreach (string o in Opponents)
            {
                int c = Num(o + "/ChipsCount");
                // Only a rise counts as a win; a drop from a bet just becomes the new baseline,
                // and the pot is read at the moment the rise is seen.
                if (c > last[o]) { gain = c - last[o]; pot = Num(Pot); return true; }
                last[o] = c;
            }
            return false;
        }, 90);
        // Example: a pot of 900 gives a gain of 900 - 90 = 810.
        Assert.Equal(pot - pot / 10, gain);
        Assert.True(Shown(Z + "Packed"));
        Assert.False(Shown(Z + "SeeButton"));
        // A packed player's info panel is faded to alpha 0.6.
        Assert.Equal(0.6f, Alpha(Z + "UserInfo"));
        // A pot back at 0 with the countdown tip shown means the next hand is starting, and the
        // packed mark is gone.
        Until(() => Text(Pot) == "0" && Shown(Z + "TipsSecond"), 10);
        Assert.False(Shown(Z + "Packed"));
    }

    [Fact]
    public void J30_ShowOpensThePKPanelWithBothHands()
    {
        Table();
        Deal(AceTrail);
        string me = PlayerData.Instance.NickName, pk = "UI Root/PKPanel/";
        bool acted = false, answered = false;
        Until(() =>
        {
            if (Shown(pk + "PokerBox") && (Text(pk + "Id_left") == me || Text(pk + "Id_right") == me)) return true;
            // Accepts an incoming side-show request once, by clicking its yes button.
            if (!answered && Text(Z + "RequestCol/nickName") != "")
            {
                answered = true;
                Click(Z + "RequestCol/YesButton");
            }
            if (MyTurn && !acted)
            {
                acted = true;
                if (Shown(Z + "SeeButton")) Click(Z + "SeeButton");
                // Tries side show; if that click does not report "clicked", the player plays chaal
                // instead.
                if (EnginePlayer.Click(Z + "HandleCol/SideShowButton") != "clicked " + Z + "HandleCol/SideShowButton") Click(Blind);
            }
            // Resets acted once the turn ends, so the player acts again on the next turn but only
            // once per turn.
            acted &= MyTurn;
            return false;
        }, 90);
        // Waits until both hands in the PK panel are face up, six cards in all.
        Until(() => Sprites(pk + "PokerBox").Count(s => s == "card_u") == 6);
        List<string> shown = Ranks(pk + "PokerBox");     // one hand to a half; the other may hold the fourth ace
        // Passes when either half of the six cards holds three of the counted cards.
        Assert.Contains(3, new[] { shown.Take(3), shown.Skip(3) }.Select(Aces));
        string loser = Text(pk + "Id_left") == me ? Text(pk + "Id_right") : Text(pk + "Id_left");
        // The losing opponent's seat is faded to alpha 0.6.
        Assert.Equal(0.6f, Alpha(Opponents.First(o => Text(o + "/PlayerName") == loser)));
        // The loser's head as the panel names it when it fades: an opponent may show the player again at once.
        Until(() => EnginePlayer.FindPath(pk + (Text(pk + "Id_left") == me ? "headImg_right" : "headImg_left")).GetComponent<UITexture>().alpha < 1, 3);
        Until(() => !Shown("UI Root/PKPanel"), 6);
        Assert.True(Shown(Z + "winner"));
    }

    [Fact]
    public void J32_PresetAndTypedChatShowInABubble()
    {
        Table();
        Click(Z + "TalkButton");
        Type("UI Root/ChatPanel/Texture/InputMsgLabel", "Nice table");
        Click("UI Root/ChatPanel/Texture/SendButton");
        Until(() => Shown(Z + "Chat/2") && Text(Z + "Chat/2/1") == "Nice table");
        Assert.False(Shown("UI Root/ChatPanel"));
        Click(Z + "TalkButton");
        Click("UI Root/ChatPanel/Scroll View/Grid/1");
        Until(() => Text(Z + "Chat/2/1") == "Hurry up!");
        Assert.False(Shown("UI Root/ChatPanel"));
    }

    [Fact]
    public void J33_J34_ExpressionAtOwnSeatAndGiftToAnOpponent()
    {
        Table();
        Click(Z + "UserInfo");
        Assert.False(Shown(Profile + "GiftBox"));
        Click(Profile + "FaceBox/CoolButton");
        Assert.False(Shown("UI Root/ProFilePanel"));
        Until(() => Sprites(Z + "AnimBox").Contains("Cool_1"));

        string o = Opponents[0];
        Click(o);
        Assert.Equal(Text(o + "/PlayerName"), Text(Profile + "NameLabel"));
        Assert.False(Shown(Profile + "FaceBox"));
        Click(Profile + "GiftBox/RoseButton");
        Assert.False(Shown("UI Root/ProFilePanel"));
        Until(() => Sprites(Z + "AnimBox").Contains("rose0001"));
        Transform burst = EnginePlayer.FindPath(Z + "AnimBox").transform.Cast<Transform>().First(t => t.GetComponent<UISprite>().spriteName == "rose0001");
        // The seat number is the last character of the seat path, so "PlayerInfo_4" gives '4' -
        // '0' = 4 as the index into imgPosition.
        Assert.Equal(Common.imgPosition[o[o.Length - 1] - '0'], burst.localPosition);
    }

    [Fact]
    public void J35_AddAFriendAndInviteFriendsFromTheTable()
    {
        StartGame();
        Click("UI Root/LoginPanel/Login_FaceBook");
        Until(() => Scene == "MainScene" && Text("UI Root/HallPanel_New/UserInfo/UserName") != "");
        Wait(1);
        Click("UI Root/HallPanel_New/Scroll View/Grid/ClassicButton");
        Until(() => Scene == "GameScene" && PlayerData.Instance.PlayerInfoInRoom.Count >= 3);
        Click(Opponents[0]);
        Click(Profile + "AddFriButton");
        // The first opponent has no connected session, so adding them is expected to show the
        // not-online tip.
        Until(() => Text("UI Root/TipsPanel/TipsBox/ContentLabel") == "Your search friends are not online.");
        Peer pia = new Peer(server.GamePort);
        pia.SendTable("C2GLogin", "user", "p2", "name", "Pia", "sex", 2);
        pia.Expect("G2CRoleinfo");
        // Pia joins a classic table and is expected to be seated at the player's table.
        pia.SendTable("C2SEnterRoom", "itype", 1);
        Until(() => Opponents.Any(o => Text(o + "/PlayerName") == "Pia"));

        Click(Opponents.First(o => Text(o + "/PlayerName") == "Pia"));
        Click(Profile + "AddFriButton");
        Assert.Equal(PlayerData.Instance.GameID, pia.Expect("S2CAddFriend")["pid"].AsInt());
        // Pia accepts the friend request, so she appears in the invite list that opens next.
        pia.SendTable("C2SAddFriendResult", "pid", PlayerData.Instance.GameID, "result", 1);
        pia.Expect("C2SAddFriendResult");

        // Clicks the first shown empty-seat button, which opens the invite friends panel.
        Click(new[] { 1, 2, 4, 5 }.Select(i => Z + "AddPlayer_" + i).First(Shown));
        const string item = "UI Root/InviteFriendPanel/Scroll View/Grid/inviteItem_0/";
        Until(() => Shown(item + "NameLabel") && Text(item + "NameLabel") == "Pia");
        Click(item + "InviteButton");
        SpObject invite = pia.Expect("S2CInviteFriendRoom");
        Assert.Equal("Local User", invite["name"].AsString());
        // Pia receives the invite with the inviter's name and the table's room level.
        Assert.Equal(1, invite["roomlv"].AsInt());
    }

    [Fact]
    public void J36_ChangeTableSeatsThePlayerAtANewTable()
    {
        Table();
        int[] before = PlayerData.Instance.PlayerInfoInRoom.Select(p => p.id).ToArray();
        Click(Z + "MenuButton");
        Click("UI Root/HandlePanel/HandleBox/HandleBg/Grid/SwitchButton");
        Until(() => Shown("UI Root/GameLoadPanel"));
        // The new table holds three players and only one id from the old table, which shows the
        // player really moved.
        Until(() => PlayerData.Instance.PlayerInfoInRoom.Count == 3 && PlayerData.Instance.PlayerInfoInRoom.Count(p => before.Contains(p.id)) == 1);
        Assert.Equal(2, Opponents.Length);
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void J37_ExitFromTheMenuGoesBackToTheLobby()
    {
        Table();
        Click(Z + "MenuButton");
        Click("UI Root/HandlePanel/HandleBox/HandleBg/Grid/ExitButton");
        Until(() => Scene == "MainScene" && Text("UI Root/HallPanel_New/UserInfo/ChipsCount") == "21,000");
    }

    [Fact]
    public void J39_StoreSettingsAndAlmsAtTheTable()
    {
        Table();
        Click(Z + "StoreButton");
        Assert.True(Shown("UI Root/StorePanel"));
        Click("UI Root/StorePanel/BackButton");
        Click(Z + "MenuButton");
        Click("UI Root/HandlePanel/HandleBox/HandleBg/Grid/SettingButton");
        Assert.True(Shown("UI Root/SettingPanel"));
        Click("UI Root/SettingPanel/SettingBox/CloseButton");
        // Dropping the player's gold is expected to bring up the in-game fund panel within 20
        // seconds.
        Me.Gold = 900;
        Until(() => Shown("UI Root/FundInGamePanel"), 20);
        Assert.Equal("Claim limit: 0/3 times/day", Text("UI Root/FundInGamePanel/Fund/ClaimIcon/Label"));
        Click("UI Root/FundInGamePanel/Fund/ReceiveButton");
        // Claiming the fund closes the panel and the chip label is expected to read 2800.
        Until(() => !Shown("UI Root/FundInGamePanel") && Text(MyChips) == "2800");
    }

    [Fact]
    public void J40_KeyAPlaysTheGiftAnimation()
    {
        Table();
        // Pressing the A key is expected to show the gift animation within two seconds.
        EnginePlayer.PressKey("A");
        Until(() => Shown("UI Root/AnimationPanel/HcAnimation"), 2);
    }
}
