/*
 * Shows a prompt, used from inside a room, that asks the player to log in with Facebook. Its login
 * button asks the server to leave the room and sets Common.isCloseClientInRoom. In the Wait room
 * state it shows a tip and closes the prompt instead.
 */
using UnityEngine;

public class LoginFBTipsPanelManager : MonoBehaviour {
    public static LoginFBTipsPanelManager Instance;
    private GameObject loginFBTipsPanel;
    private GameObject closeButton;
    private GameObject loginFBButton;

    void Awake()
    {
        Instance = this;
        loginFBTipsPanel = GameObject.Find("UI Root").transform.FindChild("LoginFBTipsPanel").gameObject;
        closeButton = loginFBTipsPanel.transform.Find("LoginBox/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        loginFBButton = loginFBTipsPanel.transform.Find("LoginBox/LoginButton").gameObject;
        UIEventListener.Get(loginFBButton).onClick += LoginFBButtonOnClick;
    }

    public void OpenFBTipsPanle()
    {
        loginFBTipsPanel.SetActive(true);
    }

    void CloseFBTipsPanle()
    {
        loginFBTipsPanel.SetActive(false);
    }

    void CloseButtonOnClick(GameObject go)
    {
        CloseFBTipsPanle();
    }

    void LoginFBButtonOnClick(GameObject go)
    {
        if (MyNetWork.roomState != (int)TConst.RoomState.Wait)
        {
            // The flag is set before the exit message is sent, so it is already in place when the
            // exit is handled.
            Common.isCloseClientInRoom = true;
            NetClient.Instance.SendEixtRoomMsg(Common.gameLevel);
        }else{
            GameTipsPanelManager.Instance.OpenGameTipsPanel(LanguageData.LanguageWorked["GameTips_exit_N"], "Tips");
            // Only this branch closes the prompt; after an exit request is sent, the prompt stays
            // open.
            loginFBTipsPanel.SetActive(false);
        }

        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
