/*
 * Drives the activity panel. Awake looks up the panel's children under "UI Root" and wires the
 * close button and the two type tabs. OpenActivityPanel shows the panel, selects tab 0 and asks
 * the server for task info while a wait overlay is shown. UpdateTaskProgress fills the right-hand
 * list from PlayerData and hides that overlay. ActivityTypeClick keeps the highlighted tab in
 * lastButton and slides the direct marker beside the chosen tab. Instance is set in Awake, so
 * static callers need this object to have awakened first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActivityPanel_NewManager : MonoBehaviour
{
    public static ActivityPanel_NewManager Instance;
    private GameObject activityPanel;
    private GameObject backButton;
    private UIScrollView scrollView_Left;
    private UIGrid grid_Left;
    private UIScrollView scrollView_Right;
    private UIGrid grid_Right;
    public GameObject activityItemPrafab;
    public GameObject[] activityTypeButtons;
    private GameObject dailyTasks;
    private GameObject otherActivity;
    private GameObject lastButton;
    private GameObject direct;
    private GameObject activityBox;
    public ActivityItem[] activitysript;

    void Awake()
    {
        Instance = this;
        activityPanel = GameObject.Find("UI Root").transform.FindChild("ActivityPanel_New").gameObject;
        backButton = activityPanel.transform.FindChild("ActivityBox/CloseButton").gameObject;
        UIEventListener.Get(backButton).onClick += CloseButtonClick;
        scrollView_Left = activityPanel.transform.FindChild("ActivityBox/Bg_Left/Scroll View").GetComponent<UIScrollView>();
        grid_Left = scrollView_Left.transform.FindChild("Grid").GetComponent<UIGrid>();
        dailyTasks = activityPanel.transform.FindChild("ActivityBox/Bg_Right/DailyTaskLists").gameObject;
        scrollView_Right = dailyTasks.GetComponent<UIScrollView>();
        grid_Right = dailyTasks.transform.FindChild("Grid").GetComponent<UIGrid>();
        otherActivity = activityPanel.transform.FindChild("ActivityBox/Bg_Right/OtherActivity").gameObject;
        direct = activityPanel.transform.FindChild("ActivityBox/Direct").gameObject;
        activityBox = activityPanel.transform.FindChild("ActivityBox").gameObject;

        // Each lambda captures a literal index, so tab 0 shows the daily task list and tab 1 the
        // other-activity view.
        UIEventListener.Get(activityTypeButtons[0]).onClick += (GameObject a) => { ActivityTypeClick(0); };
        UIEventListener.Get(activityTypeButtons[1]).onClick += (GameObject a) => { ActivityTypeClick(1); };
    }

    public void ActivityTypeClick(int index)
    {
        //切换按钮颜色
        if (lastButton == null) lastButton = activityTypeButtons[0];
        // On the first click lastButton is filled with tab 0, so the un-highlight step works
        // before any tab has been picked. Clicking the same tab again just sets it back to the
        // pressed sprite.
        lastButton.GetComponent<UIButton>().normalSprite = "btn_activity_nor";
        activityTypeButtons[index].GetComponent<UIButton>().normalSprite = "btn_activity_pre";
        lastButton = activityTypeButtons[index];
        //切换活动列表
        if(index == 0)
        {
            // Resetting the scroll before showing the daily list puts it back at its start each
            // time tab 0 is chosen.
            scrollView_Right.ResetPosition();
            dailyTasks.SetActive(true);
            otherActivity.SetActive(false);
        }
        else
        {
            dailyTasks.SetActive(false);
            otherActivity.SetActive(true);
            ShowOtherActivity(index);
        }
        //方向框动画移动过去
        TweenPosition.Begin(direct, 0.2f, new Vector3(-110, activityBox.transform.InverseTransformPoint(activityTypeButtons[index].transform.position).y, 0));
    }

    public void UpdateTaskProgress()
    {
        // Item i of PlayerData's ActivityList goes to activitysript[i] with a one-based index i +
        // 1, so PlayerData's list order sets the order on screen.
        List<ActivityInfo> activityList = PlayerData.Instance.ActivityList;
        for(int i = 0; i < activityList.Count;i++)
        {
            activitysript[i].UpdateActivityItem(activityList[i], i + 1);
            activitysript[i].gameObject.SetActive(true);
        }
        // repositionNow asks the grid to lay out again, so the items just activated take their
        // slots.
        grid_Right.repositionNow = true;
        // This hides the wait overlay that OpenActivityPanel turned on, once the task items have
        // been filled.
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(false);
    }

    private void ShowOtherActivity(int index)
    {
    }

    void CloseButtonClick(GameObject go)
    {
        CloseActivityPanel();
    }

    void CloseActivityPanel()
    {
        activityPanel.SetActive(false);
    }

    public void OpenActivityPanel()
    {
        scrollView_Left.ResetPosition();
        activityPanel.SetActive(true);
        // Selecting tab 0 resets the highlight, the list and the direct marker each time the panel
        // opens.
        ActivityTypeClick(0);
        // The overlay shown next stays up until UpdateTaskProgress hides it.
        NetClient.Instance.SendGetTaskInfo(0);
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(true);
    }

    void ShowActivityList()
    {

    }
}
