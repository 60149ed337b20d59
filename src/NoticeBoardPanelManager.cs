/*
 * Runs a banner that slides one line of text right to left across the scroll view panel, then
 * loads the next line when the tween finishes and slides again. Two sources feed it. Player horn
 * messages queued through UpdateContentList(string) take priority and are consumed oldest first.
 * The notice list from PlayerData is cycled with index. Start hooks the tween's finish callback to
 * OnTweenFinish and opens the banner, so scrolling keeps itself going pass after pass. The horn
 * box collects a message and sends it through the network client.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoticeBoardPanelManager : MonoBehaviour {
	public static NoticeBoardPanelManager Instance; 
	GameObject boardPanel;
	UILabel contentText;
	TweenPosition tween;
	UIPanel scrollView;
	/// <summary>
	/// Next position in contentList. It wraps to 0 in UpdateContentText and is reset by
	/// CloseBoardPanel.
	/// </summary>
	int index = 0;
	GameObject horn;                      //喇叭
	GameObject hornBox;                   //隐藏的界面：增加喇叭次数
	UILabel hornNum;                      //喇叭次数
	GameObject sendButton;                //发送按钮
	GameObject cancelButton;              //取消按钮
	UIInput messageLabel;                 //用户输入的喇叭内容
	List<string> contentList = new List<string>();//请求从服务器获取的内容
	List<string> playerContentList = new List<string>();
	/// <summary>
	/// Scroll speed in UI units per second. StartScroll divides the travel length by it to get the
	/// tween duration.
	/// </summary>
	float speed = 50;
	void Awake(){
		Instance = this;
		boardPanel = GameObject.Find("UI Root").transform.FindChild("NoticeBoardPanel").gameObject;
		horn = boardPanel.transform.FindChild("Notice").gameObject;
		UIEventListener.Get(horn).onClick += OpenHornBox;
		contentText = boardPanel.transform.FindChild("Notice/Scroll View/NoticeContent").GetComponent<UILabel>();
		tween = contentText.GetComponent<TweenPosition>();
		scrollView = boardPanel.transform.FindChild("Notice/Scroll View").GetComponent<UIPanel>();
		//隐藏的界面：增加喇叭次数
        hornBox = boardPanel.transform.FindChild("HornBox").gameObject;
        hornNum = hornBox.transform.FindChild("HornNum").GetComponent<UILabel>();
        sendButton = hornBox.transform.FindChild("SendButton").gameObject;
        UIEventListener.Get(sendButton).onClick += SendButtonOnClick;
        cancelButton = hornBox.transform.FindChild("CancelButton").gameObject;
        UIEventListener.Get(cancelButton).onClick += CancelButtonOnClick;
        messageLabel = hornBox.transform.FindChild("MessageLabel").GetComponent<UIInput>();
	}
	/// <summary>
	/// 打开文字横幅
	/// </summary>
	public void OpenBoardPanel () {
		// Queued player messages win; the notice list is only refreshed when none are waiting.
		// StartScroll runs in both branches.
		if(playerContentList.Count==0){
			UpdateContentList();
			if(contentList.Count>0){
				boardPanel.SetActive(true);
				UpdateContentText ();
			}
		}else{
			boardPanel.SetActive(true);
			GameSceneUpdateContentText();
		}
		StartScroll ();
	}
	/// <summary>
	/// 关闭文字横幅
	/// </summary>
	public void CloseBoardPanel(){
		tween.ResetToBeginning ();
		index = 0;
		boardPanel.SetActive(false);
	}
	
	void Start () {
		tween.AddOnFinished (new EventDelegate(this,"OnTweenFinish"));
		contentText.transform.localPosition = new Vector3 (contentText.width / 2 + scrollView.width / 2f+1,0,0);
		OpenBoardPanel ();
	}
	void OnTweenFinish(){
		if(playerContentList.Count==0){
			UpdateContentText ();
		}else{
			GameSceneUpdateContentText ();
		}
		StartScroll ();
	}
	//获取盒子里面的内容
	void UpdateContentText () {
		// With 3 notices the shown indexes go 0, 1, 2, 0, 1 and so on, because index is bumped
		// after each read and wrapped once it passes the last entry.
		if(contentList.Count == 0){
			return;
		}
		if(index>contentList.Count-1){
			index = 0;
		}
		contentText.text = contentList [index];
		index++;
	}
	void GameSceneUpdateContentText () {//游戏中更新喇叭盒子
		// Takes the oldest queued message and drops it. Both callers only reach this when the list
		// is non-empty.
		contentText.text = playerContentList [0];
		playerContentList.Remove(playerContentList[0]);
	}

	void StartScroll (){ //滚动条的起始位置
		// Places the label just past the right edge of the viewport and tweens it to the mirror
		// point past the left edge. Example: a label 300 wide in a panel 500 wide starts at x 401,
		// ends at x -401 and takes (300+500)/50 = 16 seconds.
		contentText.transform.localPosition = new Vector3 (contentText.width / 2 + scrollView.width / 2 + 1,0,0);
		TweenPosition.Begin (contentText.gameObject,(contentText.width+scrollView.width)/speed,new Vector3(-(contentText.width/2+scrollView.width/2+1),0,0));
	}
	//更新列表
	void UpdateContentList () {
		contentList = PlayerData.Instance.Noticelist;
		// Ensures at least one entry, so OpenBoardPanel shows the banner with the localized
		// fallback notice.
		if (contentList.Count < 1) {
					contentList.Add (LanguageData.LanguageWorked["NoticeAlwaysSys"]);
				}
	}
	public void UpdateContentList(string content){
		playerContentList.Add(content);
	}

   //喇叭功能
   void OpenHornBox(GameObject go){
       hornNum.text = PlayerData.Instance.HornNum.ToString();
       messageLabel.value = string.Empty;
       messageLabel.GetComponent<UILabel>().text = LanguageData.LanguageWorked["NoticeStarting"];
       hornBox.SetActive(true);
   }
    void SendButtonOnClick(GameObject go){
        Debug.Log("------------SendButtonOnClick-----------");
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Whitespace-only input is rejected, but the untrimmed text is what gets sent.
        if(string.IsNullOrEmpty(messageLabel.value.Trim())){
            TipsPanelManager.Instance.OpenTipsPanel("WARNING","Content cannot be empty",true);
            return;
        }
        NetClient.Instance.SendNotify(messageLabel.value);
        hornBox.SetActive(false);
    }
    void CancelButtonOnClick(GameObject go){
        Debug.Log("------------CancelButtonOnClick-----------");
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        hornBox.SetActive(false);
        messageLabel.GetComponent<UILabel>().text = LanguageData.LanguageWorked["NoticeStarting"];
    }
    void Update(){
    }
}
