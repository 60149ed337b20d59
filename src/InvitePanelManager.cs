/*
 * Runs the invite panel, which shows the player's own invite code and sends shares through
 * ShareMessage or FaceBookData. It also has a small box where a friend's code can be entered to
 * claim a reward from the server. Start finds every part under "UI Root", wires the clicks and
 * sets the static instance, so instance stays null and the buttons do nothing until Start has run.
 * OpenInvitePanel refreshes the code label from PlayerData before it shows the panel.
 */
using UnityEngine;

public class InvitePanelManager : MonoBehaviour {
    /// <summary>
    /// This field is lower-case, unlike the Instance fields of the other panel managers, and
    /// callers must use this name.
    /// </summary>
    public static InvitePanelManager instance;

    private GameObject invitePanel;
    private GameObject closeButton;
    private GameObject whatsAppButton;
    private GameObject facebookButton;
    private GameObject otherButton;
    private UILabel inviteCodeLabel;
    private GameObject inviteButton;
    private GameObject inviteCodeBox;
    private UIInput codeInput;
    private GameObject okeyButton;
	// Use this for initialization
	void Start () {
        instance = this;
        invitePanel = GameObject.Find("UI Root").transform.FindChild("InvitePanel").gameObject;
        closeButton = invitePanel.transform.FindChild("CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        whatsAppButton = invitePanel.transform.FindChild("WhatsApp").gameObject;
        UIEventListener.Get(whatsAppButton).onClick += WhatsAppButtonOnClick;
        facebookButton = invitePanel.transform.FindChild("FaceBook").gameObject;
        UIEventListener.Get(facebookButton).onClick += FacebookButtonOnClick;
        otherButton = invitePanel.transform.FindChild("Other").gameObject;
        UIEventListener.Get(otherButton).onClick += OtherButtonOnClick;
        inviteCodeLabel = invitePanel.transform.FindChild("CodeLabel").GetComponent<UILabel>();
        inviteButton = invitePanel.transform.FindChild("InviteFriendButton").gameObject;
        UIEventListener.Get(inviteButton).onClick += InviteButtonClick;
        inviteCodeBox = invitePanel.transform.FindChild("InviteCodeBox").gameObject;
        codeInput = inviteCodeBox.transform.FindChild("InputCode").GetComponent<UIInput>();
        okeyButton = inviteCodeBox.transform.FindChild("OkButton").gameObject;
        UIEventListener.Get(okeyButton).onClick += OkButtonClick;
	}

    void OkButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // The box closes on every press, even when nothing was entered.
        inviteCodeBox.SetActive(false);
        // Blank or whitespace-only input sends nothing. Otherwise the value is sent as typed,
        // without the trim used for this check.
        if (codeInput.value.Trim() != string.Empty)
        {
            NetClient.Instance.SendC2SGetinviteCodeReward(codeInput.value);
        }
    }

    void InviteButtonClick(GameObject go)
    {
        // This only opens the entry box; the claim itself is made from that box's OK button.
        inviteCodeBox.SetActive(true);
    }

    public void SetInviteCode(string code)
    {
        inviteCodeLabel.text = code;
    }

    void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        CloseInvitePanel();
    }

    void WhatsAppButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ShareMessage.Instance.WhatsApp();
    }

    void FacebookButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        FaceBookData.Instance.share();
    }

    void OtherButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        ShareMessage.Instance.OtherShare();
    }

    public void OpenInvitePanel()
    {
        // The code label is read from PlayerData on each opening, so a code stored there later
        // shows the next time.
        SetInviteCode(PlayerData.Instance.InviteCode);
        invitePanel.SetActive(true);
    }

    /// <summary>
    /// This is public so other scripts can close the panel; the close button plays a sound first.
    /// </summary>
    public void CloseInvitePanel()
    {
        invitePanel.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
