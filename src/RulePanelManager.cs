/*
 * Shows and hides the rules panel found under "UI Root". Opening also returns its text to the
 * start, and the close button plays a sound before hiding the panel.
 */
using UnityEngine;

public class RulePanelManager : MonoBehaviour {

    public static RulePanelManager Instance;
    private GameObject rulePanel;
    private GameObject closeButton;
    private UIScrollView scrollView;

	void Awake () 
    {
        Instance = this;
        rulePanel = GameObject.Find("UI Root").transform.FindChild("RulePanel").gameObject;
        closeButton = rulePanel.transform.FindChild("RoleBox/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        scrollView = rulePanel.transform.FindChild("RoleBox/Scroll View").GetComponent<UIScrollView>();
	}

    public void OpenRulePanel()
    {
        rulePanel.SetActive(true);
        // Called after activation, so each opening starts at the top of the text.
        scrollView.ResetPosition();
    }

    private void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");

        CloseRulePanel();
    }

    private void CloseRulePanel()
    {
        rulePanel.SetActive(false);
    }

	void Start () 
    {
        
	}
	void Update () 
    {

	}
}
