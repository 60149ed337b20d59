/*
 * Runs the exchange panel, which has three tabs under one title bar: redeem items, exchange
 * history and rules. Awake finds every widget by path under "UI Root" and wires the click
 * handlers, so it must run before any other member is used. Each tab click plays a sound, recolors
 * the tab label and slides the highlight. It then shows either the rule box or the item grid. For
 * redeem the grid is rebuilt from a local template; for history it is cleared and a server request
 * is sent.
 */
using UnityEngine;

public class RedeemPanelManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake; other managers reach the panel through it, and the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    public static RedeemPanelManager Instance;
    private GameObject redeemPanel;
    private UILabel panelTitle;
    private UILabel chipsCountLabel;
    private UILabel redeemCountLabel;
    private GameObject backButton;
    private TweenPosition buttonShow;
    private GameObject redeemButton;
    private GameObject historyButton;
    private GameObject ruleButton;
    private GameObject itemBox;
    private UIScrollView scrollView;
    private UIGrid grid;
    private GameObject ruleBox;
    private GameObject lastButton;
    /// <summary>
    /// Hidden template objects inside the panel; list entries are cloned from them rather than
    /// loaded as assets.
    /// </summary>
    private GameObject redeemItemPrafab;
    private GameObject historyItemPrafab;
    /// <summary>
    /// Page number sent with the history request; reset to 1 on each history tab click and public
    /// so other code can move to later pages.
    /// </summary>
    private int historyPageNum;
    public int HistoryPageNum
    {
        get { return historyPageNum; }
        set { historyPageNum = value; }
    }
    private GameObject NoItemTips;

	// Use this for initialization
	void Awake () {
        Instance = this;
        redeemPanel = GameObject.Find("UI Root").transform.Find("RedeemPanel").gameObject;
        panelTitle = redeemPanel.transform.Find("TitleText").GetComponent<UILabel>();
        chipsCountLabel = redeemPanel.transform.Find("ChipsCount").GetComponent<UILabel>();
        redeemCountLabel = redeemPanel.transform.Find("RedeemCount").GetComponent<UILabel>();
        backButton = redeemPanel.transform.Find("BackButton").gameObject;

        UIEventListener.Get(backButton).onClick += BackButtonOnClick;
 
        buttonShow = redeemPanel.transform.Find("Titlebg/Scroll View/ButtonShow").GetComponent<TweenPosition>();
        redeemButton = redeemPanel.transform.Find("Titlebg/Scroll View/RedeemButtonText").gameObject;
        UIEventListener.Get(redeemButton).onClick += RedeemButtonOnClick;
        historyButton = redeemPanel.transform.Find("Titlebg/Scroll View/HistoryButtonText").gameObject;
        UIEventListener.Get(historyButton).onClick += HistoryButtonOnClick;
        ruleButton = redeemPanel.transform.Find("Titlebg/Scroll View/RuleButtonText").gameObject;
        UIEventListener.Get(ruleButton).onClick += RulesButtonOnClick;

        itemBox = redeemPanel.transform.Find("ItemBox").gameObject;
        scrollView = redeemPanel.transform.Find("ItemBox/Scroll View").GetComponent<UIScrollView>();
        grid = redeemPanel.transform.Find("ItemBox/Scroll View/Grid").GetComponent<UIGrid>();
        ruleBox = redeemPanel.transform.Find("RuleBox").gameObject;

        // Redeem is the default tab, so its label starts as the highlighted one.
        lastButton = redeemButton;

        redeemItemPrafab = redeemPanel.transform.Find("RedeemItem").gameObject;

        historyItemPrafab = redeemPanel.transform.Find("HistoryItem").gameObject;

        NoItemTips = itemBox.transform.Find("NoItemLabel").gameObject;
	}

    public void OpenRedeemPanel()
    {
        redeemPanel.SetActive(true);

        // Passes the redeem label as the clicked object, so opening always lands on the redeem tab
        // and rebuilds its items.
        RedeemButtonOnClick(redeemButton);

        UpdateChipsNum();
    }
    private void CloseRedeemPanel()
    {
        redeemPanel.SetActive(false);

        HallPanel_NewPanelManager.Instance.OpenHallPanel();
    }

    /// <summary>
    /// Skips SetActive when the tip already has the requested state.
    /// </summary>
    public void UpdateNoItemTips(bool istrue)
    {
        if(NoItemTips.activeSelf == istrue)
        {
            return;
        }
        NoItemTips.SetActive(istrue);
    }

    private void ChangeLabelColor(GameObject go)
    {
        // Both branches paint the clicked label yellow and remember it; the first also resets the
        // previous label to white. Clicking the selected tab sets it white, then yellow again.
        if(lastButton != null)
        {
            // Color takes 0..1 components: white, and (255, 227, 0) / 255 as yellow.
            lastButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
            go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);

            lastButton = go;
        }else
       {
            go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);
            lastButton = go;
       }

        // Slides the highlight marker to the clicked label's local position over 0.06 seconds.
        TweenPosition.Begin(buttonShow.gameObject, 0.06f, go.transform.localPosition);
    }

    private void RedeemButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        ChangeLabelColor(go);

        UpdateRuleBox(false);

        UpdatScrollItem(1);
    }
    private void HistoryButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Reset before UpdatScrollItem, which sends HistoryPageNum in its request.
        HistoryPageNum = 1;

        ChangeLabelColor(go);

        UpdateRuleBox(false);

        UpdatScrollItem(2);
    }
    private void RulesButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        ChangeLabelColor(go);

        UpdateRuleBox(true);

        // The rules tab hides the grid; the other two tabs show it again at the end of
        // UpdatScrollItem.
        itemBox.SetActive(false);
    }

    private void UpdateRuleBox(bool istrue)
    {
        if(ruleBox.activeSelf == istrue)
        {
            return;
        }

        ruleBox.SetActive(istrue);
    }

    private void BackButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");

        CloseRedeemPanel();
    }

    private void InitRedeemPanel()
    {
        UpdateChipsNum();
    }

    //更新数目
    public void UpdateChipsNum()
    {
        chipsCountLabel.text = PlayerData.Instance.GoldNum.ToString();

        redeemCountLabel.text = PlayerData.Instance.Coupon.ToString();
    }
    //更新项目
    private void UpdatScrollItem(int type)
    {
        // Unity destroys objects at the end of the frame, so childCount does not shrink during the
        // loop and every old child is reached.
        if(grid.transform.childCount > 0)
        {
            for(int i = 0; i < grid.transform.childCount; i++)
            {
                DestroyObject(grid.transform.GetChild(i).gameObject);
            }
        }
        if(type == 1)
        {
            UpdateNoItemTips(false);

            // Builds two redeem entries, redeemItem_0 and redeemItem_1, each filled by its index.
            for (int i = 0; i < 2; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, redeemItemPrafab);

                go.name = "redeemItem_" + i;

                go.GetComponent<RedeemItem>().UpdateItemContent(i);

                go.transform.localScale = Vector3.one;
            }
            // The grid lays out on its next update, and ResetPosition scrolls the view back to its
            // start.
            grid.repositionNow = true;

            scrollView.ResetPosition();
        }else if(type == 2)
        {
            // Shows the no-item tip and empties the history list before requesting page
            // HistoryPageNum; no history rows are created here.
            UpdateNoItemTips(true);
            RedeemHistoryScrollView.Instance.ClearItemList(historyItemPrafab);

            NetClient.Instance.SendC2SGetExchangeList(HistoryPageNum);
        }

        itemBox.SetActive(true);
    }

	void Start () 
    {
        
	}

    void Update()
    {
       
    }
}
