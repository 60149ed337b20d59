/*
 * Runs the newer lobby screen under "UI Root/HallPanel_New", wiring its avatar, labels and buttons
 * in Awake the same way as the older hall. Room buttons in a scroll view compare
 * PlayerData.GoldNum with Common.enterRoomChips_Primary, _Middle and _Advanced; on a match they
 * set Common.gameLevel and load "LoadingScene" with "GameScene" as the next scene, and fast play
 * picks the room by the same ranges. Online-reward state is shared through Common (canGetReward,
 * getRewardCount, isShowAnimator): the button handler sends the claim, and the public ShowTime
 * writes the reward or timer text. Start fills player info, requests sign-in info and shows at
 * most one start-up message.
 */
using System;
using UnityEngine;

public class HallPanel_NewPanelManager : MonoBehaviour
{
    public static HallPanel_NewPanelManager Instance;

    private GameObject hallPanel;

    private UITexture playerImg;
    private UILabel vipLv;
    private UILabel playerNameText;
    private UILabel playerChipsCountText;

    private GameObject addButton;

    private GameObject helpButton;
    private GameObject settingButton;

    private GameObject classicButton;
    private GameObject middleButton;
    private GameObject privateButton;

    private UIScrollView scrollview;
    private GameObject one_ArmButton;

    private GameObject storeButton;
    private GameObject activityButton;
    private GameObject messageButton;
    private GameObject redeemButton;
    private GameObject friendButton;
    private GameObject rankButton;
    private GameObject fastPlayButton;
    private GameObject inviteFriendButton;


    /// <summary>
    /// Child label of the invite button; SetInviteCode writes the player's code into it.
    /// </summary>
    private UILabel codeLabel;

    private GameObject activityRedPoint;

    //在线奖励功能
    private UISprite OnlineAwardSprite;//在线奖励按钮
    private UISprite onlinerewardNum;//领取奖励后显示的精灵标题
    private UILabel timeLabel; //时间


    private UILabel playerNum_classic;
    private UILabel playerNum_private;
    private UILabel playerNum_bandit;

    private float timer;
    private GameObject fundButton;//救济金按钮
    private UILabel primaryLabel;
    private UILabel middleLabel;
    private UILabel advancedLabel;
    private UILabel privateLabel;
    private bool isShowAnimator;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
        // Same lookup rules as the older hall: "UI Root" must be active and every child path must
        // exist, or the chained call throws.
        hallPanel = GameObject.Find("UI Root").transform.FindChild("HallPanel_New").gameObject;
        playerImg = hallPanel.transform.FindChild("UserInfo/HeadImg").GetComponent<UITexture>();
        UIEventListener.Get(playerImg.gameObject).onClick += PlayerImgClick;

        playerNameText = hallPanel.transform.FindChild("UserInfo/UserName").GetComponent<UILabel>();
        playerChipsCountText = hallPanel.transform.FindChild("UserInfo/ChipsCount").GetComponent<UILabel>();
        vipLv = hallPanel.transform.FindChild("UserInfo/VIPLvLabel").GetComponent<UILabel>();

        addButton = hallPanel.transform.FindChild("UserInfo/AddButton").gameObject;
        UIEventListener.Get(addButton).onClick += AddButtonClick;

        helpButton = hallPanel.transform.FindChild("HelpButton").gameObject;
        UIEventListener.Get(helpButton).onClick += HelpButtonClick;

        settingButton = hallPanel.transform.FindChild("SettingButton").gameObject;
        UIEventListener.Get(settingButton).onClick += SettingButtonClick;

        inviteFriendButton = hallPanel.transform.FindChild("InviteFriends").gameObject;
        UIEventListener.Get(inviteFriendButton).onClick += InviteFriendButtonClick;
        codeLabel = inviteFriendButton.transform.FindChild("CodeLabel").GetComponent<UILabel>();

        scrollview = hallPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();

        classicButton = hallPanel.transform.FindChild("Scroll View/Grid/ClassicButton").gameObject;
        UIEventListener.Get(classicButton).onClick += ClassicButtonClick;

        middleButton = hallPanel.transform.FindChild("Scroll View/Grid/MiddleButton").gameObject;
        UIEventListener.Get(middleButton).onClick += MiddleButtonClick;

