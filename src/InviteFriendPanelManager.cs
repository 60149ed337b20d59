/*
 * Shows the friend-invite list. Each opening rebuilds one InviteFriendItem per entry in
 * PlayerData.Instance.FriendInfoList under a grid in a scroll view, then shows the panel. The
 * invite-all button sends one room invite per friend by game ID. When the list is empty, a tip
 * label takes the list's place and the bulk buttons are hidden. Awake finds all parts under "UI
 * Root" by path and sets Instance, and the inviteItem prefab is assigned in the inspector.
 */
using UnityEngine;

public class InviteFriendPanelManager : MonoBehaviour {
    public static InviteFriendPanelManager Instance;
    private GameObject inviteFriendPanel;
    private UILabel inviteTitleLabel;
    private UIScrollView scrollView;
    private UIGrid grid;
    private GameObject inviteAllButton;
    private GameObject addAllButton;
    private GameObject closeButton;

    public GameObject inviteItem;
    private UILabel noFriendTips;

    void Awake()
    {
        Instance = this;
        inviteFriendPanel = GameObject.Find("UI Root").transform.Find("InviteFriendPanel").gameObject;
        inviteTitleLabel = inviteFriendPanel.transform.Find("TitleLabel").GetComponent<UILabel>();
        scrollView = inviteFriendPanel.transform.Find("Scroll View").GetComponent<UIScrollView>();
        grid = inviteFriendPanel.transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        inviteAllButton = inviteFriendPanel.transform.Find("InviteAllButton").gameObject;
        UIEventListener.Get(inviteAllButton).onClick += InviteAllButtonOnClick;
        addAllButton = inviteFriendPanel.transform.Find("AddAllButton").gameObject;
        UIEventListener.Get(addAllButton).onClick += AddAllButtonOnClick;
        closeButton = inviteFriendPanel.transform.Find("CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        noFriendTips = inviteFriendPanel.transform.Find("TipsLabel").GetComponent<UILabel>();  
    }

    public void OpenInviteFriendPanel()
    {
        // Items are rebuilt before the panel is shown, so the list matches the friend data at the
        // moment of opening.
        AddInviteItem();
        inviteFriendPanel.SetActive(true);
    }

    void CloseInviteFriendPanel()
    {
        inviteFriendPanel.SetActive(false);
    }

    void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        CloseInviteFriendPanel();
    }

    void InviteAllButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        int count = PlayerData.Instance.FriendInfoList.Count;
        // With no friends nothing is sent, though the sound has already played.
        if (count < 1)
            return;

        for (int i = 0; i < count; i++)
        {
            // One request goes out per friend, in list order; for example, three friends give
            // three sends in one click.
            NetClient.Instance.SendC2SInviteFriendRoom(PlayerData.Instance.FriendInfoList[i].gameID);
        }
    }

    void AddAllButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }

    void AddInviteItem()
    {
        if (grid.transform.childCount > 0)
        {
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Debug.Log("删除item：" + i);
                // Destroy takes effect at the end of the frame, so childCount stays the same while
                // this loop runs and each old child is reached.
                Destroy(grid.transform.GetChild(i).gameObject);
            }
            // Taken off the grid at once, so its layout holds only the new items.
            grid.transform.DetachChildren();
        }
        int count = PlayerData.Instance.FriendInfoList.Count;
        // An empty friend list shows the tip, hides both bulk buttons and leaves the grid empty.
        if (count < 1)
        {
            noFriendTips.gameObject.SetActive(true);
            inviteAllButton.SetActive(false);
            addAllButton.SetActive(false);
            return;
        }
        noFriendTips.gameObject.SetActive(false);
        inviteAllButton.SetActive(true);
        for (int i = 0; i < count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, inviteItem);
            // The name carries the list index; for example, the third friend becomes inviteItem_2.
            go.name = "inviteItem_" + i;
            // The scale is set to one so each item shows at its prefab size under the grid.
            go.transform.localScale = Vector3.one;
            go.transform.GetComponent<InviteFriendItem>().UpdateInviteFriendItem(PlayerData.Instance.FriendInfoList[i]);
        }
        // The old children were detached above, so the reposition lays out the new items alone.
        grid.repositionNow = true;
        // The scroll view is reset so the rebuilt list starts at its first item.
        scrollView.ResetPosition();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
