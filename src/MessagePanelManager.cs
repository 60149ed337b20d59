/*
 * Drives a mail panel with two views in one window: a scrolling message list and a single-message
 * content box, which ShowMessageList and ShowMessageContent switch between. Awake finds every
 * widget by path under UI Root and wires the background click to close the panel and the OK button
 * to return to the list. Opening the panel or pressing OK resets the list, requests the first mail
 * page from the network client and turns on the waiting panel. ShowMessageContent turns that
 * waiting panel off and fills in the title and text.
 */
using UnityEngine;

public class MessagePanelManager : MonoBehaviour {
    public static MessagePanelManager Instance;
    GameObject messagePanel;
    GameObject backGround;
    UIScrollView scrollView;
    UIGrid grid;
    GameObject contentBox;
    UILabel titleLabel;
    UILabel contentLabel;
    GameObject okButton;
    GameObject tipsLabel;
    /// <summary>
    /// Current list page. ShowMessageList sets it back to 1 each time it requests mail, and the
    /// public property lets other code read or advance it.
    /// </summary>
    int pageNum = 1;
    public int PageNum{
        set{
            pageNum = value;
        }
        get{
            return pageNum;
        }
    }
    void  Awake () {
        Instance = this;
        messagePanel = GameObject.Find("UI Root").transform.FindChild("MessagePanel").gameObject;
        backGround = messagePanel.transform.FindChild("BackGround").gameObject;
        UIEventListener.Get(backGround).onClick += BackGroundClick;
        tipsLabel = messagePanel.transform.FindChild("TipLabel").gameObject;
        scrollView = messagePanel.transform.FindChild("MessageList").GetComponent<UIScrollView>();
        grid = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
        contentBox = messagePanel.transform.FindChild("MessageContent").gameObject;
        titleLabel = contentBox.transform.FindChild("TitleLabel").GetComponent<UILabel>();
        contentLabel = contentBox.transform.FindChild("Content").GetComponent<UILabel>();
        okButton = contentBox.transform.FindChild("OkButton").gameObject;
        UIEventListener.Get(okButton).onClick += OkButtonClick;
    }


    public void TipsLabel(bool open){
        tipsLabel.SetActive(open);
    }
    void OkButtonClick(GameObject go){
        ShowMessageList();
    }
    void BackGroundClick(GameObject go){
        CloseMessagePanel();
    }
    public void OpenMessagePanel(){
        messagePanel.SetActive(true);
        ShowMessageList();
    }
    public void CloseMessagePanel(){
        messagePanel.SetActive(false);
    }
    void ShowMessageList(){
        scrollView.gameObject.SetActive(true);
        contentBox.SetActive(false);
        // Resets the scroll offset so a reopened list starts at the top rather than where it was
        // left.
        scrollView.ResetPosition();
        EmailScrollViewControl.Instance.UpdateEmailList();//更新列表
        NetClient.Instance.SendGetMail(1,1);
        pageNum = 1;
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(true);
    }
    public void ShowMessageContent(MailContent mailInfo){
        WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel(false);
        scrollView.gameObject.SetActive(false);
        contentBox.SetActive(true);
        titleLabel.text = mailInfo.title;
        contentLabel.text = mailInfo.txt;
    }

}
