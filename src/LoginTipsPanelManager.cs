/*
 * Shows a prompt whose login button sends the player back to the login screen. The button sets
 * Common.nextSceneName to "LoginScene" and loads "LoadingScene", whose LoadingSceneManager then
 * loads the named scene. The close button only hides the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginTipsPanelManager : MonoBehaviour {
    public static LoginTipsPanelManager Instance;
    private GameObject loginTipsPanel;
    private GameObject loginBox;
    private GameObject loginBoxCloseButton;
    private GameObject loginButton;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
        loginTipsPanel = GameObject.Find("UI Root").transform.Find("LoginTipsPanel").gameObject;
        loginBox = loginTipsPanel.transform.Find("LoginBox").gameObject;
        loginBoxCloseButton = loginBox.transform.Find("CloseButton").gameObject;
        UIEventListener.Get(loginBoxCloseButton).onClick += LoginBoxCloseButtonClick;
        loginButton = loginBox.transform.Find("LoginButton").gameObject;
        UIEventListener.Get(loginButton).onClick += FaceBookLoginClick;
    }

    public void OpenLoginTipsPanel()
    {
        loginTipsPanel.SetActive(true);
    }

    void FaceBookLoginClick(GameObject go)
    {
        // This name is set before the load because the loading scene reads it when it starts.
        Common.nextSceneName = "LoginScene";
        SceneManager.LoadScene("LoadingScene");
    }

    void LoginBoxCloseButtonClick(GameObject go)
    {
        loginTipsPanel.SetActive(false);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
