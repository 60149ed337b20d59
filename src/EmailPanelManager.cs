/*
 * Runs the mail panel with two tabs: system (type 1) and personal (type 2). A tab click moves the
 * highlight marker under the tab, resets emailType and pageNum, and recolors the tab labels. It
 * also refreshes EmailScrollViewControl's list, asks the server for mail of that type and shows
 * the wait overlay. Opening refreshes the chip and coupon counts and selects the system tab. The
 * back button hides the panel, reopens the hall panel and rewinds the marker's tween.
 */
using UnityEngine;

public class EmailPanelManager : MonoBehaviour
{
    public static EmailPanelManager Instance;

    [HideInInspector]
    public GameObject emailPanel;
    GameObject backButton;
    UILabel chipsLabel;
    UILabel redeemLabel;
    GameObject systemEmailButton;
    GameObject personalEmailButton;
    GameObject buttonShow;
    UILabel tipsLabel;

    /// <summary>
    /// Both are public. Each tab click sets emailType to 1 or 2 and pageNum back to 1.
    /// </summary>
    public int emailType = 1;
    public int pageNum = 1;
    private GameObject lastButton;

    void Awake()
    {
        Instance = this;
        emailPanel = GameObject.Find("UI Root").transform.FindChild("EmailPanel").gameObject;

        backButton = emailPanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += BackButtonClick;

        chipsLabel = emailPanel.transform.FindChild("ChipsCount").GetComponent<UILabel>();
        redeemLabel = emailPanel.transform.FindChild("RedeemCount").GetComponent<UILabel>();

        systemEmailButton = emailPanel.transform.FindChild("EmailType/Scroll View/SystemEmailButton").gameObject;
        UIEventListener.Get(systemEmailButton).onClick += SystemEmailButtonClick;

        personalEmailButton = emailPanel.transform.FindChild("EmailType/Scroll View/PersonalEmailButton").gameObject;
        UIEventListener.Get(personalEmailButton).onClick += PersonalEmailButtonClick;

        buttonShow = emailPanel.transform.FindChild("EmailType/Scroll View/ButtonShow").gameObject;

        tipsLabel = emailPanel.transform.FindChild("EmailBox/TipsLabel").GetComponent<UILabel>();

        // The system tab starts as the selected one, matching OpenEmailPanel, which clicks that
        // tab on each opening.
        lastButton = systemEmailButton;
    }

    public void TipsLabel(bool open)
    {
        tipsLabel.gameObject.SetActive(open);
    }

    void ChangeLabelColor(GameObject go)
    {
        // Awake sets lastButton, so this branch is the usual one. Either branch leaves go as the
        // yellow, selected label.
        if(lastButton != null)
        {
            // Color takes values from 0 to 1: white, and the selected tab in yellow (255, 227, 0).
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

    void PersonalEmailButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The marker tweens over 0.06 seconds to the tab's local x, with y and z at 0.
        TweenPosition.Begin(buttonShow, 0.06f, new Vector3(personalEmailButton.transform.localPosition.x, 0, 0));
        emailType = 2;
        pageNum = 1;
        ChangeLabelColor(go);
        // The list view is reset and redrawn right away, before the mail request below is sent.
        EmailScrollViewControl.Instance.scrollView.ResetPosition();
        EmailScrollViewControl.Instance.UpdateEmailList();
        // The two arguments carry the same values just stored in pageNum and emailType.
        NetClient.Instance.SendGetMail(1, 2);
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(true);
    }

    void SystemEmailButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        TweenPosition.Begin(buttonShow, 0.06f, new Vector3(systemEmailButton.transform.localPosition.x, 0, 0));
        emailType = 1;
        pageNum = 1;
        ChangeLabelColor(go);
        EmailScrollViewControl.Instance.scrollView.ResetPosition();
        EmailScrollViewControl.Instance.UpdateEmailList();
        NetClient.Instance.SendGetMail(1, 1);
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(true);
    }

    void BackButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        CloseEmailPanel();
        HallPanel_NewPanelManager.Instance.OpenHallPanel();
        // Rewinding the marker's TweenPosition after hiding puts it back at the tween's start.
        buttonShow.GetComponent<TweenPosition>().ResetToBeginning();
    }

    public void OpenEmailPanel()
    {
        UpdateChipsLabel();
        emailPanel.SetActive(true);
        // Passing the system button makes opening act like a click on that tab, with its sound,
        // list reset and mail request.
        SystemEmailButtonClick(systemEmailButton);
    }

    void CloseEmailPanel()
    {
        emailPanel.SetActive(false);
    }

    public void UpdateChipsLabel()
    {
        chipsLabel.text = PlayerData.Instance.GoldNum.ToString();
        // The Coupon count goes in the label found under RedeemCount.
        redeemLabel.text = PlayerData.Instance.Coupon.ToString();
    }

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
