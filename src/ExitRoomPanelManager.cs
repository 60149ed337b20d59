/*
 * Shows and hides the exit-room dialog under UI Root and handles its exit, change and close
 * buttons. Awake finds each object by path and hooks up the click handlers, so it must run before
 * OpenExitRoomPanel or ClaseExitRoomPanel is called. The exit button asks NetClient to leave the
 * room at the current Common.gameLevel.
 */
using UnityEngine;

public class ExitRoomPanelManager : MonoBehaviour {
    public static ExitRoomPanelManager Instance;

    GameObject exitRoomPanel;
    GameObject exitButton;
    GameObject changeButton;
    GameObject closeButton;

    void Awake()
    {
        Instance = this;

        exitRoomPanel = GameObject.Find("UI Root").transform.FindChild("ExitRoomPanel").gameObject;
        exitButton = exitRoomPanel.transform.FindChild("ExitBox/ExitButton").gameObject;
        UIEventListener.Get(exitButton).onClick += ExitButtonOnClick;

        changeButton = exitRoomPanel.transform.FindChild("ExitBox/ChangeButton").gameObject;
        UIEventListener.Get(changeButton).onClick += ChangeButtonOnClick;

        closeButton = exitRoomPanel.transform.FindChild("ExitBox/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
    }

	public void OpenExitRoomPanel()
    {
        exitRoomPanel.SetActive(true);
    }

    public void ClaseExitRoomPanel()
    {
        exitRoomPanel.SetActive(false);
    }

    private void ExitButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Sending the exit request does not hide the panel. In this class the panel is hidden only
        // by ClaseExitRoomPanel, which the close button calls.
        NetClient.Instance.SendEixtRoomMsg(Common.gameLevel);
    }

    private void ChangeButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }

    private void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        ClaseExitRoomPanel();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
