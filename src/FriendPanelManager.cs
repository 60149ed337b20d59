/*
 * Runs the friend panel, which has four parts: a friend list built from
 * PlayerData.Instance.FriendInfoList, a player file box, a chat box and a delete confirmation box.
 * Awake finds every object by path under UI Root and wires the click handlers, so it must run
 * before the public methods are used. OpenShowPlayerPanel fills the file box from a Friend and
 * stores its gameID in shownPlayerID; the add and delete handlers then send that ID to NetClient.
 * The file box, chat box and confirm box take turns on screen by switching each other's active
 * state.
 */
using UnityEngine;

public class FriendPanelManager : MonoBehaviour {
    public static FriendPanelManager Instance;

    //Friend Panel
    GameObject friendPanel;
    GameObject searchFriendButton;
    UIInput searchName;
    GameObject searchButton;
    GameObject backButton;
    UIScrollView friendScrollView;
    UIGrid friendGrid;
    public GameObject friendItem;

    //show player panel
    GameObject showPlayerPanel;
    GameObject playerFileBox;
    UITexture headImg;
    UILabel nameLabel;
    UILabel idLabel;
    UILabel chipsLabel;
    UILabel cardLabel;
    UILabel recordLabel;
    GameObject addFriendButton;
    GameObject closeFileBoxButton;
    GameObject chatButton;
    GameObject deleteFriendButton;

    //chat panel
    GameObject chatBox;
    GameObject closeChatBoxButton;
    UIInput messageInput;
    GameObject sendButton;
    UIScrollView textScrollView;
    UIGrid textGrid;

    //confirmBox
    GameObject confirmBox;
    UILabel tipsLabel;
    GameObject cancelButton;
    GameObject sureDeleteButton;

    /// <summary>
    /// Starts true. UpdatePlayerFileBoxInfo sets it only while the add button is hidden, that is,
    /// when the shown player is a friend. SendChatButtonOnClik reads it.
    /// </summary>
    bool couldSendMsg;

    /// <summary>
    /// Holds the new-message marker passed to OpenShowPlayerPanel. A call that passes null keeps
    /// the previous marker. OpenChatBox hides the marker.
    /// </summary>
    GameObject friendNewMsg;

    /// <summary>
    /// 0 means no player is shown, and the add and delete handlers send nothing while it is 0.
    /// UpdatePlayerFileBoxInfo sets it and CloseFriendPanel resets it.
    /// </summary>
    int shownPlayerID = 0;

    //No Friends
    UILabel noFriendTips;

    void Awake()
    {
        Instance = this;

        friendPanel = GameObject.Find("UI Root").transform.FindChild("FriendPanel").gameObject;
        searchFriendButton = friendPanel.transform.FindChild("SearchBg").gameObject;
        // The search background and the search button both call the same handler.
        UIEventListener.Get(searchFriendButton).onClick += SearchFriendButtonOnClick;
        searchName = friendPanel.transform.FindChild("SearchBg/SearchLabel").GetComponent<UIInput>();
        searchButton = friendPanel.transform.FindChild("SearchButton").gameObject;
        UIEventListener.Get(searchButton).onClick += SearchFriendButtonOnClick;
        backButton = friendPanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += CloseFriendPanel;
        friendScrollView = friendPanel.transform.FindChild("FriendBox/Scroll View").GetComponent<UIScrollView>();
        friendGrid = friendPanel.transform.FindChild("FriendBox/Scroll View/Grid").GetComponent<UIGrid>();

        showPlayerPanel = friendPanel.transform.FindChild("ShowPlayerPanel").gameObject;
        playerFileBox = showPlayerPanel.transform.FindChild("PlayerFileBox").gameObject;

        chatBox = showPlayerPanel.transform.FindChild("ChatBox").gameObject;

        headImg = playerFileBox.transform.FindChild("HeadImg").GetComponent<UITexture>();
        nameLabel = playerFileBox.transform.FindChild("NameLabel").GetComponent<UILabel>();
        idLabel = playerFileBox.transform.FindChild("IDLabel").GetComponent<UILabel>();
        chipsLabel = playerFileBox.transform.FindChild("ChipsLabel").GetComponent<UILabel>();
        cardLabel = playerFileBox.transform.FindChild("CardLabel").GetComponent<UILabel>();
        recordLabel = playerFileBox.transform.FindChild("RecordLabel").GetComponent<UILabel>();
        addFriendButton = playerFileBox.transform.FindChild("AddFriButton").gameObject;
        UIEventListener.Get(addFriendButton).onClick += AddFriendButtonOnClick;
        closeFileBoxButton = playerFileBox.transform.FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeFileBoxButton).onClick += CloseFileButtonOnClick;
        chatButton = playerFileBox.transform.FindChild("ChatButton").gameObject;
        UIEventListener.Get(chatButton).onClick += ChatButtonOnClick;
        deleteFriendButton = playerFileBox.transform.FindChild("DeleteButton").gameObject;
        UIEventListener.Get(deleteFriendButton).onClick += DeleteFriendButtonOnClick;

