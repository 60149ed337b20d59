/*
 * Runs the store panel. Awake finds its children under the UI root and wires the tab labels, the
 * back button and eight buy buttons. A tab click highlights its label, slides an indicator to it
 * and shows one of three boxes. A buy click turns its button index into a numeric product id and
 * asks NetClient for an order. OpenStorePanel records where the player came from, refreshes the
 * chip and coupon counts and picks the first tab; the back button hides the panel and reopens the
 * panel matching that entry path.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StorePanelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to whichever instance woke last.
    /// </summary>
    public static StorePanelManager Instance;
    private GameObject storePanel;
    private UILabel chipsCountText;
    private UILabel redeemCountText;
    private GameObject backButton;

    UIScrollView scrollView;
    UIGrid grid;

    GameObject chipsButton;
    GameObject toolsButton;
    GameObject vipButton;
    /// <summary>
    /// Indicator under the tab labels; each tab tweens its GameObject to that tab label's
    /// localPosition.
    /// </summary>
    TweenPosition tween;
    /// <summary>
    /// The label that is highlighted now; Awake starts it as the chips tab, so the first tab change
    /// turns that label white.
    /// </summary>
    GameObject lastButton;
    /// <summary>
    /// Awake hooks indices 0–7, so this array needs at least eight entries before Awake runs.
    /// </summary>
    public GameObject[] buyButtons;

    GameObject chipsBox;
    GameObject toolBox;
    GameObject vipBox;
    int buttonType = 0;//1：筹码；2：道具；3：VIP

    /// <summary>
    /// vip等级slider
    /// </summary>
    UISprite vipSprite;
    /// <summary>
    /// vip信息
    /// </summary>
    UILabel vipLabel;
    UILabel currentVipLvLabel;
    UILabel nextVipLvLabel;
    UILabel vipTipsLabel;

    /// <summary>
    /// 进入商店的路径 1.大厅进入，2.个人中心，3.玩家中心vip按钮
    /// </summary>
    int enterStorePath = 1;

    /// <summary>
    /// Read-only access to the panel GameObject found in Awake.
    /// </summary>
    public GameObject StorePanel
    {
        get { return storePanel; }
    }

    void Awake()
    {
        Instance = this;
        storePanel = GameObject.Find("UI Root").transform.FindChild("StorePanel").gameObject;
        chipsBox = storePanel.transform.FindChild("ItemBox").gameObject;
        toolBox = storePanel.transform.FindChild("ToolBox").gameObject;

        vipBox = storePanel.transform.FindChild("VIPBox").gameObject;

        chipsCountText = storePanel.transform.FindChild("ChipsCount").GetComponent<UILabel>();
        redeemCountText = storePanel.transform.FindChild("RedeemCount").GetComponent<UILabel>();
        backButton = storePanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += BackButtonClick;

        scrollView = storePanel.transform.FindChild("ItemBox/Scroll View").GetComponent<UIScrollView>();
        grid = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();

        chipsButton = storePanel.transform.FindChild("Titlebg/Scroll View/ChipsButtonText").gameObject;
        UIEventListener.Get(chipsButton).onClick += ChipsButtonClick;

        toolsButton = storePanel.transform.FindChild("Titlebg/Scroll View/ToolsButtonText").gameObject;
        UIEventListener.Get(toolsButton).onClick += ToolsButtonClick;

        vipButton = storePanel.transform.FindChild("Titlebg/Scroll View/VIPButtonText").gameObject;
        UIEventListener.Get(vipButton).onClick += VIPButtonClick;

        tween = storePanel.transform.FindChild("Titlebg/Scroll View/ButtonShow").GetComponent<TweenPosition>();

        lastButton = chipsButton;

        // Each lambda captures a constant index, so the clicked GameObject passed in is ignored.
        UIEventListener.Get(buyButtons[0]).onClick += (a) => { BuyButtonClick(0); };
        UIEventListener.Get(buyButtons[1]).onClick += (a) => { BuyButtonClick(1); };
        UIEventListener.Get(buyButtons[2]).onClick += (a) => { BuyButtonClick(2); };
        UIEventListener.Get(buyButtons[3]).onClick += (a) => { BuyButtonClick(3); };
        UIEventListener.Get(buyButtons[4]).onClick += (a) => { BuyButtonClick(4); };
        UIEventListener.Get(buyButtons[5]).onClick += (a) => { BuyButtonClick(5); };
        UIEventListener.Get(buyButtons[6]).onClick += (a) => { BuyButtonClick(6); };
        UIEventListener.Get(buyButtons[7]).onClick += (a) => { BuyButtonClick(7); };
        
        vipSprite = storePanel.transform.FindChild("vip/progressSlider").GetComponent<UISprite>();
        vipLabel = storePanel.transform.FindChild("vip/ProgressLabel").GetComponent<UILabel>();
        currentVipLvLabel = storePanel.transform.FindChild("vip/currentVipLv").GetComponent<UILabel>();
        nextVipLvLabel = storePanel.transform.FindChild("vip/nextVipLv").GetComponent<UILabel>();
        vipTipsLabel = storePanel.transform.FindChild("vip/TipsLabel").GetComponent<UILabel>();
    }

    void SetVipInfo()
    {
    }

    /// <summary>
    /// Shows only the VIP box. The chips and tools handlers follow the same steps with their own
    /// box and buttonType.
    /// </summary>
    void VIPButtonClick(GameObject go)
    {
        buttonType = 3;
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ChangeLabelColor(go);
        TweenPosition.Begin(tween.gameObject, 0.06f, vipButton.transform.localPosition);
        chipsBox.SetActive(false);
        toolBox.SetActive(false);
        vipBox.SetActive(true);
    }

    /// <summary>
    /// Indices 0–6 map to ids 10001–10007 and index 7 maps to 20001. An index outside 0–7 leaves id
    /// empty, so the check below sends nothing. E.g. index 2 sends 10003. The id is held as a
    /// string and parsed to int just before sending.
    /// </summary>
    void BuyButtonClick(int index)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        Debug.Log("点击购买按钮索引  +" + index);
        string id = string.Empty;
        switch (index)
        {
            case 0:
                id = "10001";
                break;
            case 1:
                id = "10002";
                break;
            case 2:
                id = "10003";
                break;
            case 3:
                id = "10004";
                break;
            case 4:
                id = "10005";
                break;
            case 5:
                id = "10006";
                break;
            case 6:
                id = "10007";
                break;
            case 7:
                id = "20001";
                break;
        }
        //获取订单
        if (id.Trim() != string.Empty )
        {
            NetClient.Instance.SendC2SGetOrder(int.Parse(id));
        }
    }

    /// <summary>
    /// Turns the previous label white and the clicked one yellow. Clicking the tab that is already
    /// highlighted turns it white then yellow, so it stays highlighted.
    /// </summary>
    void ChangeLabelColor(GameObject go)
    {
        if (lastButton != null)
        {
            // UnityEngine.Color uses 0 to 1 channels, so the byte values are given over 255.
            lastButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
            go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);
            lastButton = go;
        }
        else
        {
            go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);
            lastButton = go;
        }
    }

    void ToolsButtonClick(GameObject go)
    {
        buttonType = 2;
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ChangeLabelColor(go);
        TweenPosition.Begin(tween.gameObject, 0.06f, toolsButton.transform.localPosition);
        chipsBox.SetActive(false);
        toolBox.SetActive(true);
        vipBox.SetActive(false);
    }

    void ChipsButtonClick(GameObject go)
    {
        buttonType = 1;
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ChangeLabelColor(go);
        TweenPosition.Begin(tween.gameObject, 0.06f, chipsButton.transform.localPosition);
        toolBox.SetActive(false);
        chipsBox.SetActive(true);
        vipBox.SetActive(false);
        // Runs after the chips box is active, returning its scroll list to the start each time
        // this tab opens.
        scrollView.ResetPosition();
    }

    void BackButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        CloseStorePanel();
        // Returns to the panel the store was opened from: path 1 opens the hall, path 2 the person
        // panel. Path 3 or any other value only closes the store.
        if (enterStorePath == 1)
        {
            HallPanel_NewPanelManager.Instance.OpenHallPanel();
        }
        else if (enterStorePath == 2)
        {
            PersonPanelManager.instance.OpenPersonPanel();
        }
        else if (enterStorePath == 3)
        {
        }
    }

    void InitStorePanel()
    {
        UpdateChipsNum();
    }

    /// <summary>
    /// Copies GoldNum and Coupon from PlayerData into the two count labels; InitStorePanel calls it
    /// on every open.
    /// </summary>
    public void UpdateChipsNum()
    {
        chipsCountText.text = PlayerData.Instance.GoldNum.ToString();
        redeemCountText.text = PlayerData.Instance.Coupon.ToString();
    }

    void CloseStorePanel()
    {
        storePanel.SetActive(false);
    }

    /// <summary>
    /// Counts refresh before the panel activates. Only path 2 lands on the VIP tab; every other
    /// path, 3 included, lands on the chips tab, whose handler also resets the list scroll.
    /// </summary>
    public void OpenStorePanel(int path)
    {
        enterStorePath = path;
        InitStorePanel();
        storePanel.SetActive(true);
        if (enterStorePath == 2)//由个人中心进入，显示vip按钮
        {
            VIPButtonClick(vipButton);
        }
        else
        {
            ChipsButtonClick(chipsButton);
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
