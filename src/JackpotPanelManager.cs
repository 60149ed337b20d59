/*
 * Shows the jackpot panel, which has an amount label read from ZhaJinHuaPanelManager and a
 * scrolling list of winners built from JackpotItemInfo records. Opening sends a jackpot request to
 * the server and plays the box tween. UpdateJackpotInfo appends one JackpotItem per record.
 * Closing destroys those items and rewinds the tween, so the next opening starts empty and
 * animates again.
 */
using UnityEngine;

/// <summary>
/// Holds one winner record: the name, the gold won, a reward type, the time as text and three card
/// values, all handed to JackpotItem.SetItemInfo.
/// </summary>
public class JackpotItemInfo
{
    public string name;
    public int rewardGold;
    public int rewardType;
    public string rewardTime;
    public int card1;
    public int card2;
    public int card3;
}
public class JackpotPanelManager : MonoBehaviour {
    public static JackpotPanelManager Instance;
    private GameObject jackpotPanel;
    private GameObject closeButton;
    private UILabel jackpotLabel;
    private UIScrollView scrollView;
    private UIGrid grid;
    private TweenPosition tween;
    public GameObject jackpotItemPrefab;
    void Awake()
    {
        Instance = this;
        jackpotPanel = GameObject.Find("UI Root").transform.FindChild("JackpotPanel").gameObject;
        closeButton = jackpotPanel.transform.FindChild("JackpotBox/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonClick;
        jackpotLabel = jackpotPanel.transform.FindChild("JackpotBox/jackpotLabel").GetComponent<UILabel>();
        scrollView = jackpotPanel.transform.FindChild("JackpotBox/Scroll View").GetComponent<UIScrollView>();
        grid = scrollView.GetComponentInChildren<UIGrid>();
        tween = jackpotPanel.GetComponentInChildren<TweenPosition>();
    }
    void CloseButtonClick(GameObject go)
    {
        CloseJackpotPanel();
    }

    void SetJackpotInfo()
    {
        // int.Parse throws if the jackpot string is empty or not a whole number, and in that case
        // OpenJackpotPanel stops before the panel is shown.
        jackpotLabel.text = ChangeChips(int.Parse(ZhaJinHuaPanelManager.Instance.Jackpot));
    }

    public void UpdateJackpotInfo(System.Collections.Generic.List<JackpotItemInfo> infoList)
    {
        // A null or empty list adds nothing but still lays out the grid again.
        if (infoList != null && infoList.Count > 0)
        {
            // Items are added to any that are already present; removal happens only in Clear when
            // the panel closes.
            for (int i = 0; i < infoList.Count; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, jackpotItemPrefab);
                go.GetComponent<JackpotItem>().SetItemInfo(infoList[i]);
            }
        }
        grid.repositionNow = true;
        scrollView.ResetPosition();
    }

    void Clear()
    {
        if (grid.GetChildList().Count <= 0)
        {
            return;
        }
        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            Destroy(grid.GetChildList()[i].gameObject);
        }
    }

    /// <summary>
    /// 打开奖池
    /// </summary>
    public void OpenJackpotPanel()
    {
        // The list is not filled here; it fills when UpdateJackpotInfo is called with records.
        NetClient.Instance.SendJackpot();
        SetJackpotInfo();
        jackpotPanel.SetActive(true);
        tween.PlayForward();
    }

    void CloseJackpotPanel()
    {
        jackpotPanel.SetActive(false);
        Clear();
        // The tween is rewound so the next PlayForward animates the box in from its start.
        tween.ResetToBeginning();
    }

    public string ChangeChips(int chips)
    {
        // Format "n" adds group separators and two decimals, which the split drops; in a culture
        // using ',' and '.', 1234567 becomes "1,234,567.00" and then "1,234,567".
        return chips.ToString("n").Split('.')[0];
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
