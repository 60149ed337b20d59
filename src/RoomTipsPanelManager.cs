using UnityEngine;

public class RoomTipsPanelManager : MonoBehaviour {
    public static RoomTipsPanelManager Instance;
    private GameObject roomTipsPanel;
    private GameObject background;
    private UILabel tipsLabel;

	void Awake () {
        Instance = this;
        roomTipsPanel = GameObject.Find("UI Root").transform.FindChild("TipsLabelPanel").gameObject;
        background = roomTipsPanel.transform.FindChild("Background").gameObject;
        tipsLabel = roomTipsPanel.transform.FindChild("TipsLabel").GetComponent<UILabel>();
	}

    /// <summary>
    /// Shows a notice that hides itself after three seconds.
    /// </summary>
    public void OpenRoomTipsPanel(string str)
    {
        tipsLabel.text = str;

        roomTipsPanel.SetActive(true);

        // Invoke looks the method up by name, so renaming ClosTipsPanel silently stops the
        // auto-close. A close queued by an earlier notice is replaced.
        CancelInvoke("ClosTipsPanel");
        Invoke("ClosTipsPanel", 3);
    }

    private void BackgroundOnClick(GameObject go)
    {
        ClosTipsPanel();
    }
    private void ClosTipsPanel()
    {
        // Clearing the text keeps an old notice from flashing when the panel is shown again.
        tipsLabel.text = string.Empty;
        roomTipsPanel.SetActive(false);
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
