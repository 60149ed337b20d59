/*
 * Drives the lobby screen found under "UI Root/HallPanel". Awake caches its avatar, name label,
 * chip label and buttons, and hooks a click handler onto each through UIEventListener. Each
 * handler plays the "CommonConfirm" effect (help excepted) and opens another panel through that
 * panel's static instance. The store, add-chips and classic buttons hide the hall first. Player
 * display is filled from PlayerData by InitPlayerInfo, which both Start and OpenHallPanel run
 * before the panel is seen, followed by the activity marker refresh.
 */
using System;
using UnityEngine;

public class HallPanelManager : MonoBehaviour
{
    public static HallPanelManager Instance;

    private GameObject hallPanel;

    private UITexture playerImg;
    private UILabel playerNameText;
    private UILabel playerChipsCountText;

    private GameObject addButton;

    private GameObject helpButton;
    private GameObject settingButton;

    private GameObject classicButton;
    private GameObject privateButton;
    private GameObject one_ArmButton;
    private GameObject bigWheelButton;

    private GameObject storeButton;
    private GameObject activityButton;
    private GameObject messageButton;
    private GameObject redeemButton;
    private GameObject friendButton;
    private GameObject rankButton;
    private GameObject fastPlayButton;
    private GameObject inviteFriendButton;

    private GameObject activityRedPoint;

    private UILabel playerNum_classic;
    private UILabel playerNum_private;
    private UILabel playerNum_bandit;
    private UILabel playerNum_wheel;
	// Use this for initialization
	void Awake ()
	{
	    // Assigned before the lookups, so Instance is set even if one of them throws; a later
	    // HallPanelManager's Awake replaces it.
	    Instance = this;
        // GameObject.Find only returns active objects, so "UI Root" must be active here, while
        // FindChild also reaches inactive children such as a hidden HallPanel. Each path below
        // must match the scene hierarchy: FindChild returns null on a miss, and the following
        // .gameObject or GetComponent call then throws.
        hallPanel = GameObject.Find("UI Root").transform.FindChild("HallPanel").gameObject;
	    playerImg = hallPanel.transform.FindChild("UserInfo/UserImg").GetComponent<UITexture>();
        UIEventListener.Get(playerImg.gameObject).onClick += PlayerImgClick;

        playerNameText = hallPanel.transform.FindChild("UserInfo/UserName").GetComponent<UILabel>();
        playerChipsCountText = hallPanel.transform.FindChild("UserInfo/ChipsCount").GetComponent<UILabel>();

        addButton = hallPanel.transform.FindChild("UserInfo/AddButton").gameObject;
        UIEventListener.Get(addButton).onClick += AddButtonClick;

        helpButton = hallPanel.transform.FindChild("HelpButton").gameObject;
        UIEventListener.Get(helpButton).onClick += HelpButtonClick;

        settingButton = hallPanel.transform.FindChild("SettingButton").gameObject;
        UIEventListener.Get(settingButton).onClick += SettingButtonClick;

        inviteFriendButton = hallPanel.transform.FindChild("InviteFriends").gameObject;
        UIEventListener.Get(inviteFriendButton).onClick += InviteFriendButtonClick;

        classicButton = hallPanel.transform.FindChild("ClassicButton").gameObject;
        UIEventListener.Get(classicButton).onClick += ClassicButtonClick;

        privateButton = hallPanel.transform.FindChild("PrivateButton").gameObject;
        UIEventListener.Get(privateButton).onClick += PrivateButtonClick;

        one_ArmButton = hallPanel.transform.FindChild("One-armButton").gameObject;
        UIEventListener.Get(one_ArmButton).onClick += One_ArmButtonClick;

        bigWheelButton = hallPanel.transform.FindChild("BigButton").gameObject;
        UIEventListener.Get(bigWheelButton).onClick += BigWheelButtonClick;

        storeButton = hallPanel.transform.FindChild("StoreButton").gameObject;
        UIEventListener.Get(storeButton).onClick +=StoreButtonClick;

        activityButton = hallPanel.transform.FindChild("ActivityButton").gameObject;
        UIEventListener.Get(activityButton).onClick +=ActivityButtonClick;

        messageButton = hallPanel.transform.FindChild("MessageButton").gameObject;
        UIEventListener.Get(messageButton).onClick +=   MessageButtonClick;

        // The marker starts hidden; UpdateActivityPoint shows it only when PlayerData.Taskhint is
        // 1.
        activityRedPoint = activityButton.transform.FindChild("ActivityRed").gameObject;
        activityRedPoint.SetActive(false);

        redeemButton = hallPanel.transform.FindChild("RedeemButton").gameObject;
        UIEventListener.Get(redeemButton).onClick +=   RedeemButtonClick;

        friendButton = hallPanel.transform.FindChild("FriendButton").gameObject;
        UIEventListener.Get(friendButton).onClick +=   FriendButtonClick;

        rankButton = hallPanel.transform.FindChild("RankingButton").gameObject;
        UIEventListener.Get(rankButton).onClick +=   RankButtonClick;

        fastPlayButton = hallPanel.transform.FindChild("FastPlay").gameObject;
        UIEventListener.Get(fastPlayButton).onClick +=   FastPlayButtonClick;

        // Each mode button carries its own child label named "PlayerNum", so the same name is
        // looked up under four different buttons.
        playerNum_classic = classicButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
        playerNum_private = privateButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
        playerNum_bandit = one_ArmButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
        playerNum_wheel = bigWheelButton.transform.FindChild("PlayerNum").GetComponent<UILabel>();
	}

