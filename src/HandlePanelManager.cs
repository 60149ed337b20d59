/*
 * Drives the in-room menu, a box of buttons that slides out over a clickable background. Awake
 * looks up the panel under "UI Root", wires each button and hides the background. OpenHandlePanel
 * aims the box tween at the Point marker and plays it, and every closing path goes through
 * CloseHandlePanel. Exit and switch act only when MyNetWork.roomState is not Wait; otherwise they
 * show a localized tip. Switch also sets Common.isChangeRoom before it asks the server to change
 * seats.
 */
using UnityEngine;


public class HandlePanelManager : MonoBehaviour {
    public static HandlePanelManager Instance;
    private GameObject handlePanel;
    private GameObject backGroundPanel;
	private TweenPosition handleBoxTween;
    private GameObject exitButton;
    private GameObject switchButton;
    private GameObject settingButton;
    private GameObject how2PlayButton;
    private GameObject pointPosition;
    private Vector3 newPosition;
	void Awake(){
        Instance = this;
        // Each path is relative to HandlePanel, so a renamed child makes its lookup fail here in
        // Awake.
        handlePanel = GameObject.Find("UI Root").transform.FindChild("HandlePanel").gameObject;
        backGroundPanel = handlePanel.transform.FindChild("Background").gameObject;
        UIEventListener.Get(backGroundPanel).onClick += ClickBackGround;
        // The background stays hidden until the panel opens, so clicks on it can close the menu
        // only while the menu is shown.
        backGroundPanel.SetActive(false);
		handleBoxTween = handlePanel.transform.FindChild("HandleBox").GetComponent<TweenPosition>();
        exitButton = handlePanel.transform.FindChild("HandleBox/HandleBg/Grid/ExitButton").gameObject;
        UIEventListener.Get(exitButton).onClick += ExitButtonOnClick;
        switchButton = handlePanel.transform.FindChild("HandleBox/HandleBg/Grid/SwitchButton").gameObject;
        UIEventListener.Get(switchButton).onClick += SwitchButtonOnClick;
        settingButton = handlePanel.transform.FindChild("HandleBox/HandleBg/Grid/SettingButton").gameObject;
        UIEventListener.Get(settingButton).onClick += SettingButtonOnClick;
        how2PlayButton = handlePanel.transform.FindChild("HandleBox/HandleBg/Grid/How2PButton").gameObject;
        UIEventListener.Get(how2PlayButton).onClick += How2PlayButtonOnClick;
        pointPosition = handlePanel.transform.FindChild("Point").gameObject;
	}
	// Use this for initialization
	void Start () {
	
	}
    public void OpenHandlePanel()
    {
        backGroundPanel.SetActive(true);
        // The box slides to wherever the Point child sits, so moving that child in the scene moves
        // the open position.
        newPosition = pointPosition.transform.localPosition;
        handleBoxTween.to = newPosition;
		handleBoxTween.PlayForward();
        handlePanel.SetActive(true);
        // The switch button is hidden only while Common.isChangeRoom equals 4, and it is shown for
        // any other value.
        if (Common.isChangeRoom == 4)
        {
            switchButton.SetActive(false);
        }else{
            switchButton.SetActive(true);
        }
    }

	void startAnimation()
	{
        handleBoxTween.PlayForward();
	}

    /// <summary>
    /// The tween is reversed and the panel deactivated in the same call, so the reverse animation
    /// is not seen; the box is put back at its start so the next opening slides in again.
    /// </summary>
    void CloseHandlePanel()
    {
        backGroundPanel.SetActive(false);
        handleBoxTween.ResetToBeginning();
        handleBoxTween.PlayReverse();
        handlePanel.SetActive(false);
    }

    void ExitButtonOnClick(GameObject go)
    {
        // Leaving is requested from the server only when the room state is not Wait. In Wait the
        // player gets the exit tip and the panel stays open.
        if (MyNetWork.roomState != (int)TConst.RoomState.Wait)
        {
            NetClient.Instance.SendEixtRoomMsg(Common.gameLevel);
        }else{
            GameTipsPanelManager.Instance.OpenGameTipsPanel(LanguageData.LanguageWorked["GameTips_exit_N"], "Tips");
        }
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
    }
    void SwitchButtonOnClick(GameObject go)
    {
        
        if (MyNetWork.roomState != (int)TConst.RoomState.Wait)
        {
            // The flag is set before the seat-change request is sent, so it is already in place by
            // the time that request is handled.
            Common.isChangeRoom = TConst.ChangeRoomState.Change1;
            NetClient.Instance.SendC2SChangeSeats(PlayerData.Instance.GameID);
        }else{
            GameTipsPanelManager.Instance.OpenGameTipsPanel(LanguageData.LanguageWorked["GameTips_change_N"], "Tips");
        }
        // The panel closes whether or not the request was sent.
        CloseHandlePanel();
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }
    void SettingButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The settings panel opens on top, and the handle panel itself stays open.
        SettingPanelManager.Instance.OpenSettingPanel();
    }
    void How2PlayButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Unlike the settings button, this one closes the handle panel after showing the role
        // image.
        ZhaJinHuaPanelManager.Instance.ShowRoleImage();
        CloseHandlePanel();
    }
    void ClickBackGround(GameObject go)
    {
        CloseHandlePanel();
    }

	void Update () {
	
	}
}
