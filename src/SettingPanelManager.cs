/*
 * Drives the settings panel: sound, music and vibration toggles, language choice, logout, store
 * rating, and two sub-boxes for support messages and policy text. Awake finds every widget under
 * "UI Root"/SettingPanel and wires the clicks. Opening a sub-box plays the main box tween in
 * reverse and the sub-box tween forward; closing it does the opposite. Toggle states are
 * PlayerPrefs floats where 1 means off and any other value means on. ShowSettingPanel reads them
 * back into the button sprites on every opening.
 */
using UnityEngine;
using System;

public class SettingPanelManager : MonoBehaviour {
    public static SettingPanelManager Instance;
    private GameObject settingPanel;
    private GameObject backGround;
    private GameObject settingBox;
    private GameObject closeButton;
    private GameObject musicButton;
    private GameObject soundEffectButton;
    private GameObject vibrateButton;
    private GameObject supportButton;
    private GameObject policyButton;
    private GameObject logoutButton;
    private GameObject rateUsButton;
    private GameObject englishButton;
    private GameObject indianButton;

    private GameObject pointPosition;
    private Vector3 newPosition;
    private TweenPosition tween;

    private GameObject supprotBox;
    private GameObject policyBox;
    private TweenPosition polocyTweenPosition;
    private GameObject closePolicyButton;
    private UIInput inputLabel;
    private GameObject sendSupportButton;
    private TweenPosition supportTween;
    private GameObject cancelSupportButton;

    private UILabel settingTitle;
    private UILabel selectLabel;
    private UILabel optionLabel;
    private UILabel musicLabel;
    private UILabel soundLabel;
    private UILabel vibrateLabel;
    private UILabel logoutLabel;
    private UILabel supportLabel;
    private UILabel rateLabel;
    private UILabel polocyLabel;

    void Awake()
    {
        Instance = this;
        settingPanel = GameObject.Find("UI Root").transform.FindChild("SettingPanel").gameObject;
        backGround = settingPanel.transform.FindChild("BackGround").gameObject;

        UIEventListener.Get(backGround).onClick += BackGroundClick;
        // The background layer starts hidden; ShowSettingPanel turns it on, and clicking it closes
        // the panel.
        backGround.SetActive(false);
        settingBox = settingPanel.transform.FindChild("SettingBox").gameObject;
        tween = settingBox.GetComponent<TweenPosition>();
        closeButton = settingBox.transform.FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonClick;
        musicButton = settingBox.transform.FindChild("MusicSwitch").gameObject;
        UIEventListener.Get(musicButton).onClick += MusicButtonClick;
        supportButton = settingBox.transform.FindChild("SupportButton").gameObject;
        UIEventListener.Get(supportButton).onClick += SupportButtonClick;
        policyButton = settingBox.transform.FindChild("PolicyButton").gameObject;
        UIEventListener.Get(policyButton).onClick += PolicyButtonClick;
        soundEffectButton = settingBox.transform.FindChild("SoundEffectSwitch").gameObject;
        UIEventListener.Get(soundEffectButton).onClick += SoundEffectButtonClick;
        vibrateButton = settingBox.transform.FindChild("VibrateSwitch").gameObject;
        UIEventListener.Get(vibrateButton).onClick += VibrateButtonClick;
        englishButton = settingBox.transform.FindChild("EnglishButton").gameObject;
        UIEventListener.Get(englishButton).onClick += EnglishButtonClick;
        indianButton = settingBox.transform.FindChild("IndianButton").gameObject;
        UIEventListener.Get(indianButton).onClick += IndianButtonClick;
        logoutButton = settingBox.transform.FindChild("LogoutButton").gameObject;
        UIEventListener.Get(logoutButton).onClick += LogoutButtonClick;
        rateUsButton = settingBox.transform.FindChild("RateUsButton").gameObject;
        UIEventListener.Get(rateUsButton).onClick += RateUsButtonClick;

        // Marker object whose local position becomes the slide-in target of the settings box
        // tween.
        pointPosition = settingPanel.transform.FindChild("Point").gameObject;

        //支持panel
        supprotBox = settingPanel.transform.FindChild("SupportBox").gameObject;
        inputLabel = supprotBox.transform.FindChild("InputLabel").GetComponent<UIInput>();
        sendSupportButton = supprotBox.transform.FindChild("SendButton").gameObject;
        UIEventListener.Get(sendSupportButton).onClick += SendSupportButtonOnClick;
        cancelSupportButton = supprotBox.transform.FindChild("CancelButton").gameObject;
        UIEventListener.Get(cancelSupportButton).onClick += CancelSupportButtonOnClick;
        supportTween = supprotBox.GetComponent<TweenPosition>();

        //条例TM panel
        policyBox = settingPanel.transform.FindChild("PolicyBox").gameObject;
        polocyTweenPosition = policyBox.GetComponent<TweenPosition>();
        closePolicyButton = policyBox.transform.FindChild("CloseButton").gameObject;
        UIEventListener.Get(closePolicyButton).onClick += ClosePolicyButtonOnClick;

        // Only the logout label keeps a reference; SetSettingLabel swaps its text by login type.
        logoutLabel = settingBox.transform.FindChild("LogoutButton/Label").GetComponent<UILabel>();
    }