        one_ArmButton = hallPanel.transform.FindChild("Scroll View/Grid/One-armButton").gameObject;
        UIEventListener.Get(one_ArmButton).onClick += One_ArmButtonClick;

        privateButton = hallPanel.transform.FindChild("Scroll View/Grid/PrivateButton").gameObject;
        UIEventListener.Get(privateButton).onClick += privateButtonClick;

        storeButton = hallPanel.transform.FindChild("StoreButton").gameObject;
        UIEventListener.Get(storeButton).onClick += StoreButtonClick;

        activityButton = hallPanel.transform.FindChild("ActivityButton").gameObject;
        UIEventListener.Get(activityButton).onClick += ActivityButtonClick;

        messageButton = hallPanel.transform.FindChild("MessageButton").gameObject;
        UIEventListener.Get(messageButton).onClick += MessageButtonClick;

        activityRedPoint = activityButton.transform.FindChild("ActivityRed").gameObject;
        activityRedPoint.SetActive(false);

        redeemButton = hallPanel.transform.FindChild("RedeemButton").gameObject;
        UIEventListener.Get(redeemButton).onClick += RedeemButtonClick;
        // The redeem button is deactivated right after its handler is attached, so it starts
        // hidden.
        redeemButton.SetActive(false);
        friendButton = hallPanel.transform.FindChild("FriendButton").gameObject;
        UIEventListener.Get(friendButton).onClick += FriendButtonClick;

        rankButton = hallPanel.transform.FindChild("RankingButton").gameObject;
        UIEventListener.Get(rankButton).onClick += RankButtonClick;

        fastPlayButton = hallPanel.transform.FindChild("FastPlay").gameObject;
        UIEventListener.Get(fastPlayButton).onClick += FastPlayButtonClick;

        // advancedLabel sits under the one-arm button.
        primaryLabel = classicButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
        middleLabel = middleButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
        advancedLabel = one_ArmButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();


        OnlineAwardSprite = hallPanel.transform.FindChild("OnlineAwardButton").GetComponent<UISprite>();
        UIEventListener.Get(OnlineAwardSprite.gameObject).onClick += OnlingAwardButtonClick;

        onlinerewardNum = OnlineAwardSprite.transform.FindChild("GoldSprite").GetComponent<UISprite>();
        // The reward sprite stays hidden until a claim with Common.isShowAnimator set plays its
        // tweens.
        onlinerewardNum.gameObject.SetActive(false);

        // Takes the first UILabel on the button or any of its children, searched depth-first;
        // another label added under the button could receive the timer text instead.
        timeLabel = OnlineAwardSprite.GetComponentInChildren<UILabel>();

