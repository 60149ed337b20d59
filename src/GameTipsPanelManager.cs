/*
 * Shows a tips panel with a title and content text. Clicking the background texture closes the
 * panel and resets the labels.
 */
using UnityEngine;

public class GameTipsPanelManager : MonoBehaviour {
    public static GameTipsPanelManager Instance;

    GameObject gameTipsPanel;
    UILabel titleLabel;
    UILabel contentLabel;
    GameObject background;

    void Awake()
    {
        Instance = this;

        gameTipsPanel = GameObject.Find("UI Root").transform.FindChild("GameTipsPanel").gameObject;
        background = gameTipsPanel.transform.FindChild("Texture").gameObject;
        UIEventListener.Get(background).onClick += BackgroundOnClick;
        
        titleLabel = background.transform.FindChild("TitleLabel").GetComponent<UILabel>();
        contentLabel = background.transform.FindChild("ContentLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// The title defaults to "Tips" when the caller gives only the content.
    /// </summary>
    public void OpenGameTipsPanel(string content, string titel= "Tips")
    {
        UpdateTipsLabel(content, titel);
        gameTipsPanel.SetActive(true);
    }

    private void UpdateTipsLabel(string content, string titel)
    {
        titleLabel.text = titel;
        contentLabel.text = content;
    }

    private void CloseGameTipsPanel()
    {
        // The labels are reset on close, so stale text is not shown if the panel is reactivated
        // without new text.
        UpdateTipsLabel(string.Empty, "Tips");
        gameTipsPanel.SetActive(false);
    }
    private void BackgroundOnClick(GameObject go)
    {
        CloseGameTipsPanel();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
