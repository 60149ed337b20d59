/*
 * Shows the relief fund panel used inside a game, with fixed rule text, and sends the claim
 * request when the receive button is clicked. Awake finds the labels and buttons by path under UI
 * Root, so it must run before OpenFundPanel. OpenFundPanel shows the panel only while
 * PlayerData.Instance.Alms is below 3.
 */
using UnityEngine;

public class FundInGamePanelManager : MonoBehaviour {
    public static FundInGamePanelManager Instance;

    private GameObject fundPanel;

    private UILabel requestLabel;
    private UILabel claimLabel;
    private UILabel amountLabel;

    GameObject receiveButton;
    GameObject backGround;

    void Awake()
    {
        Instance = this;

        fundPanel = GameObject.Find("UI Root").transform.FindChild("FundInGamePanel").gameObject;

        requestLabel = fundPanel.transform.FindChild("Fund/RequsetIcon/Label").GetComponent<UILabel>();
        claimLabel = fundPanel.transform.FindChild("Fund/ClaimIcon/Label").GetComponent<UILabel>();
        amountLabel = fundPanel.transform.FindChild("Fund/AmountIcon/Label").GetComponent<UILabel>();

        receiveButton = fundPanel.transform.FindChild("Fund/ReceiveButton").gameObject;
        UIEventListener.Get(receiveButton).onClick += RecevieButtonOnClick;
        backGround = fundPanel.transform.FindChild("BackGround").gameObject;
        UIEventListener.Get(backGround).onClick += BackGroundClick;
    }
    /// <summary>
    /// The background handler does nothing, so a click outside the fund box leaves the panel open.
    /// In this class only CloseFundPanel hides it.
    /// </summary>
    private void BackGroundClick(GameObject go)
    {

    }

    public void OpenFundPanel()
    {
        Debug.Log("PlayerData.Instance.Alms =  " + PlayerData.Instance.Alms);
        // Example: with Alms 2, the panel opens with "Claim limit: 2/3 times/day". With Alms 3,
        // the method returns and the panel stays in its current state.
        if (PlayerData.Instance.Alms < 3)
        {
            UpdateRulesText("1000", PlayerData.Instance.Alms + "/3", "2000");
            fundPanel.SetActive(true);
        }
        else
        {
            return;
        }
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