        fundButton = hallPanel.transform.FindChild("FundButton").gameObject;
        UIEventListener.Get(fundButton).onClick += FundButtonOnClick;



    }
    /// <summary>
    /// Only the sound plays unless Common.canGetReward is true. A claim sends the online-reward
    /// request for PlayerData.GameID and swaps the button's normal sprite to "btn_chips_colse";
    /// ShowTime sets it back to "btn_chips_open" when a reward is available.
    /// </summary>
    void OnlingAwardButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (Common.canGetReward == true)
        {
            NetClient.Instance.SendC2SGetOnlineReward(PlayerData.Instance.GameID);

            OnlineAwardSprite.GetComponent<UIButton>().normalSprite = "btn_chips_colse";//修改图片

            if (Common.isShowAnimator == true)
            {
                #region 播放动画

                onlinerewardNum.gameObject.SetActive(true);

                // Both tweens are reset before PlayForward, so each claim replays them from the
                // start instead of from their finished state.
                onlinerewardNum.transform.GetComponent<TweenPosition>().ResetToBeginning();
                onlinerewardNum.transform.GetComponent<TweenAlpha>().ResetToBeginning();

                onlinerewardNum.transform.GetComponent<TweenPosition>().PlayForward();
                onlinerewardNum.transform.GetComponent<TweenAlpha>().PlayForward();
                // Clearing the flag limits the animation to one play until other code sets
                // Common.isShowAnimator again.
                Common.isShowAnimator = false;

                #endregion
            }
            
           
        }
    }




    /// <summary>
    /// Public entry for the online-reward label. When Common.canGetReward is true the argument is
    /// ignored and the reward amount is shown; otherwise the given time string is shown unchanged.
    /// </summary>
    public void ShowTime(string time)
    {

        string value;

        if (Common.canGetReward)   //表示可以领取
        {
            string rewardSprite = null;   //显示刚刚领取的奖励数

            // getRewardCount 1 gives "+1000chips" with sprite "award_1000", 2 gives the 2000 pair,
            // and any other value, 0 or 4 included, falls to the 3000 pair.
            if (Common.getRewardCount == 1)
            {
                value = "+1000chips";
                rewardSprite = "award_1000";
            }
            else if (Common.getRewardCount == 2)
            {
                value = "+2000chips";
                rewardSprite = "award_2000";
            }
            else
            {
                value = "+3000chips";
                rewardSprite = "award_3000";
            }

            OnlineAwardSprite.GetComponent<UIButton>().normalSprite = "btn_chips_open";

            // The sprite name is set here, but the sprite stays hidden until the claim animation
            // activates it.
            onlinerewardNum.spriteName = rewardSprite;
        }
        else
        {
            value = time;
        }

        timeLabel.text = value;


    }



    /// <summary>
    /// Chooses the room by half-open ranges: primary from enterRoomChips_Primary up to but not
    /// including enterRoomChips_Middle, middle from there up to enterRoomChips_Advanced, advanced
    /// from that value upward. Gold exactly equal to enterRoomChips_Middle goes to the middle room;
    /// gold below enterRoomChips_Primary gets the tip. The chosen handler plays the confirm sound
    /// again and repeats its own range check, which passes because the ranges match.
    /// </summary>
    private void FastPlayButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (PlayerData.Instance.GoldNum >= Common.enterRoomChips_Primary &&
           PlayerData.Instance.GoldNum < Common.enterRoomChips_Middle)
        {
            ClassicButtonClick(go);
        }
        else if (PlayerData.Instance.GoldNum >= Common.enterRoomChips_Middle &&
           PlayerData.Instance.GoldNum < Common.enterRoomChips_Advanced)
        {
            MiddleButtonClick(go);
        }
        else if (PlayerData.Instance.GoldNum >= Common.enterRoomChips_Advanced)
        {
            One_ArmButtonClick(go);
        }
        else
        {
            TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't enter the game", true);
            Debug.Log("筹码数不足，不能进入游戏！");
        }
    }

    private void RankButtonClick(GameObject go)
    {

        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        RankPanelManager.Instance.OpenRankPanel();
    }

    private void FriendButtonClick(GameObject go)
    {

        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Only Facebook logins fetch friends, with clickFriendType set to 1 before the request
        // goes out; other login types get the login tips panel.
        if (Common.logintype == Common.LoginType.FaceBook)
        {
            Common.clickFriendType = 1;
            NetClient.Instance.SendC2GGetFriend();
        }
        else
        {
            LoginTipsPanelManager.Instance.OpenLoginTipsPanel();
        }
    }

    private void RedeemButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The hall is hidden before the redeem panel opens.
        CloseHallPanel();
        RedeemPanelManager.Instance.OpenRedeemPanel();
    }

    private void MessageButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        MessagePanelManager.Instance.OpenMessagePanel();
    }

    private void ActivityButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ActivityPanel_NewManager.Instance.OpenActivityPanel();
    }

    private void StoreButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        CloseHallPanel();
        StorePanelManager.Instance.OpenStorePanel(1);
    }

    private void One_ArmButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // The advanced room has only a lower bound, so any gold at or above
        // enterRoomChips_Advanced enters.
        if (PlayerData.Instance.GoldNum < Common.enterRoomChips_Advanced)//高级场筹码不足不能进
        {
            TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't enter the game", true);
            Debug.Log("金币不足，无法进入高级场");

        }
        else
        {
            // The level is stored as the enum's int value before StartLoadingScene leaves the
            // scene.
            Common.gameLevel = (int)Common.GameLevel.Advanced;
            StartLoadingScene();
        }
    }
    void privateButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        PrivateRoomPanel.instance.OpenPrivateRoomPanel();
    }
    private void MiddleButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // The middle room also has an upper bound: a player at or above enterRoomChips_Advanced is
        // refused here with the tip and must use the advanced room or fast play.
        if (PlayerData.Instance.GoldNum >= Common.enterRoomChips_Middle &&
           PlayerData.Instance.GoldNum < Common.enterRoomChips_Advanced)
        {
            Common.gameLevel = (int)Common.GameLevel.Middle;
            StartLoadingScene();
        }
        else
        {
            TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't enter the game", true);
            Debug.Log("金币不足，无法进入中级场");
        }
    }

    private void ClassicButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Likewise, gold at or above enterRoomChips_Middle is refused by the classic room.
        if (PlayerData.Instance.GoldNum >= Common.enterRoomChips_Primary &&
          PlayerData.Instance.GoldNum < Common.enterRoomChips_Middle)
        {
            Common.gameLevel = (int)Common.GameLevel.Primary;
            StartLoadingScene();
        }
        else
        {
            TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't enter the game", true);
            Debug.Log("金币不足，无法进入初级场");
        }
    }

    private void InviteFriendButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        InvitePanelManager.instance.OpenInvitePanel();
    }

    /// <summary>
    /// Public; InitPlayerInfo also calls it with PlayerData.InviteCode.
    /// </summary>
    public void SetInviteCode(string code)
    {
        codeLabel.text = code;
    }

    private void PlayerImgClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        PersonPanelManager.instance.OpenPersonPanel();
    }

    private void SettingButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        SettingPanelManager.Instance.OpenSettingPanel();
    }

    private void HelpButtonClick(GameObject go)
    {
        RulePanelManager.Instance.OpenRulePanel();
    }

    private void AddButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        CloseHallPanel();
        StorePanelManager.Instance.OpenStorePanel(1);
    }
    /// <summary>
    /// Same mapping as the older hall: Taskhint 1 shows the marker, 0 hides it, other values leave
    /// it unchanged.
    /// </summary>
    public void UpdateActivityPoint()
    {
        int status = PlayerData.Instance.Taskhint;
        if (status == 1)
        {
            if (activityRedPoint.activeSelf)
            {
                return;
            }
            activityRedPoint.SetActive(true);
        }
        else if (status == 0)
        {
            if (!activityRedPoint.activeSelf)
            {
                return;
            }
            activityRedPoint.SetActive(false);
        }
    }
    private void FundButtonOnClick(GameObject go)
    {
        // Opens the fund panel on demand, with no gold or Alms check and no sound, unlike the
        // automatic opening in SetPlayerGold.
        FundPanelManager.Instance.OpenFundPanel();
    }
    private void SetVipLv()
    {
        // A VipLevel of 3 shows as "V3".
        vipLv.text = "V" + PlayerData.Instance.VipLevel;
    }
    public void SetPlayerNickName()
    {
        playerNameText.text = PlayerData.Instance.NickName;
    }

    public void SetPlayerGold()
    {
        // "{0:N0}" groups digits with the current culture's separator and shows no decimals;
        // 1234567 becomes "1,234,567" under an English culture.
        playerChipsCountText.text =string.Format("{0:N0}", PlayerData.Instance.GoldNum);
        // The panel opens automatically only when gold is under 1000 and Alms is under 3; with 500
        // gold and Alms 3 nothing opens, though the fund button still works.
        if (PlayerData.Instance.GoldNum < 1000 && PlayerData.Instance.Alms < 3)
        {
            FundPanelManager.Instance.OpenFundPanel();
        }
    }
    public void SetPlayerHeadImg()
    {
        // When Common.isUpdateHead is set, the texture already in UIManager.MianHead is kept and
        // no default head is chosen.
        if (Common.isUpdateHead)
        {
            playerImg.mainTexture = UIManager.Instance.MianHead;
            return;
        }

        if (Common.logintype == Common.LoginType.FaceBook)
        {
            Debug.Log("设置玩家头像");
            // MianHead is replaced first so UIManager and this texture hold the same image;
            // UpdateOssImage is requested only on this Facebook path.
            UIManager.Instance.MianHead = UIManager.Instance.headIcon_fb;
            playerImg.mainTexture = UIManager.Instance.MianHead;
            NetClient.Instance.UpdateOssImage();
        }
        else {
            // Other logins get a built-in head picked by PlayerData.PlayerSex.
            UIManager.Instance.MianHead = UIManager.Instance.GetHeadImg(PlayerData.Instance.PlayerSex);
            playerImg.mainTexture = UIManager.Instance.MianHead;
        }
    }

    private void OpenTipsPanel(string title,string content,bool issingle=true)
    {
        TipsPanelManager.Instance.OpenTipsPanel(title, content, issingle);
    }

    /// <summary>
    /// Each setter reads PlayerData afresh; SetPlayerGold may open the fund panel during this call,
    /// before the head, invite code and VIP level are set.
    /// </summary>
    private void InitPlayerInfo()
    {
        SetPlayerNickName();
        SetPlayerGold();
        SetPlayerHeadImg();
        SetInviteCode(PlayerData.Instance.InviteCode);
        SetVipLv();
    }
    public void OpenHallPanel()
    {
        InitPlayerInfo();
        UpdateActivityPoint();

        // Room labels are read from LanguageData on every opening, so a language switch shows the
        // next time the hall opens.
        SetHallLabel();
        hallPanel.SetActive(true);
        // Reset after activation so the room list is back at its start each time the hall opens.
        scrollview.ResetPosition();
    }

    private void CloseHallPanel()
    {
        hallPanel.SetActive(false);
    }
    private void StartLoadingScene()
    {
        // Common.nextSceneName is set before "LoadingScene" loads; LoadScene's default single mode
        // unloads the current scene, this panel included.
        Common.nextSceneName = "GameScene";
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
    }
    public void SetHallLabel() {
        primaryLabel.text = LanguageData.LanguageWorked["HALL_primary"];
        middleLabel.text = LanguageData.LanguageWorked["HALL_middle"];
        advancedLabel.text = LanguageData.LanguageWorked["HALL_advanced"];
    }
    // Use this for initialization
    void Start()
    {
        // Start runs after Awake, so every cached reference used below is already set.
        InitPlayerInfo();
        UpdateActivityPoint();
        NetClient.Instance.SendGetSignInfo(0);

        // At most one message opens at start, checked in this order: a non-blank notice, then a
        // pending friend request, then a room-creation error code.
        if (Common.noticeTitle.Trim() != string.Empty && Common.noticeContent.Trim() != string.Empty)
        {
            OpenTipsPanel(Common.noticeTitle, Common.noticeContent);
            // Both notice fields are cleared after showing, so a later Start does not repeat the
            // same notice.
            Common.noticeTitle = string.Empty;
            Common.noticeContent = string.Empty;           
        }
        else if(PlayerData.Instance.WaitForAddFriendName.Count>0)
        {
            // Only the first pending name is shown, and the list is left unchanged here; this tip
            // passes false as the third argument.
            string name = PlayerData.Instance.WaitForAddFriendName[0];
            string content = name + LanguageData.LanguageWorked["FriendAdd_Content"];
            OpenTipsPanel(LanguageData.LanguageWorked["FriendAdd_title"],content,false);
        }
        else if(Common.createRoomWrong!=0)
        {
            // Only codes 3, 4 and 5 have messages. Other non-zero codes show nothing; the code is
            // cleared so the message shows once.
            switch (Common.createRoomWrong)
            {
                case 3:
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"],LanguageData.LanguageWorked["CREATEROOM_content_pwdW"]);
                    break;
                case 4:
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"],LanguageData.LanguageWorked["CREATEROOM_content_findF"]);
                    break;
                case 5:
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"], LanguageData.LanguageWorked["CREATEROOM_content_enterW"]);
                    break;
                default:
                    break;
            }
            Common.createRoomWrong = 0;
        }
        if (Common.canGetReward == true)
        {
            // With canGetReward true, ShowTime ignores its argument, so this text is not
            // displayed; the call sets the reward label, the sprite name and the open button
            // sprite.
            ShowTime("可以领取奖励");
        }

        // Resets the room list to its start on the first showing as well.
        scrollview.ResetPosition();
    }


    // Update is called once per frame
    void Update()
    {

    }

}
