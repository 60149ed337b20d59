/*
 * Shows a modal tip with either a single OK button or a Yes/No pair, and reuses the same dialog to
 * work through queued friend requests and room invites held in PlayerData. OK clears the pending
 * notice, then shows the next friend request or, failing that, the next invite, and closes only
 * when both queues are empty. Yes and No find which kind of request is on screen by comparing the
 * title label with the localized titles, answer it, drop the handled entry and move on. Accepting
 * an invite with enough chips loads the game through the loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TipsPanelManager : MonoBehaviour
{
    public static TipsPanelManager Instance;
    /// <summary>
    /// Static, so it can be read as TipsPanelManager.tipsPanel without going through Instance.
    /// </summary>
    public static GameObject tipsPanel;
    GameObject okButton;
    UILabel titleLabel;
    UILabel contentLabel;
    GameObject twoButtonsBox;
    GameObject noButton;
    GameObject yesButton;
    void Awake()
    {
        Instance = this;
        tipsPanel = GameObject.Find("UI Root").transform.FindChild("TipsPanel").gameObject;
        okButton = tipsPanel.transform.FindChild("TipsBox/OKeyButton").gameObject;
        UIEventListener.Get(okButton).onClick += OKButtonOnClick;

        titleLabel = tipsPanel.transform.FindChild("TipsBox/TitleLabel").GetComponent<UILabel>();
        contentLabel = tipsPanel.transform.FindChild("TipsBox/ContentLabel").GetComponent<UILabel>();

        twoButtonsBox = tipsPanel.transform.FindChild("TipsBox/TowButtonBox").gameObject;
        noButton = twoButtonsBox.transform.FindChild("NoButton").gameObject;
        UIEventListener.Get(noButton).onClick += NOButtonOnClick;

        yesButton = twoButtonsBox.transform.FindChild("YesButton").gameObject;
        UIEventListener.Get(yesButton).onClick += YESButtonOnClick;
    }

    /// <summary>
    /// issingle defaults to true, which shows only OK; pass false for the Yes/No pair.
    /// </summary>
    public void OpenTipsPanel(string title, string content, bool issingle = true)
    {
        UpdateContent(title, content);
        ChangeButtonBox(issingle);
        tipsPanel.SetActive(true);
    }

    void CloseTipsPanel()
    {
        tipsPanel.SetActive(false);
    }

    void UpdateContent(string title,string content)
    {
        titleLabel.text = title;
        contentLabel.text = content;
    }

    void OKButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        Common.noticeTitle = string.Empty;
        Common.noticeContent = string.Empty;
        // Friend requests come before invites; each shows the head of its list with the Yes/No
        // pair.
        if (PlayerData.Instance.WaitForAddFriendName.Count > 0)//打开添加好友请求处理面板
        {
            string waitForAddName = PlayerData.Instance.WaitForAddFriendName[0];
            string addContent = waitForAddName + LanguageData.LanguageWorked["FriendAdd_Content"];
            UpdateContent(LanguageData.LanguageWorked["FriendAdd_title"], addContent);
            ChangeButtonBox(false);
        }
        else if(PlayerData.Instance.InviteMsgList.Count > 0)
        {
            string inviteName = PlayerData.Instance.InviteMsgList[0].name;
            string inviteContent = inviteName + LanguageData.LanguageWorked["FRIENDINVITE_content"];
            UpdateContent(LanguageData.LanguageWorked["FRIENDINVITE_title"], inviteContent);
            ChangeButtonBox(false);
        }
        else
        {
            CloseTipsPanel();
        }
    }

    void NOButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The title text decides which queue the answer belongs to; a title matching neither
        // localized title does nothing beyond the sound.
        if (titleLabel.text == LanguageData.LanguageWorked["FriendAdd_title"])
        {
            Debug.Log("当前打开的是添加好友请求面板__不同意");
            SendResultForAddFriend(2);
        }
        else if (titleLabel.text == LanguageData.LanguageWorked["FRIENDINVITE_title"])
        {
            SendResultForInviteFriend(2);
        }
    }

    void YESButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (titleLabel.text == LanguageData.LanguageWorked["FriendAdd_title"])
        {
            Debug.Log("当前打开的是添加好友请求面板__同意");
            SendResultForAddFriend(1);
        }
        else if (titleLabel.text == LanguageData.LanguageWorked["FRIENDINVITE_title"])
        {
            SendResultForInviteFriend(1);
        }
    }
    /// <summary>
    /// WaitForAddFriendID and WaitForAddFriendName are parallel lists. The head ID is sent with the
    /// answer (1 yes, 2 no), and the head of each list is removed together so the two stay aligned.
    /// The dialog then moves on the same way OK does.
    /// </summary>
    void SendResultForAddFriend(int type)
    {
        NetClient.Instance.SendC2SAddFriendResult(PlayerData.Instance.WaitForAddFriendID[0], type);
        PlayerData.Instance.WaitForAddFriendID.Remove(PlayerData.Instance.WaitForAddFriendID[0]);
        PlayerData.Instance.WaitForAddFriendName.Remove(PlayerData.Instance.WaitForAddFriendName[0]);

        if (PlayerData.Instance.WaitForAddFriendName.Count > 0)//打开添加好友请求处理面板
        {
            string waitForAddName = PlayerData.Instance.WaitForAddFriendName[0];
            string addContent = waitForAddName + LanguageData.LanguageWorked["FriendAdd_Content"];
            UpdateContent(LanguageData.LanguageWorked["FriendAdd_title"], addContent);
            ChangeButtonBox(false);
        }
        else if(PlayerData.Instance.InviteMsgList.Count > 0)
        {
            string inviteName = PlayerData.Instance.InviteMsgList[0].name;
            string inviteContent = inviteName + LanguageData.LanguageWorked["FRIENDINVITE_content"];
            UpdateContent(LanguageData.LanguageWorked["FRIENDINVITE_title"], inviteContent);
            ChangeButtonBox(false);
        }
        else
        {
            CloseTipsPanel();
        }
    }

    void SendResultForInviteFriend(int type)
    {
        // Accepting: baseGold picks the allowed chip range, with the minimum inclusive and the
        // maximum exclusive. 100 gives Primary to Middle, 1000 gives Middle to Advanced, and 10000
        // gives Advanced with no upper limit. Any other baseGold keeps the initial Primary to
        // Middle range.
        if (type == 1)
        {
            InviteInfo info = PlayerData.Instance.InviteMsgList[0];
            int needChipsMin = Common.enterRoomChips_Primary;
            long needChipsMax = Common.enterRoomChips_Middle;
            switch (info.baseGold)
            {
                case 100://初级场
                    needChipsMin = Common.enterRoomChips_Primary;
                    needChipsMax = Common.enterRoomChips_Middle;
                    break;
                case 1000://中级场
                    needChipsMin = Common.enterRoomChips_Middle;
                    needChipsMax = Common.enterRoomChips_Advanced;
                    break;
                case 10000://高级场
                    needChipsMin = Common.enterRoomChips_Advanced;
                    needChipsMax = long.MaxValue;
                    break;
                default://默认初级场
                    needChipsMin = Common.enterRoomChips_Primary;
                    break;
            }
            //符合资格直接进入
            if (PlayerData.Instance.GoldNum >= needChipsMin && PlayerData.Instance.GoldNum < needChipsMax)
            {
                // The invite is not removed on this path, so it is still at the head of
                // InviteMsgList when LoadingScene loads with isChangeRoom 3 and nextSceneName set.
                Common.isChangeRoom = 3;
                Common.nextSceneName = "GameScene";
                SceneManager.LoadScene("LoadingScene");
                return;
            }
            else
            {
                // Out of range: shows the not-enough-chips text with a single OK and drops the
                // invite; the next OK click goes back to the queues.
                UpdateContent(LanguageData.LanguageWorked["FRIEND_NOOPEN"], LanguageData.LanguageWorked["ENTERROOM_NOCHIPS"]);
                ChangeButtonBox(true);
                PlayerData.Instance.InviteMsgList.Remove(PlayerData.Instance.InviteMsgList[0]);
            }
        }
        else if (type == 2)
        {
            // Declining drops the head invite and shows the next invite, or closes the dialog when
            // none are left; the friend-request queue is not checked here.
            PlayerData.Instance.InviteMsgList.Remove(PlayerData.Instance.InviteMsgList[0]);
            if (PlayerData.Instance.InviteMsgList.Count > 0)//打开邀请处理面板
            {
                string inviteName = PlayerData.Instance.InviteMsgList[0].name;
                string inviteContent = inviteName + LanguageData.LanguageWorked["FRIENDINVITE_content"];
                UpdateContent(LanguageData.LanguageWorked["FRIENDINVITE_title"], inviteContent);
                ChangeButtonBox(false);
            }
            else
            {
                CloseTipsPanel();
            }
        }
    }

    /// <summary>
    /// true shows only OK and false only the Yes/No box, so the two are never visible at the same
    /// time.
    /// </summary>
    void ChangeButtonBox(bool issingle)
    {
        okButton.SetActive(issingle);
        twoButtonsBox.SetActive(!issingle);
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
