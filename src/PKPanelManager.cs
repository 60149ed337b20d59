/*
 * Shows a head-to-head card comparison between two seats. OpenPKPanel maps both seats to table
 * positions and chooses which side each head and name go on. It records in winner which side the
 * local player is on, then shows the panel, blanks the cards and starts a sprite animation. While
 * that animation shows frame pk_12, Update brings in the heads, and 1.5 seconds later one head
 * fades. EndAnimation, due 3 seconds after the start, schedules ClosePKPanel 0.8 seconds on;
 * ClosePKPanel resets everything, flashes the winner's seat and clears winner. ShowPoker fills in
 * cards only between those two calls.
 */
using UnityEngine;

public class PKPanelManager : MonoBehaviour {
    public static PKPanelManager Instance;
	GameObject pkPanel;
	UITexture headImg_left;
	UITexture headImg_right;
	UISprite sprite;
	PokerItem[] pokers;
	GameObject pokerBox;
	UILabel id_left;
	UILabel id_right;
	/// <summary>
	/// 0 when the local player is not in this comparison or the panel has closed. Otherwise 1 when
	/// the local player's head is on the left and 2 when it is on the right.
	/// </summary>
	int winner = 0;
	int winSeat;
	/// <summary>
	/// Set to 1 or 2 by OpenPKPanel. PlayHeadImgAnimation fades the left head for 1 and the right
	/// head for 2, which in every branch is the losing player's side.
	/// </summary>
	public int falseHeadImg = 1;
	int gameSateId_w = 1000;
	void Awake(){
		Instance = this;
		pkPanel = GameObject.Find("UI Root").transform.FindChild("PKPanel").gameObject;
		headImg_left = pkPanel.transform.FindChild("headImg_left").GetComponent<UITexture>();
		headImg_right = pkPanel.transform.FindChild("headImg_right").GetComponent<UITexture>();
		sprite = pkPanel.transform.FindChild("PKAnimation").GetComponent<UISprite>();
		id_left = pkPanel.transform.FindChild("Id_left").GetComponent<UILabel>();
		id_right = pkPanel.transform.FindChild("Id_right").GetComponent<UILabel>();
		pokerBox = pkPanel.transform.FindChild("PokerBox").gameObject; 
		pokers = pokerBox.GetComponentsInChildren<PokerItem>(true);
		winner = 0;
		
	}
   //开始比牌的时候显示牌
   public void ShowPoker(int[] myList,int[] otherList){
	   // Nothing is shown unless OpenPKPanel found the local player in this comparison.
	   if(winner == 0){
		   return;
	   }
       int[] winList = new int[0];
       int[] loseList = new int[0];
       if(winner == 1){
          Debug.Log("玩家赢牌...");
           winList = myList;
	       loseList = otherList;
       }else if(winner == 2){
          Debug.Log("玩家输牌...");
           winList = otherList;
	       loseList = myList;
       }
       // Each list needs at least 3 codes and pokers at least 6 items. loseList fills slots 0-2
       // and winList slots 3-5. A code is split after subtracting 1000: for example, 1123 gives id
       // 12 and type 3.
       for(int i = 0; i < 3; i++ ) {
            int loseId = (loseList[i] - 1000) / 10;
            int loseType = (loseList[i] - 1000) % 10;
            pokers[i].SeePoker(loseId,loseType);
       }
	   for(int i = 0; i < 3; i++ ) {
            int winId = (winList[i] - 1000) / 10;
            int winType = (winList[i] - 1000) % 10;
            pokers[i+3].SeePoker(winId,winType);
       } 
       pokerBox.SetActive(true);
   }
   void ShowPokerOther(){//检查是否比别人晚开始比牌,晚开始的话，需要将已经显示的牌情况
        // Blanks every card so nothing from an earlier comparison shows before ShowPoker runs.
        for(int i = 0; i < pokers.Length; i++){
            pokers[i].ClearPoker();
        }
        pokerBox.SetActive(true);
   }
   void ShowHeadImg() {
		id_left.gameObject.SetActive(true);
		id_right.gameObject.SetActive(true);
		headImg_left.gameObject.SetActive(true);
		headImg_right.gameObject.SetActive(true);
		Invoke("PlayHeadImgAnimation",1.5f);
		
	}
    void PlayHeadImgAnimation(){
        if(falseHeadImg == 1){
			headImg_left.GetComponent<TweenAlpha>().PlayForward();
			}else {
			    headImg_right.GetComponent<TweenAlpha>().PlayForward();
			}
    }
	//动画爆开的音效
	void PlayAnimation(){
        AudioSourceManager.Instance.PlayEffectSound("bipaiyin");
		// A new component is added for each comparison and destroyed in ClosePKPanel, so each
		// opening starts the animation anew.
		UISpriteAnimation Anima = sprite.gameObject.AddComponent<UISpriteAnimation>();
		Anima.loop = false;
		Anima.framesPerSecond = 10;
		Invoke("EndAnimation", 3f);
	}
   public void EndAnimation(){
       Invoke("ClosePKPanel",0.8f);
   }
   public void OpenPKPanel(int win,int fall,int betweenNum) {
	   ChatPanel.instance.CloseChatPanel();
	   ProFilePanelManager.Instance.CloseProFilePanel();
	   winSeat = win;
	   // Turns a seat into a table position relative to betweenNum, in the range 1 to 5 when win -
	   // betweenNum + 5 is not negative. Example: win 2 and betweenNum 4 give (2-4+5)%5+1 = 4.
	   gameSateId_w = (win - betweenNum + 5) % 5 +1;//赢的人在桌子上的位置
	   Debug.Log("赢的玩家位置："+ gameSateId_w);
	   int gameSateId_f = (fall - betweenNum + 5) % 5 +1;    //输的人在桌子上的位置
	   Debug.Log("输的玩家位置："+ gameSateId_f);
	   // When the winner's position is the larger one, the winner goes on the left and the loser
	   // on the right; otherwise the sides swap. Only the branches involving the local player set
	   // winner and vibrate on a win.
	   if(gameSateId_w > gameSateId_f){
		falseHeadImg = 2;      //造假的头像位置，人（位置大的那个）坐在右边
		if (gameSateId_w == Common.userSateId) {//玩家自己赢牌了
			AudioSourceManager.Instance.ControlVibrate(2); //输赢震动
			winner = 1;
			headImg_left.mainTexture = UIManager.Instance.MianHead;
			headImg_right.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).HeadImg.mainTexture;
			id_left.text = PlayerData.Instance.NickName.ToString();
			id_right.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).PlayerNameText;
		} else if(gameSateId_f == Common.userSateId){//玩家自己输牌了
			winner = 2;
			headImg_left.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).HeadImg.mainTexture;
			headImg_right.mainTexture = UIManager.Instance.MianHead;
			id_right.text = PlayerData.Instance.NickName.ToString() ;
			id_left.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).PlayerNameText;
		} else {//场上玩家相互结算牌
			headImg_left.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).HeadImg.mainTexture;
			headImg_right.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).HeadImg.mainTexture;
			id_left.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).PlayerNameText;
			id_right.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).PlayerNameText;
		   }
	     }else {
	   	falseHeadImg = 1;
		if (gameSateId_w == Common.userSateId) {
			AudioSourceManager.Instance.ControlVibrate(2); //输赢震动
			winner = 2;
			headImg_right.mainTexture = UIManager.Instance.MianHead;
		    headImg_left.mainTexture  = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).HeadImg.mainTexture;
			id_right.text = PlayerData.Instance.NickName.ToString();
			id_left.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).PlayerNameText;
		} else if(gameSateId_f == Common.userSateId){
			winner = 1;
			headImg_right.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).HeadImg.mainTexture;
		    headImg_left.mainTexture  = UIManager.Instance.MianHead;
			id_left.text = PlayerData.Instance.NickName.ToString();
			id_right.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).PlayerNameText;
		} else {
			headImg_right.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).HeadImg.mainTexture;
			headImg_left.mainTexture = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).HeadImg.mainTexture;
			id_right.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(win).PlayerNameText;
			id_left.text = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(fall).PlayerNameText;
		   }
	     }
	    pkPanel.SetActive(true);  
	    ShowPokerOther();  
		PlayAnimation();
	}  
   void ClosePKPanel(){
       pkPanel.SetActive(false);
	   // Resets both fades and the sprite so the next OpenPKPanel starts clean. winner is cleared
	   // last, so ShowPoker calls after this point show nothing.
	   headImg_right.GetComponent<TweenAlpha>().ResetToBeginning();
	   headImg_left.GetComponent<TweenAlpha>().ResetToBeginning();
       Destroy(sprite.GetComponent<UISpriteAnimation>());
	   sprite.spriteName = sprite.atlas.spriteList[0].name;
		headImg_left.gameObject.SetActive(false);
		headImg_right.gameObject.SetActive(false);
		id_left.gameObject.SetActive(false);
		id_right.gameObject.SetActive(false);
		pokerBox.SetActive(false);
		ZhaJinHuaPanelManager.Instance.ShowTheWinnerFlash(gameSateId_w);
       winner = 0;
   }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		   // This is true on every frame the sprite shows pk_12, so ShowHeadImg and its delayed
		   // fade can be triggered several times. ClosePKPanel sets the sprite back to the atlas's
		   // first sprite.
		   if(sprite.spriteName == "pk_12") {
			   ShowHeadImg();
		   }

	}
}