    private void FastPlayButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }

    private void RankButtonClick(GameObject go)
    {

        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        RankPanelManager.Instance.OpenRankPanel();
    }

    private void FriendButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }

    private void RedeemButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        RedeemPanelManager.Instance.OpenRedeemPanel();
    }

    private void MessageButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        EmailPanelManager.Instance.OpenEmailPanel();
    }

    private void ActivityButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ActivityPanelManager.Instance.OpenActivityPanel();
    }

    private void StoreButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The hall is hidden before the store opens, so it is shown again through OpenHallPanel,
        // which also refreshes the player data.
        CloseHallPanel();
        StorePanelManager.Instance.OpenStorePanel(1);
    }

    private void BigWheelButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }

    private void One_ArmButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        SlotMachinePanelManager.Instance.SlotsPanelManager(true);
      
    }

    private void PrivateButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        PrivateRoomPanel.instance.OpenPrivateRoomPanel();
    }

    private void ClassicButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
       
        // As with the store, the hall is hidden before the choose panel opens.
        CloseHallPanel();
        ChoosePanelManager.Instance.OpenChoosePanel();
    }

   private void InviteFriendButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        InvitePanelManager.instance.OpenInvitePanel();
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
    /// Maps Taskhint 1 to shown and 0 to hidden; any other value, such as 2, leaves the marker as
    /// it is. The early returns skip SetActive when the marker already has the wanted state.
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
    public void SetPlayerNickName()
    {
        playerNameText.text = PlayerData.Instance.NickName.ToString();
    }

    public void SetPlayerGold()
    {
        // Plain ToString, so the count has no digit grouping; 12500 shows as "12500".
        playerChipsCountText.text = PlayerData.Instance.GoldNum.ToString();
        // InitPlayerInfo runs this on Start and on every OpenHallPanel, so a player at 999 gold
        // gets the fund panel each time the hall opens, while 1000 or more does not.
        if (PlayerData.Instance.GoldNum < 1000)
        {
            FundPanelManager.Instance.OpenFundPanel();
        }
     }
    public void SetPlayerHeadImg()
    {
        // The hall shows whatever texture UIManager currently holds in MianHead, read again on
        // each refresh.
        playerImg.mainTexture = UIManager.Instance.MianHead;
    }

    private void OpenTipsPanel() {
        
        // Passes the shared Common notice with true as the third argument; Start only calls this
        // when both parts are non-blank.
        TipsPanelManager.Instance.OpenTipsPanel(Common.noticeTitle, Common.noticeContent, true);
    }

    private void InitPlayerInfo()
    {
        SetPlayerNickName();
        SetPlayerGold();
        SetPlayerHeadImg();
    }
    /// <summary>
    /// Data is filled before SetActive so the panel appears with current values.
    /// </summary>
    public void OpenHallPanel()
    {
        InitPlayerInfo();
        UpdateActivityPoint();
        hallPanel.SetActive(true);
        
    }

    private void CloseHallPanel()
    {
        hallPanel.SetActive(false);
    }
	// Use this for initialization
	void Start ()
	{
        // Start runs after Awake, so every cached reference InitPlayerInfo uses is already set.
        InitPlayerInfo();
        UpdateActivityPoint();
        // The sign-in info request, with argument 0, is sent once, when the hall first starts.
        NetClient.Instance.SendGetSignInfo(0);
        // Trim is called on both strings, so neither may be null; a title of only spaces counts as
        // empty and no notice opens.
        if (Common.noticeTitle.Trim() != string.Empty && Common.noticeContent.Trim() != string.Empty)
        {
            OpenTipsPanel();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   
}
