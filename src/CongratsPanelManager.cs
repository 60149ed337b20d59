/*
 * Shows a message panel with title and content text and hides it when its background is clicked;
 * the title defaults to "CONGRATS" when a caller omits it.
 */
using UnityEngine;

public class CongratsPanelManager : MonoBehaviour {
    public static CongratsPanelManager Instance;

    GameObject congratsPanel;
    GameObject background;

    UILabel contentLabel;
    UILabel titleLabel;

    void Awake()
    {
        Instance = this;
        congratsPanel = GameObject.Find("UI Root").transform.Find("CongratsPanel").gameObject;

        background = congratsPanel.transform.Find("Background").gameObject;
        UIEventListener.Get(background).onClick += BackGroundOnClick;

        contentLabel = congratsPanel.transform.Find("ContentLabel").GetComponent<UILabel>();
        titleLabel = congratsPanel.transform.Find("TitleLabel").GetComponent<UILabel>();
    }

    // Use this for initialization
    void Start () {
	    
	}

    /// <summary>
    /// Both labels are set before the panel is activated, so text from an earlier opening never
    /// shows.
    /// </summary>
    public void OpenCongratsPanel(string content,string title = "CONGRATS")
    {
        contentLabel.text = content;
        titleLabel.text = title;
        congratsPanel.SetActive(true);
    }

    void CloseCongratsPanel()
    {
        congratsPanel.SetActive(false);
    }

    void BackGroundOnClick(GameObject go)
    {
        CloseCongratsPanel();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
