/*
 * Runs the login screen: Facebook and guest login buttons, a black overlay that blocks the screen
 * while waiting, a forced-update box and a short connection notice. Awake initializes Facebook,
 * finds every part under "UI Root" and hides the overlay and both boxes. It then compares the
 * build's Common.code with ConfigManager.apkvcode and opens the update box when the build is
 * older. Start clears several Common flags and has NetClient create its network connection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Net.NetworkInformation;

public class LoginPanelManager : MonoBehaviour {
    public static LoginPanelManager Instance;
    private GameObject loginPanel;
    private GameObject faceBookButton;
    private GameObject guestButton;
    private GameObject background_black;
    private GameObject loginTipsBox;
    private UILabel titleLabel_tips;
    private UILabel contentLabel_tips;
    private GameObject updateButton_tips;
    private UILabel updateLabel_tips;
    private GameObject connectedTips;
    private UILabel tipsLabel;
	// Use this for initialization
	void Awake () {
        Instance = this;
        FaceBookData.Instance.FaceBookInit();
        loginPanel = GameObject.Find("UI Root").transform.FindChild("LoginPanel").gameObject;
        faceBookButton = loginPanel.transform.FindChild("Login_FaceBook").gameObject;
        UIEventListener.Get(faceBookButton).onClick += FaceBookButtonClick;
        guestButton = loginPanel.transform.FindChild("Login_Guest").gameObject;
        UIEventListener.Get(guestButton).onClick += GuestButtonClick;
        background_black = loginPanel.transform.FindChild("Background_b").gameObject;
        // The overlay starts hidden and is shown only through UpdeatBackGround_Black.
        background_black.SetActive(false);

        loginTipsBox = loginPanel.transform.FindChild("LoginTips").gameObject;
        // The tips box starts hidden, and CompareVersion at the end of Awake reopens it when an
        // update is needed.
        loginTipsBox.SetActive(false);
        titleLabel_tips = loginTipsBox.transform.FindChild("TitleLabel").GetComponent<UILabel>();
        contentLabel_tips = loginTipsBox.transform.FindChild("ContentLabel").GetComponent<UILabel>();
        updateButton_tips = loginTipsBox.transform.FindChild("UpdateButton").gameObject;
        UIEventListener.Get(updateButton_tips).onClick += UpdateButtonOnClick;
        updateLabel_tips = loginTipsBox.transform.FindChild("UpdateLabel").GetComponent<UILabel>();

        connectedTips = loginPanel.transform.FindChild("ConnectedInfo").gameObject;
        connectedTips.SetActive(false);
        tipsLabel = connectedTips.GetComponentInChildren<UILabel>();

        Common.clickFriendType = 1;
        //比较版本
        CompareVersion();
	}

    // Use this for initialization
    void Start()
    {
        // These flags are reset each time this scene's Start runs, so values from an earlier
        // session do not carry over.
        Common.isUpdateHead = false;
        Common.canGetReward = false;
        Common.isCloseClientInRoom = false;
        NetClient.Instance.CreateNetWork();
    }

    public void UpdeatBackGround_Black(bool istrue)
    {
        // Repeated calls with the same state return early; each change replaces the 10-second
        // auto-hide queued before it.
        if (background_black.activeSelf == istrue)
        {
            return;
        }
        background_black.SetActive(istrue);
        // The overlay hides itself 10 seconds after it was last shown even if no reply arrives, so
        // the screen cannot stay blocked.
        CancelInvoke("CloseBackGround_Black");
        Invoke("CloseBackGround_Black", 10);
    }

    void CloseBackGround_Black()
    {
        // This guard makes the timed hide do nothing when the overlay is already off.
        if (background_black.activeSelf == false)
        {
            return;
        }
        background_black.SetActive(false);
    }

    void FaceBookButtonClick(GameObject go)
    {
        Debug.Log("点击FB登录");
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        FaceBookData.Instance.FaceBookLogin();
    }

   

    IEnumerator ShowConnectInfo(string content)
    {
        // A message that arrives while a notice is showing is dropped, not queued. The notice that
        // is shown hides after three seconds.
        if (!connectedTips.activeSelf)
        {
            tipsLabel.text = content;
            connectedTips.SetActive(true);
            yield return new WaitForSeconds(3);
            connectedTips.SetActive(false);
        }
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    /// <param name="go"></param>
    void GuestButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // This fixed ID is used on every platform except Android.
        string m_id = "1d004s4d10b65c40e2d431d20433b3050b";
        if (Application.platform == RuntimePlatform.Android)
        {
            m_id = SystemInfo.deviceUniqueIdentifier;
        }
        // Sends the guest login with the device ID, Common.version and the channel id converted to
        // a string.
        NetClient.Instance.SendLoginMsg_GT(m_id, Common.version, Common.channelid.ToString());
    }

    /// <summary>
    /// 更新游戏按钮
    /// </summary>
    /// <param name="go"></param>
    void UpdateButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Opens the store listing so the player can install the newer build.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame");
    }

    /// <summary>
    /// All three texts are set before the box is shown.
    /// </summary>
    private void OpenTipsBox(string title, string content, string button)
    {
        titleLabel_tips.text = title;
        contentLabel_tips.text = content;
        updateLabel_tips.text = button;
        loginTipsBox.SetActive(true);
    }

    //比较版本，强制更新
    void CompareVersion()
    {
        // A build whose Common.code is lower than ConfigManager.apkvcode gets the update box;
        // equal or higher codes show nothing.
        if (Common.code < ConfigManager.apkvcode)
        {
            OpenTipsBox(LanguageData.LanguageWorked["UpdateTips_title"], LanguageData.LanguageWorked["UpdateTips_content"], LanguageData.LanguageWorked["UpdateTips_button"]);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
