/*
 * Drives the activity panel under the scene's UI Root. Awake caches the panel's labels, scroll
 * view and grid and wires the back button. OpenActivityPanel refreshes the chip and coupon labels,
 * shows the panel, sends a task-info request and shows the wait-loading panel. AddItemToScrollView
 * fills the existing grid items from PlayerData.Instance.ActivityList and hides that wait panel
 * again. The back button hides the panel and reopens the hall.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActivityPanelManager : MonoBehaviour
{

    public static ActivityPanelManager Instance;

    GameObject activityPanel;

    GameObject backButton;

    UILabel chipsLabel;
    UILabel redeemLabel;

    UIScrollView activityScrollView;

    UIGrid activityGrid;

    public GameObject activityPrafab;
    void Awake()
    {
        // Each Awake overwrites Instance, so it refers to whichever copy of this component woke
        // last.
        Instance = this;
        activityPanel = GameObject.Find("UI Root").transform.FindChild("ActivityPanel").gameObject;

        backButton = activityPanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += BackButtonClick;

        chipsLabel = activityPanel.transform.FindChild("ChipsCount").GetComponent<UILabel>();
        redeemLabel = activityPanel.transform.FindChild("RedeemCount").GetComponent<UILabel>();

        activityScrollView = activityPanel.transform.FindChild("ActiveScroll View").GetComponent<UIScrollView>();
        activityGrid = activityScrollView.transform.FindChild("Grid").GetComponent<UIGrid>();

    }

    public void OpenActivityPanel()
    {
        UpdateChipsLabel();

        activityPanel.SetActive(true);

        // The request goes out after the panel is already active, and the wait panel stays up
        // until AddItemToScrollView turns it off.
        NetClient.Instance.SendGetTaskInfo(0);

        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(true);
    }

    public void UpdateChipsLabel()
    {
        chipsLabel.text = PlayerData.Instance.GoldNum.ToString();
        redeemLabel.text = PlayerData.Instance.Coupon.ToString();
    }

    void CloseActivityPanel()
    {
        activityPanel.SetActive(false);
    }

    void BackButtonClick(GameObject go)
    {
        //返回按钮音效
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        CloseActivityPanel();

        HallPanel_NewPanelManager.Instance.OpenHallPanel();
    }

    /// <summary>
    /// Only updates items that already exist in the grid, hidden ones included. The activity list
    /// needs at least as many entries as there are items, or the index goes out of range. Items are
    /// numbered from 1.
    /// </summary>
    public void AddItemToScrollView()
    {
        List<ActivityInfo> tmpActivity = PlayerData.Instance.ActivityList;
        ActivityItem[] items = activityGrid.transform.GetComponentsInChildren<ActivityItem>(true);
        for(int i = 0; i < items.Length; i ++)
        {
            items[i].UpdateActivityItem(tmpActivity[i], i+1);
            items[i].gameObject.SetActive(true);
        }
        // The grid lays out its children again and the scroll view jumps back to its start, so the
        // re-enabled items line up from the top.
        activityGrid.repositionNow = true;
        activityScrollView.ResetPosition();
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(false);
    }
   
    void Start()
    {

    }

    void Update()
    {

    }
}
