/*
 * Drives the lobby's social features through the client UI against the in-process game server:
 * activity tasks, mail, rankings, friends, private rooms and the store. Tests reach the lobby with
 * the base class's Lobby or with FacebookLobby, and LoggedInPeer opens extra raw protocol sessions
 * that act as other players. Some tests edit server accounts directly under Accounts.Lock before
 * opening a panel, so the panel reads the changed data. The private-room tests share FindRoom and
 * LeaveTable, and they compare the room id shown on screen with the server's id plus 10000.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class SocialTests : Play
{
    /// <summary>
    /// Path prefix of the private room list panel, shared by every private-room test and FindRoom.
    /// </summary>
    const string Rooms = "UI Root/PrivateRoomPanel/privateRoom/";
    /// <summary>
    /// Path prefix of the panel used both to type a room password and to create a room.
    /// </summary>
    const string Join = "UI Root/CreatOrJoinRoomPanel/";

    /// <summary>
    /// Logs in a second player over the raw protocol and returns only after G2CRoleinfo arrives, so
    /// the server account for fbId exists when the caller looks it up or makes it a friend.
    /// </summary>
    Peer LoggedInPeer(string fbId, string name)
    {
        Peer peer = new Peer(server.GamePort);
        peer.SendTable("C2GLogin", "user", fbId, "name", name, "sex", 2);
        peer.Expect("G2CRoleinfo");
        return peer;
    }

    /// <summary>
    /// Enters the lobby through the Facebook login button, then waits for the main scene and a
    /// non-empty user name, so the account is known before any panel opens.
    /// </summary>
    void FacebookLobby()
    {
        StartGame();
        Click("UI Root/LoginPanel/Login_FaceBook");
        Until(() => Scene == "MainScene" && Text("UI Root/HallPanel_New/UserInfo/UserName") != "");
        Wait(1);
    }

    /// <summary>
    /// Counts the direct children of the object at path, which is how the tests measure how many
    /// list rows a grid holds.
    /// </summary>
    static int Children(string path) { return EnginePlayer.FindPath(path).transform.childCount; }

    [Fact]
    public void J13_TasksListedAndClaimedInBothActivityPanels()
    {
        Lobby();
        Click("UI Root/HallPanel/ActivityButton");
        // The older activity panel is checked first; claiming task 0 is expected to raise the
        // lobby's chip count to 21,500.
        Until(() => Text("UI Root/ActivityPanel/ActiveScroll View/Grid/0/ProgressLabel") == "1/1");
        Assert.False(Shown("UI Root/ActivityPanel/ActiveScroll View/Grid/1/GetButton"));
        Click("UI Root/ActivityPanel/ActiveScroll View/Grid/0/GetButton");
        Until(() => Text("UI Root/HallPanel_New/UserInfo/ChipsCount") == "21,500");

        // The newer activity panel lists other tasks, and here none of them is claimable yet.
        const string tasks = "UI Root/ActivityPanel_New/ActivityBox/Bg_Right/DailyTaskLists/Grid/";
        Click("UI Root/HallPanel_New/ActivityButton");
        Until(() => Text(tasks + "0/ProgressLabel") == "0/1");
        Assert.Equal("0/3", Text(tasks + "1/ProgressLabel"));
        Assert.Equal("2000", Text(tasks + "2/GoldLabel"));
        Assert.False(Shown(tasks + "0/GetButton"));
    }

    [Fact]
    public void J14_MailListedPagedAndOpened()
    {
        Lobby();
        const string mails = "UI Root/EmailPanel/EmailBox/Scroll View/Grid", list = "UI Root/MessagePanel/MessageList";
        Click("UI Root/HallPanel_New/MessageButton");
        // The message list starts with the account's three mails; the older email panel below
        // shows the same three.
        Until(() => Children(list + "/Grid") == 3);
        Click("UI Root/MessagePanel/BackGround");
        Click("UI Root/HallPanel/MessageButton");
        Until(() => Children(mails) == 3 && Text(mails + "/MessageItem/TitleLabel") == "Invite friends");
        Click(mails + "/MessageItem");
        // Switching to the personal tab filters the list down to the single personal mail.
        Click("UI Root/EmailPanel/EmailType/Scroll View/PersonalEmailButton");
        Until(() => Children(mails) == 1 && Text(mails + "/MessageItem/TitleLabel") == "Hello");
        Click("UI Root/EmailPanel/BackButton");

        // Adds 22 system mails with ids 901 to 922 under the accounts lock, so the server sees
        // them the next time the list is requested.
        lock (Accounts.Lock)
            for (int i = 1; i <= 22; i++)
                Accounts.Get(PlayerData.Instance.GameID).Mails.Add(new Account.Mail { Id = 900 + i, Type = 1, Time = "t", From = "System", Title = "Note " + i, Text = "Body " + i });
        Click("UI Root/HallPanel_New/MessageButton");
        // Only the first 20 of the 25 mails load at first, newest first, so "Note 22" is the top
        // row.
        Until(() => Children(list + "/Grid") == 20);
        Assert.Equal("Note 22", Text(list + "/Grid/MessageItem/TitleLabel"));
        // Dragging the list is expected to load the rest, which gives 22 + 3 = 25 rows.
        Assert.Equal("dragged " + list, EnginePlayer.Drag(list));
        Until(() => Children(list + "/Grid") == 25);
        // Child 22 is zero-based: the 22 notes take rows 0 to 21, so row 22 is the first of the
        // original three mails.
        Transform invite = EnginePlayer.FindPath(list + "/Grid").transform.GetChild(22);
        Assert.Equal("Invite friends", invite.FindChild("TitleLabel").GetComponent<UILabel>().text);
        // That mail was opened in the email panel above, so its new-mail icon is expected to be
        // hidden.
        Assert.False(invite.FindChild("NewIcon").gameObject.activeSelf);
        Click(list + "/Grid/MessageItem");
        Until(() => Text("UI Root/MessagePanel/MessageContent/Content") == "Body 22");
    }

    [Fact]
    public void J15_RankListAndFacebookFriendsTab()
    {
        FacebookLobby();
        const string grid = "UI Root/RankPanel/RankBox/Scroll View/Grid/";
        Click("UI Root/HallPanel_New/RankingButton");
        Until(() => Text(grid + "rankItem_0/nickNameLabel") == "Local User");
        // With no friends, the friend tab must empty the grid, show the tip label and leave no
        // loading panel open.
        Click("UI Root/RankPanel/RankType/Scroll View/FriendLabel");     // no friends yet: the tip, nothing left waiting
        Until(() => Children("UI Root/RankPanel/RankBox/Scroll View/Grid") == 0);
        Assert.True(Shown("UI Root/RankPanel/RankBox/TipsLabel"));
        Assert.False(Shown("UI Root/WaitLoadingPanel"));
        Click("UI Root/RankPanel/BackButton");

        // Makes Pia a mutual friend holding more gold than the player, so she ranks above the
        // player in the chip list.
        Account pia = Accounts.ForFacebook("p2", "Pia", 2);
        lock (Accounts.Lock)
        {
            pia.Gold = 90000;
            pia.Friends.Add(PlayerData.Instance.GameID);
            Accounts.Get(PlayerData.Instance.GameID).Friends.Add(pia.Id);
        }
        Click("UI Root/HallPanel_New/RankingButton");
        Until(() => Text(grid + "rankItem_1/nickNameLabel") == "Local User");
        Assert.Equal("Pia", Text(grid + "rankItem_0/nickNameLabel"));
        Assert.Equal("90,000", Text(grid + "rankItem_0/chipsLabel"));

        Click("UI Root/RankPanel/RankType/Scroll View/FriendLabel");
        // The friend tab is expected to list only Pia, one row, while the chip ranking above also
        // listed the player.
        Until(() => Children("UI Root/RankPanel/RankBox/Scroll View/Grid") == 1);
        Assert.Equal("Pia", Text(grid + "rankItem_0/nickNameLabel"));
    }

    [Fact]
    public void J16_FriendFoundAddedAcceptedListedDeleted()
    {
        FacebookLobby();
        Peer pia = LoggedInPeer("p2", "Pia");
        // Looks up the id of the account that LoggedInPeer just created for "p2".
        int piaId = Accounts.ForFacebook("p2", "", 2).Id;
        const string panel = "UI Root/FriendPanel/";
        const string file = panel + "ShowPlayerPanel/PlayerFileBox/";

        Click("UI Root/HallPanel_New/FriendButton");
        Until(() => Shown(panel + "SearchButton"));
        Type(panel + "SearchBg/SearchLabel", piaId.ToString());
        Click(panel + "SearchButton");
        Until(() => Text(file + "NameLabel") == "Pia" && Shown(file + "AddFriButton"));
        Click(file + "AddFriButton");
        // The add button sends a request that reaches Pia's session as S2CAddFriend carrying the
        // player's game id.
        Assert.Equal(PlayerData.Instance.GameID, pia.Expect("S2CAddFriend")["pid"].AsInt());

        // Pia now asks in return, which is expected to bring up a yes/no prompt naming her.
        pia.SendTable("C2SAddFriend", "pid", PlayerData.Instance.GameID);
        Until(() => Text("UI Root/TipsPanel/TipsBox/ContentLabel") == "Pia want to add your friends to the game, whether to agree?");
        Click("UI Root/TipsPanel/TipsBox/TowButtonBox/YesButton");
        Wait(1);
        Click("UI Root/HallPanel_New/FriendButton");
        Until(() => Text(panel + "FriendBox/Scroll View/Grid/friendItem_0/NameLabel") == "Pia");
        // Pia's peer is still connected, so the friend list is expected to show her as online.
        Assert.Equal("online", Text(panel + "FriendBox/Scroll View/Grid/friendItem_0/StateLabel"));

        Click(panel + "FriendBox/Scroll View/Grid/friendItem_0");
        Click(file + "DeleteButton");
        Click(panel + "ShowPlayerPanel/ConfirmBox/DeleteButton");
        // After the delete is confirmed the friend grid is empty and the no-friends tip shows
        // again.
        Until(() => Shown(panel + "TipsLabel") && Children(panel + "FriendBox/Scroll View/Grid") == 0);
    }

    [Fact]
    public void J16_FindFriendCodesPickTheirMessages()
    {
        FacebookLobby();
        const string tip = "UI Root/TipsPanel/TipsBox/ContentLabel";
        // The account exists but no session logs it in, so a search for it hits the not-online
        // case.
        Account off = Accounts.ForFacebook("p9", "Off", 1);
        Click("UI Root/HallPanel_New/FriendButton");
        Until(() => Shown("UI Root/FriendPanel/SearchButton"));
        Type("UI Root/FriendPanel/SearchBg/SearchLabel", "99999");
        Click("UI Root/FriendPanel/SearchButton");
        Until(() => Text(tip) == "You find friend does not exist.");
        Type("UI Root/FriendPanel/SearchBg/SearchLabel", off.Id.ToString());
        Click("UI Root/FriendPanel/SearchButton");
        Until(() => Text(tip) == "Your search friends are not online.");
        // Fifteen extra friends are added; the search that follows reuses the id still typed in
        // the box.
        lock (Accounts.Lock)
            for (int i = 0; i < 15; i++)
                Accounts.Get(PlayerData.Instance.GameID).Friends.Add(Accounts.ForFacebook("f" + i, "F" + i, 1).Id);
        Click("UI Root/FriendPanel/SearchButton");
        Until(() => Text(tip) == "Your friend has reached the upper limit.");
    }

    [Fact]
    public void J17_PrivateRoomListedFoundJoinedAndCreated()
    {
        // Another player creates a password room; the list shows its server id plus 10000.
        Peer owner = LoggedInPeer("p3", "Owner");
        owner.SendTable("C2SCreateRoom", "name", "Club", "pwd", "abc", "roomlv", 2);
        string shown = (owner.Expect("C2SCreateRoom")["roomid"].AsInt() + 10000).ToString();
        // The gold is set before Lobby, so the guest logs in already holding it.
        Accounts.ForDevice("1d004s4d10b65c40e2d431d20433b3050b").Gold = 60000;     // the guest, at the 1000 tier
        Lobby();

        Click("UI Root/HallPanel_New/Scroll View/Grid/PrivateButton");
        Until(() => Text(Rooms + "Scroll View/Grid/RoomItem_0/RoomID") == shown);
        Assert.Equal("Club", Text(Rooms + "Scroll View/Grid/RoomItem_0/RoomName"));
        FindRoom(shown, "nope");
        // A wrong password leaves the player in the lobby with the password error tip.
        Until(() => Scene == "MainScene" && Text("UI Root/TipsPanel/TipsBox/ContentLabel") == "Password Error", 30);
        FindRoom(shown, "abc");
        Until(() => Scene == "GameScene" && Text("UI Root/ZhaJinHuaPanel/RoomIDBox/RoomidLabel") == shown, 30);
        // Waits until three players are in the room before checking the table.
        Until(() => PlayerData.Instance.PlayerInfoInRoom.Count == 3);
        TierShown();
        LeaveTable();
        Assert.False(Shown("UI Root/TipsPanel"));

        Click("UI Root/HallPanel_New/Scroll View/Grid/PrivateButton");
        Click(Rooms + "CreatRoom");
        Type(Join + "CreatRoom/RoomNameLabel", "Mine");
        Type(Join + "CreatRoom/PasswordLabel", "pw");
        Type(Join + "CreatRoom/BootAmountLabel", "1000");
        Click(Join + "Confirm");
        // A room created next is expected to get the following id, so the shown id is one higher.
        Until(() => Scene == "GameScene" && Text("UI Root/ZhaJinHuaPanel/RoomIDBox/RoomidLabel") == (int.Parse(shown) + 1).ToString(), 30);
        TierShown();
        LeaveTable();
    }

    // A boot-1000 room: its ante chips and the game info's limits are the 1000 tier's.
    static void TierShown()
    {
        Until(() => Text("UI Root/ZhaJinHuaPanel/ChipsBox/TweenScale/BetCount") == "1000");
        Click("UI Root/ZhaJinHuaPanel/GameInfoButton");
        Assert.Equal(new[] { "1000", "128000", "2048000" }, new[] { "DiZhu", "ZuiDaGenZhu", "ZuiDuoZongZhu" }.Select(l => Text("UI Root/InfoPanel/" + l)));
        Click("UI Root/InfoPanel/OKButton");
    }

    [Fact]
    public void J17_FindAndJoinErrorsPickTheirMessages()
    {
        Peer owner = LoggedInPeer("p3", "Owner");
        owner.SendTable("C2SCreateRoom", "name", "Gone", "pwd", "abc", "roomlv", 1);
        int id = owner.Expect("C2SCreateRoom")["roomid"].AsInt();
        Lobby();
        const string tip = "UI Root/TipsPanel/TipsBox/ContentLabel";
        Click("UI Root/HallPanel_New/Scroll View/Grid/PrivateButton");
        // Searching for id + 10050 is expected to match no room and show the not-exist tip.
        Type(Rooms + "Search/Label", (id + 10050).ToString());
        Click(Rooms + "Search/SearchButton");
        Until(() => Text(tip) == "The room you are looking for does not exist");

        // An empty password is rejected on the client, which is why the tip is checked at once
        // without waiting.
        FindRoom((id + 10000).ToString(), "");
        Assert.Equal("Input can't be empty", Text(tip));

        // The owner enters and then leaves its own room; a later join with the right password is
        // expected to report that the room no longer exists.
        owner.SendTable("C2SEnterPwdRoom", "roomid", id, "pwd", "abc");
        owner.Expect("C2SEnterPwdRoom");
        owner.SendTable("C2SExitRoom", "itype", 1);
        owner.Expect("C2SExitRoom");
        // The password panel opened by FindRoom above is still up, so the password is typed
        // straight into it.
        Type(Join + "InputPassward/PasswordLabel", "abc");
        Click(Join + "Confirm");
        Until(() => Scene == "MainScene" && Text(tip) == "The room does not exist", 30);
    }

    /// <summary>
    /// Opens the private room list, searches for the shown room id and waits for the password
    /// prompt's label to fill before typing the password and confirming.
    /// </summary>
    void FindRoom(string shown, string password)
    {
        Click("UI Root/HallPanel_New/Scroll View/Grid/PrivateButton");
        Type(Rooms + "Search/Label", shown);
        Click(Rooms + "Search/SearchButton");
        Until(() => Text(Join + "InputPassward/Label") != "");
        Type(Join + "InputPassward/PasswordLabel", password);
        Click(Join + "Confirm");
    }

    void LeaveTable()
    {
        // Waits for the client's room state to be other than 2 before using the menu, then exits
        // and waits for the lobby to load.
        Until(() => MyNetWork.roomState != 2);
        Click("UI Root/ZhaJinHuaPanel/MenuButton");
        Click("UI Root/HandlePanel/HandleBox/HandleBg/Grid/ExitButton");
        Until(() => Scene == "MainScene" && Text("UI Root/HallPanel_New/UserInfo/UserName") != "", 30);
    }

    [Fact]
    public void J17_NextAndPreviousPageThroughPrivateRooms()
    {
        Peer owner = LoggedInPeer("p3", "Owner");
        // 31 rooms are one more than a full page of 30, so the second page holds only "Room 31".
        for (int i = 1; i <= 31; i++)
        {
            owner.SendTable("C2SCreateRoom", "name", "Room " + i, "pwd", "x", "roomlv", 1);
            owner.Expect("C2SCreateRoom");
        }
        Lobby();
        const string grid = Rooms + "Scroll View/Grid";
        Click("UI Root/HallPanel_New/Scroll View/Grid/PrivateButton");
        Until(() => Children(grid) == 30 && Text(grid + "/RoomItem_0/RoomName") == "Room 1");
        Click(Rooms + "NextButton");
        Until(() => Children(grid) == 1 && Text(grid + "/RoomItem_0/RoomName") == "Room 31");
        // Next on the last page must not change the page.
        Click(Rooms + "NextButton");
        Wait(1);
        Assert.Equal("Room 31", Text(grid + "/RoomItem_0/RoomName"));
        Click(Rooms + "UpButton");
        Until(() => Children(grid) == 30 && Text(grid + "/RoomItem_0/RoomName") == "Room 1");
    }

    [Fact]
    public void J18_StorePurchaseUnpaidThenPaid()
    {
        Lobby();
        Click("UI Root/HallPanel_New/StoreButton");
        // Without PayNext the purchase is expected to fetch an order and then report a failed
        // payment, leaving the chips at 21000.
        string log = Printed(() => { Click("UI Root/StorePanel/ItemBox/Grid/0"); Wait(2); });
        Assert.Contains("< C2SGetOrder", log);
        Assert.Contains("< C2SPayFail", log);
        Assert.Equal("21000", Text("UI Root/StorePanel/ChipsCount"));

        // With PayNext set, the same click is expected to log C2SPaySuccess and raise the store's
        // chip count to 31000.
        UnityEngine.Purchasing.StandInStore.PayNext = true;
        log = Printed(() => { Click("UI Root/StorePanel/ItemBox/Grid/0"); Until(() => Text("UI Root/StorePanel/ChipsCount") == "31000"); });
        Assert.Contains("< C2SPaySuccess", log);
    }
}