        closeChatBoxButton = chatBox.transform.FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeChatBoxButton).onClick += CloseChatButtonOnClick;
        messageInput = chatBox.transform.FindChild("MessageInputBg/InputLabel").GetComponent<UIInput>();
        sendButton = chatBox.transform.FindChild("SendButton").gameObject;
        UIEventListener.Get(sendButton).onClick += SendChatButtonOnClik;
        textScrollView = chatBox.transform.FindChild("TextScrollView").GetComponent<UIScrollView>();
        textGrid = chatBox.transform.FindChild("TextScrollView/Grid").GetComponent<UIGrid>();

        confirmBox = showPlayerPanel.transform.FindChild("ConfirmBox").gameObject;
        tipsLabel = confirmBox.transform.FindChild("Label").GetComponent<UILabel>();
        cancelButton = confirmBox.transform.FindChild("CancelButton").gameObject;
        UIEventListener.Get(cancelButton).onClick += CancelButtonOnClick;
        sureDeleteButton = confirmBox.transform.FindChild("DeleteButton").gameObject;
        UIEventListener.Get(sureDeleteButton).onClick += SureDeleteButtonOnClick;

        noFriendTips = friendPanel.transform.FindChild("TipsLabel").GetComponent<UILabel>();
        // The empty-list tip stays hidden until AddFriendItem finds no friends.
        noFriendTips.gameObject.SetActive(false);

        couldSendMsg = true;
    }

    /// <summary>
    /// The list is rebuilt from the current friend data each time before the panel is shown.
    /// </summary>
    public void OpenFriendPanel()
    {
        AddFriendItem();
        friendPanel.SetActive(true);
    }

    private void CloseFriendPanel(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        shownPlayerID = 0;
        // Closing also clears the search text and forgets the shown player, so the next add or
        // delete click sends nothing until a player is shown again.
        searchName.value = string.Empty;
        friendPanel.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the friend grid from scratch, with one item per entry in FriendInfoList.
    /// </summary>
    public void AddFriendItem()
    {
        if (friendGrid.transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink inside
            // this loop and every old item is reached.
            for (int i = 0; i < friendGrid.transform.childCount; i++)
            {
                Debug.Log("删除item：" + i);
                Destroy(friendGrid.transform.GetChild(i).gameObject);
            }
        }
        int friendCount = PlayerData.Instance.FriendInfoList.Count;
        Debug.Log("好友数量为：" + friendCount);
        // With no friends, the tip is shown and the method returns after the old items have been
        // scheduled for removal, so the grid ends up empty.
        if (friendCount < 1)
        {
            noFriendTips.gameObject.SetActive(true);
            return;
        }
        noFriendTips.gameObject.SetActive(false);
        friendScrollView.ResetPosition();
        for (int i = 0; i < friendCount; i++)
        {
            GameObject item = NGUITools.AddChild(friendGrid.gameObject, friendItem);
            // Items are named by their index in FriendInfoList, for example friendItem_0 for the
            // first friend.
            item.name = "friendItem_" + i;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.GetComponent<FriendItem>().UpdateFriendItmeText(PlayerData.Instance.FriendInfoList[i]);
        }
        friendGrid.repositionNow = true;
        friendScrollView.ResetPosition();
    }

    /// <summary>
    /// Always lands on the file box view: the chat box is hidden and the file box is shown,
    /// whichever was open before.
    /// </summary>
    public void OpenShowPlayerPanel(bool isFriend, Friend data, GameObject redpoint = null)
    {
        showPlayerPanel.SetActive(true);
        if (chatBox.activeSelf)
        {
            chatBox.SetActive(false);
        }
        if (!playerFileBox.activeSelf)
        {
            playerFileBox.SetActive(true);
        }
        if (redpoint != null)
        {
            friendNewMsg = redpoint;
        }
        UpdatePlayerFileBoxInfo(data, isFriend);
    }

    private void UpdatePlayerFileBoxInfo(Friend data, bool isFriend)
    {
        // The chat button is hidden for every player shown. The delete button appears only for
        // friends and the add button only for non-friends.
        chatButton.SetActive(false);
        deleteFriendButton.SetActive(isFriend);
        addFriendButton.SetActive(!isFriend);
        NetClient.Instance.GetFaceBookImage(data.gameID.ToString(), headImg);
        nameLabel.text = data.friendName;
        idLabel.text = "ID: " + data.gameID;
        shownPlayerID = data.gameID;
        chipsLabel.text = data.friendChips.ToString();
        cardLabel.text = data.coupon.ToString();
        int winCount = data.winnum;
        int loseCount = data.losenum;
        string str;
        // Zero games would divide by zero, so that case prints 0 directly.
        if (winCount + loseCount == 0)
        {
            str = "Record: 0 (" + winCount + "win / " + loseCount + " lose)";
        }
        else
        {
            // Integer arithmetic truncates the percentage. For example, 3 wins and 1 loss give
            // 300/4 = 75, shown as "Record:75% (3win / 1 lose)". 1 win and 2 losses give 100/3 =
            // 33.
            str = "Record:" + winCount * 100 / (winCount + loseCount) + "% (" + winCount + "win / " + loseCount + " lose)";
        }
        recordLabel.text = str;

        // activeSelf reflects the SetActive(!isFriend) call above, so this branch runs only for
        // friends. For a non-friend, couldSendMsg keeps its earlier value.
        if (!addFriendButton.activeSelf)
        {
            if (data.lineState == "offline")
            {
                couldSendMsg = false;
            }
            else
            {
                couldSendMsg = true;
            }
        }
    }

    // player panel button
    private void ChatButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        OpenChatBox();
    }

    private void DeleteFriendButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // This only opens the confirm box; the delete request is sent from
        // SureDeleteButtonOnClick.
        OpenConfirmBox("Are you sure you want to delete this friend?");
    }

    private void AddFriendButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (shownPlayerID != 0)
        {
            // After sending the request, the player panel is hidden without waiting for a reply.
            NetClient.Instance.SendC2SAddFriend(shownPlayerID);

            showPlayerPanel.SetActive(false);
        }
    }
    //confirm box
    private void CancelButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        tipsLabel.text = string.Empty;
        confirmBox.SetActive(false);
        // Cancelling returns to the file box that OpenConfirmBox hid.
        playerFileBox.SetActive(true);
    }

    private void SureDeleteButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (shownPlayerID != 0)
        {
            NetClient.Instance.SendC2SDelFriend(shownPlayerID);
        }
        // All three layers are hidden whether or not a request was sent.
        tipsLabel.text = string.Empty;
        confirmBox.SetActive(false);
        playerFileBox.SetActive(false);
        showPlayerPanel.SetActive(false);
    }

    private void OpenConfirmBox(string str)
    {
        tipsLabel.text = str;
        confirmBox.SetActive(true);
        playerFileBox.SetActive(false);
    }

    //file box button function
    private void OpenChatBox()
    {
        playerFileBox.SetActive(false);
        chatBox.SetActive(true);
        // Opening the chat clears the marker passed with this player, if one was given.
        if (friendNewMsg != null && friendNewMsg.activeSelf)
        {
            friendNewMsg.SetActive(false);
        }
    }

    private void CloseFileButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        playerFileBox.SetActive(false);
        showPlayerPanel.SetActive(false);
    }

    // chat box button fucntioin
    private void CloseChatButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        chatBox.SetActive(false);
        playerFileBox.SetActive(true);
    }

    private void SendChatButtonOnClik(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (couldSendMsg)
        {
            string str = messageInput.value;
        }
        else
        {
            // couldSendMsg is false when the shown friend's lineState is "offline". In that case,
            // a tip panel opens using the FriendTips and FRIEND_SENDMSG entries of
            // LanguageData.LanguageWorked.
            CongratsPanelManager.Instance.OpenCongratsPanel(LanguageData.LanguageWorked["FriendTips"], LanguageData.LanguageWorked["FRIEND_SENDMSG"]);
        }
    }

    private void UpdateShowMessage()
    {
        if (textGrid.transform.childCount > 0)
        {
            for (int i = 0; i < textGrid.transform.childCount; i++)
            {
                Debug.Log("删除item：" + i);
                Destroy(textGrid.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < 20; i++)
        {
            GameObject item = NGUITools.AddChild(textGrid.gameObject, friendItem);
            item.name = "friendItem_" + i;
            item.transform.localScale = new Vector3(1, 1, 1);
        }
        textGrid.repositionNow = true;
        textScrollView.ResetPosition();
    }

    private void SearchFriendButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The placeholder text, and any other text that is not a whole number, sends nothing.
        int friendId;
        // int.TryParse accepts surrounding spaces in the untrimmed value, so " 42 " sends 42.
        if (searchName.value.Trim() != string.Empty && searchName.value != "Input your friend ID" && int.TryParse(searchName.value, out friendId))
        {
            NetClient.Instance.SendC2SFindFriend(friendId);
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