    private void BackGroundClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        CloseSettingPanel();
    }
    private void RateUsButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cardgame");
    }
    private void LogoutButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Facebook users are signed out of Facebook before the client leaves.
        if (Common.logintype == Common.LoginType.FaceBook)
        {
            FaceBookData.Instance.LoginOut();
        }

        // Inside a game room, the client flags Common.isCloseClientInRoom and sends an exit-room
        // message for the current level. Elsewhere it loads LoadingScene with LoginScene as the
        // next scene.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene")
        {
            Common.isCloseClientInRoom = true;
            NetClient.Instance.SendEixtRoomMsg(Common.gameLevel);
        }
        else
        {
            Common.nextSceneName = "LoginScene";
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
        }
    }
    private void IndianButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        //更换语言

        englishButton.GetComponent<UIButton>().normalSprite = "btn_language_nor";
        // Sprite "pre" marks the selected language and "nor" the other one.
        indianButton.GetComponent<UIButton>().normalSprite = "btn_language_pre";
        // Changes the language, then refreshes this panel's labels and the hall's labels so both
        // show the new text.
        LanguageData.Instance.ChangeLanguage(LanguageType.Indian);
        SetSettingLabel();
        HallPanel_NewPanelManager.Instance.SetHallLabel();
    }
    private void EnglishButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        //更换语言

        englishButton.GetComponent<UIButton>().normalSprite = "btn_language_pre";
        indianButton.GetComponent<UIButton>().normalSprite = "btn_language_nor";
        LanguageData.Instance.ChangeLanguage(LanguageType.English);
        SetSettingLabel();
        HallPanel_NewPanelManager.Instance.SetHallLabel();
    }
    private void VibrateButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // The sprite name holds the toggle state. With "off" showing, a click turns vibration on
        // and stores 0; otherwise it turns it off and stores 1.
        if (vibrateButton.GetComponent<UIButton>().normalSprite == "off")
        {
            vibrateButton.GetComponent<UIButton>().normalSprite = "on";
            PlayerPrefs.SetFloat("Vibrate", 0);
            AudioSourceManager.Instance.IsVibrate = true;
        }
        else
        {
            vibrateButton.GetComponent<UIButton>().normalSprite = "off";
            PlayerPrefs.SetFloat("Vibrate", 1);
            AudioSourceManager.Instance.IsVibrate = false;
        }
    }
    private void SoundEffectButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Same scheme as vibration; muting the AudioSource on the object named AudioSourceManager
        // silences effects. The confirm sound above plays before the mute state changes.
        if (soundEffectButton.GetComponent<UIButton>().normalSprite == "off")
        {
            soundEffectButton.GetComponent<UIButton>().normalSprite = "on";
            PlayerPrefs.SetFloat("SoundEffectVolume", 0);

            GameObject.Find("AudioSourceManager").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            soundEffectButton.GetComponent<UIButton>().normalSprite = "off";
            PlayerPrefs.SetFloat("SoundEffectVolume", 1);

            GameObject.Find("AudioSourceManager").GetComponent<AudioSource>().mute = true;
        }
    }
    private void PolicyButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Scrolls the policy text to the top before the box slides in.
        policyBox.transform.FindChild("Scroll View").GetComponent<UIScrollView>().ResetPosition();
        // The main box slides out while the policy box slides in.
        tween.PlayReverse();
        polocyTweenPosition.PlayForward();
    }
    private void SupportButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        tween.PlayReverse();
        supportTween.PlayForward();
    }
    private void MusicButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");

        // Same scheme as the other toggles; mutes the AudioSource on BackGroundMusicManager.
        if (musicButton.GetComponent<UIButton>().normalSprite == "off")
        {
            musicButton.GetComponent<UIButton>().normalSprite = "on";
            PlayerPrefs.SetFloat("MusicVolume", 0);

            GameObject.Find("BackGroundMusicManager").GetComponent<AudioSource>().mute = false;
        }
        else
        {
            musicButton.GetComponent<UIButton>().normalSprite = "off";
            PlayerPrefs.SetFloat("MusicVolume", 1);

            GameObject.Find("BackGroundMusicManager").GetComponent<AudioSource>().mute = true;
        }
    }
    private void CloseButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        CloseSettingPanel();
    }
    private void ShowSettingPanel()
    {
        // A missing PlayerPrefs key reads as 0, so on a fresh install all three toggles show as
        // on.
        backGround.SetActive(true);

        //音乐
        musicButton.GetComponent<UIButton>().normalSprite = PlayerPrefs.GetFloat("MusicVolume") != 1 ? "on" : "off";

        //声效
        soundEffectButton.GetComponent<UIButton>().normalSprite = PlayerPrefs.GetFloat("SoundEffectVolume") != 1 ? "on" : "off";

        //震动
        vibrateButton.GetComponent<UIButton>().normalSprite = PlayerPrefs.GetFloat("Vibrate") != 1 ? "on" : "off";
    }

    public void OpenSettingPanel()
    {
        ShowSettingPanel();

        // The target comes from the Point marker on every opening, so moving that marker in the
        // scene changes where the box stops.
        newPosition = pointPosition.transform.localPosition;
        Debug.Log("newPosition" + newPosition);
        tween.to = newPosition;

        tween.PlayForward();

        // The label is set on each opening because the login type can change between openings.
        SetSettingLabel();

        settingPanel.SetActive(true);
    }
    private void startAnimation()
    {
        Debug.Log("tween.to" + tween.to);
        tween.PlayForward();
    }
    private void CloseSettingPanel()
    {
        backGround.SetActive(false);
        tween.PlayReverse();
        settingPanel.SetActive(false);
    }

    //更换语言
    private void SetSettingLabel()
    {
        // Facebook users see the logout text and guests see the login text, both taken from the
        // current language table. Any other login type leaves the label unchanged.
        if (Common.logintype == Common.LoginType.FaceBook)
        {
            logoutLabel.text = LanguageData.LanguageWorked["SETTING_logout"];
        }
        else if (Common.logintype == Common.LoginType.Guest)
        {
            logoutLabel.text = LanguageData.LanguageWorked["SETTING_login"];
        }
    }
    //提交支持
    private void SendSupportButtonOnClick(GameObject go)
    {
        // Blank or whitespace-only input, or input still equal to the placeholder text, shows a
        // warning and sends nothing.
        if (inputLabel.value.Trim() == string.Empty || inputLabel.value == "Please write your Suggestions here")
        {
            TipsPanelManager.Instance.OpenTipsPanel("WARNING", "Content cannot be empty", true);
        }
        else
        {
            // Sends the untrimmed text tagged "support", then slides back to the main box.
            NetClient.Instance.SendC2GSendSupport(inputLabel.value, "support");

            tween.PlayForward();
            supportTween.PlayReverse();
            // Clears the input and restores the placeholder in its label.
            inputLabel.value = string.Empty;
            inputLabel.GetComponentInChildren<UILabel>().text = "Please write your Suggestions here";
        }
    }

    private void CancelSupportButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");

        // Performs the same swap back and input reset as a send, without contacting the server.
        tween.PlayForward();
        supportTween.PlayReverse();
        inputLabel.value = string.Empty;
        inputLabel.GetComponentInChildren<UILabel>().text = "Please write your Suggestions here";
    }
    //关闭协议panel
    private void ClosePolicyButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");

        // Brings the main box back and slides the policy box away.
        tween.PlayForward();
        polocyTweenPosition.PlayReverse();

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
