/*
 * Shows the relief fund panel with fixed rule text and sends the claim request from its receive
 * button. Awake finds the objects by path under UI Root and must run before OpenFundPanel. Unlike
 * the in-game version, the panel always opens; only the receive button depends on the player's
 * claims and chips, and clicking the background closes the panel.
 */
using UnityEngine;

public class FundPanelManager : MonoBehaviour {
    public static FundPanelManager Instance;

    private GameObject fundPanel;

    private UILabel requestLabel;
    private UILabel claimLabel;
    private UILabel amountLabel;

    GameObject receiveButton;
    GameObject background;
    void Awake()
    {
        Instance = this;

        fundPanel = GameObject.Find("UI Root").transform.FindChild("FundPanel").gameObject;
        background = fundPanel.transform.FindChild("BackGround").gameObject;
        UIEventListener.Get(background).onClick += BackgroundOnClick;
        requestLabel = fundPanel.transform.FindChild("Fund/RequsetIcon/Label").GetComponent<UILabel>();
        claimLabel = fundPanel.transform.FindChild("Fund/ClaimIcon/Label").GetComponent<UILabel>();
        amountLabel = fundPanel.transform.FindChild("Fund/AmountIcon/Label").GetComponent<UILabel>();

        receiveButton = fundPanel.transform.FindChild("Fund/ReceiveButton").gameObject;
        UIEventListener.Get(receiveButton).onClick += RecevieButtonOnClick;
    }

    public void OpenFundPanel()
    {
        // Both limits are strict. With Alms 1 and GoldNum 500 the button shows. With GoldNum
        // exactly 1000, or Alms 3, it is hidden.
        if (PlayerData.Instance.Alms < 3 && PlayerData.Instance.GoldNum < 1000)
        {
            receiveButton.SetActive(true);
        }
        else
        {
            receiveButton.SetActive(false);
        }
        // The rule text is filled in even when the button is hidden, so the player still sees the
        // limits, such as "3/3", after using them up.
        UpdateRulesText("1000", PlayerData.Instance.Alms + "/3", "2000");
        fundPanel.SetActive(true);
    }

    private void BackgroundOnClick(GameObject go)
    {
        CloseFundPanel();
    }

    public void CloseFundPanel()
    {
        fundPanel.SetActive(false);
    }

    private void UpdateRulesText(string request, string claim, string amount)
    {
        string requestStr = "Request: Own less than " + request + " chips";
        string claimStr = "Claim limit: " + claim + " times/day";
        string amountStr = "Amount: " + amount + " chips";
        requestLabel.text = requestStr;
        claimLabel.text = claimStr;
        amountLabel.text = amountStr;
    }

    private void RecevieButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The request is sent with 0, and the panel stays open afterwards.
        NetClient.Instance.SendGetAlmsReward(0);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
