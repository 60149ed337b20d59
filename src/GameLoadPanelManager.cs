/*
 * Shows the loading panel for a fixed 1.5 seconds. Update then hides it and clears
 * ZhaJinHuaPanelManager.isSwitch.
 */
using UnityEngine;

public class GameLoadPanelManager : MonoBehaviour {
    public static GameLoadPanelManager Instance;

    private GameObject panel;
    private UISprite progressSprite;

    private float timeLeft;
    private float time = 1.5f;
    void Awake()
    {
        Instance = this;

        panel = GameObject.Find("UI Root").transform.FindChild("GameLoadPanel").gameObject;
        progressSprite = panel.transform.FindChild("Sprite").GetComponent<UISprite>();
    }

    public void OpenLoading()
    {
        // Calling this again while the panel is open restarts the full countdown.
        timeLeft = time;
        panel.SetActive(true);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The countdown runs only while the panel is active.
        if (!panel.activeSelf)
        {
            return;
        }
        timeLeft -=  Time.deltaTime;
        if (timeLeft <= 0)
        {
            panel.SetActive(false);
            ZhaJinHuaPanelManager.isSwitch = false;
        }
	}
}
