/*
 * Handles the in-room chat panel. Each of thirteen preset rows, and a free-text input, sends its
 * text through NetClient.SendRoomChat. PlayerData.ChatType is set first: 0 for a preset and 1 for
 * typed text. Opening the panel resets its scroll, and closing it clears the typed message.
 */
using UnityEngine;

public class ChatPanel : MonoBehaviour {
    public static ChatPanel instance;

    GameObject chatPanel;
    GameObject [] chatscontent;

    GameObject CloseButton;
    UIScrollView Scroll;

    GameObject sendButton;
    UIInput messageLabel;
	// Use this for initialization
	void Awake () {
        instance = this;
        chatPanel = GameObject.Find("UI Root").transform.FindChild("ChatPanel").gameObject;
        CloseButton = chatPanel.transform.FindChild("CloseButton").gameObject;
        Scroll = chatPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        UIEventListener.Get(CloseButton).onClick += CloseButtonOnClick;
        // The grid must have at least 13 children. Each row's first child holds the UILabel whose
        // text is sent when that row is clicked.
        chatscontent = new GameObject[13];
        for(int i = 0;i<13;i++)
        {
            chatscontent[i] = chatPanel.transform.FindChild("Scroll View/Grid").GetChild(i).gameObject;
            UIEventListener.Get(chatscontent[i]).onClick += ChatContentOnClick;
        }
        sendButton = chatPanel.transform.FindChild("Texture/SendButton").gameObject;
        UIEventListener.Get(sendButton).onClick += SendMessageButtonOnClick;
        messageLabel = chatPanel.transform.FindChild("Texture/InputMsgLabel").GetComponent<UIInput>();

    }
    void ChatContentOnClick(GameObject go)
    {

        // Turns off the collider on the object from getTalkButton, so it takes no clicks once a
        // preset line has been sent.
        ZhaJinHuaPanelManager.Instance.getTalkButton().GetComponent<BoxCollider>().enabled = false;
        string content = go.transform.GetChild(0).GetComponent<UILabel>().text;
        PlayerData.Instance.ChatType = 0;
        NetClient.Instance.SendRoomChat(content);
        // A preset closes the panel at once, which also clears any typed text.
        CloseChatPanel();
    }
    void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        CloseChatPanel();
    }
    public void OpenChatPanel()
    {
        chatPanel.SetActive(true);
        Scroll.ResetPosition();
    }
    public void CloseChatPanel()
    {
        chatPanel.SetActive(false);
        messageLabel.value = string.Empty;
    }
    void SendMessageButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        string chatcontent = messageLabel.value;
        // Empty or whitespace-only input sends nothing. Typed text is sent untrimmed, and the
        // panel stays open with the text kept.
        if (chatcontent.Trim() != string.Empty)
        {
            PlayerData.Instance.ChatType = 1;
            NetClient.Instance.SendRoomChat(chatcontent);
        }
    }
    public  void Get(int num)
    {
        
    }
	// Update is called once per frame
	void Update () {

	}
}
