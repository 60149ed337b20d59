/*
 * Drives the in-room card table screen. Awake finds every widget under the table panel by
 * hierarchy path and hooks up the click handlers, then Start calls InitPanelInfo, which resets the
 * table, rebinds the seat panels, sets the bet limits for the room level and replays the current
 * room state. Network handlers call public methods such as RoomStateChanged, UpdateClientPlayer,
 * See, ShowAddChipsCount and ShowPlayerCardsWithClientId, and these toggle seat panels, create and
 * move card and chip objects, and tween bars in and out. Player clicks go back out through
 * NetClient send calls. Screen seats are numbered 1 to 5, with 3 as the local player; playerSeat
 * lists the occupied seats, needPokerList lists the seats being dealt, and the card objects for
 * each seat live in OtherPlayerData. Delays run through coroutines, Invoke and the countdown in
 * Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ZhaJinHuaPanelManager : MonoBehaviour
{
		/// <summary>
		/// Assigned in Awake; other managers reach the table through this static, so it refers to
		/// the most recently awakened instance.
		/// </summary>
		public  static ZhaJinHuaPanelManager Instance;
		/// <summary>
		/// Root of the table UI; every FindChild lookup in this class is relative to it, so
		/// renaming a child in the scene breaks the matching lookup.
		/// </summary>
		GameObject zhaJinHuaPanel;
		GameObject menuButton;
		GameObject gameInfoButton;
		GameObject storeButton;

		/// <summary>
		/// Sliding bar of bet actions; isShowHandleCol mirrors which way its tween last played so
		/// ShowHandleCol can ignore repeated requests.
		/// </summary>
		GameObject handleCol;
		bool isShowHandleCol;
		GameObject packButton;
		GameObject showButton;
		UISprite showButtonSprite;
		GameObject raiseButton;
		UILabel raiseLabel;
		GameObject blindButton;
		GameObject chaalBox;
		GameObject allInBox;
		UILabel chaalLabel;
		GameObject talkButton;
		GameObject seeButton;

		/// <summary>
		/// Card templates; each dealt or revealed card is a clone of pokerCard_U added under
		/// animBox.
		/// </summary>
		GameObject pokerCard_D;
		GameObject pokerCard_U;

		//自己玩家信息
		public static GameObject player_3;
		UITexture userImg;
		UILabel userName;
		UILabel chipsCount;
		bool isShowPoker;
		GameObject countDownBg;
		/// <summary>
		/// Together with startCDTime, drives the turn timer that Update drains; StartCountDown arms
		/// it and EndCountDown disarms it.
		/// </summary>
		bool isStartCD = false;
		float startCDTime = 0;

		//已经增加过的玩家信息
		GameObject player_1;
		GameObject player_2;
		GameObject player_4;
		GameObject player_5;
		//可以增加玩家按钮
		GameObject addPlayer_1;
		GameObject addPlayer_2;
		GameObject addPlayer_4;
		GameObject addPlayer_5;

		//所有玩家信息放入玩家列表中
		Dictionary<int,GameObject> playerInfoList = new Dictionary<int, GameObject> ();
		/// <summary>
		/// Keyed by seat number minus one (0, 1, 3, 4), so UpdateShow can index it with a seat key
		/// from the server state map.
		/// </summary>
		Dictionary<int,GameObject> playerInfoList_ID = new Dictionary<int, GameObject> ();

		//游戏状态提示
		GameObject tipsSecond;
		UILabel tipsText;

		//底部数据信息
		UILabel potText;
		public UILabel roundsNum;
		int addLeastchipsNum = 100;

		/// <summary>
		/// Set by ShowHandleCol and ShowAddChipsCount; ShowButtonClick refuses to send a show
		/// request while it is false.
		/// </summary>
		bool isCouldShow = false;
		/// <summary>
		/// Both limits are rewritten in InitPanelInfo from the room level; maxChipsNum caps the
		/// chaal and raise labels in ShowAddChipsCount.
		/// </summary>
		public static int leastChipsNum = 100;
		public static int maxChipsNum = 12800;


		//规则文字提示
		GameObject roleButton;
		GameObject roleBackground;
		TweenPosition tweenRole;
		bool isShowRole = false;


		//弃牌背景
		GameObject userPacked;
		GameObject bankerIcon;

		int playerNum = 0;
		int playerID = 0;

		/// <summary>
		/// Sorted list of occupied screen seats; entries are seat values, so Remove calls on it
		/// remove by value, not by index.
		/// </summary>
		List<int> playerSeat = new List<int>();
		/// <summary>
		/// Seats held back before being merged into playerSeat by AddSeatID; DeleteSeatID and
		/// ClearSeatList check it as well.
		/// </summary>
		List<int> playerSeat_wait = new List<int> ();

		//筹码移动动画
		int betType = 1;
		public GameObject chipsPrefabs;
		GameObject chipsBox;

		//赢家赢牌动画
		bool isShow = true;
		GameObject winner;

		//玩家请求比牌提示栏
		GameObject requestCol;
		UILabel askingName;
		GameObject agreeButton;
		GameObject disagreeButton;
		bool isShowRequestCol = false;

		GameObject[] chats;
		UILabel tipsCDText;
		//头像旁边的规则提示
		GameObject rulePoint;

		/// <summary>
		/// Seat index of the last winner; ChipRecycle sends the pot chip toward
		/// Common.chipsPosition at this index.
		/// </summary>
		public int WinSeatId {
				get {
						return winSeatId;
				}
				set {
						winSeatId = value;
				}
		}
		/// <summary>
		/// 10 is outside the seat range, so ShowPlayerCardsWithClientId does nothing until a real
		/// seat below 6 is assigned.
		/// </summary>
		int winSeatId = 10;
		//赠送道具动画
		GameObject giftAnimation;
		GameObject loginFbButton;
		GameObject closeLoginBoxButton;
		GameObject gift_rose;
		GameObject gift_egg;
		GameObject gift_pb;
		GameObject gift_fz;
		GameObject gift_hc;
		GameObject gift_xhs;
		GameObject gift_clone;
		GameObject faceAnimation;

		GameObject roomIDBox;
		UILabel roomIDLabel;

		public bool m_isGame = false;

		//到奖池场景对话框提示动画
		public static bool isFinished = false;
		public bool isAllIn = false;
		/// <summary>
		/// Static, so it holds across instances of this manager.
		/// </summary>
		public static bool isSwitch = false;
		GameObject animBox;

		UILabel jackpotLabel;
		GameObject jackpotButton;
		UISprite OnlineAwardSprite;
		UISprite onlinerewardNum;
		UILabel timeLabel;

		/// <summary>
		/// Returns the live list rather than a copy, so callers see and share changes to it.
		/// </summary>
		public List<int> PlayerSeat {
				get {
						return playerSeat;
				}
		}

		public List<int> NeedPokerList {
				get {
						return needPokerList;
				}
		}

		/// <summary>
		/// Filled by AddCardInTable with the seats dealt this round, in seat order; the deal and
		/// fly-in loops index cards round-robin over it.
		/// </summary>
		List<int> needPokerList = new List<int> ();
		/// <summary>
		/// True only until the first SetJackPotValue run, which updates the label at once; later
		/// runs wait four seconds first.
		/// </summary>
		bool isUpdate = true;
		string jackpot;


		public string Jackpot {
				get {
						return jackpot;
				}
				set {
						jackpot = value;
				}
		}

		/// <summary>
		/// Runs before Start, so every cached reference is in place before InitPanelInfo uses it; a
		/// missing child name makes FindChild return null and the .gameObject access throws here.
		/// </summary>
		void Awake ()
		{
				Instance = this;
				winSeatId = 10;


				// The panel is located by its scene names, "UI Root" and then "ZhaJinHuaPanel";
				// both must exist when this object awakes.
				zhaJinHuaPanel = GameObject.Find ("UI Root").transform.FindChild ("ZhaJinHuaPanel").gameObject;

				animBox = zhaJinHuaPanel.transform.FindChild ("AnimBox").gameObject;//动画容器
				rulePoint = zhaJinHuaPanel.transform.FindChild ("RulePoint").gameObject;//规则提示符
				chipsBox = zhaJinHuaPanel.transform.FindChild ("ChipsBox").gameObject;//筹码容器		
				menuButton = zhaJinHuaPanel.transform.FindChild ("MenuButton").gameObject;
				UIEventListener.Get (menuButton).onClick += MenuButtonClick;//菜单按钮
				gameInfoButton = zhaJinHuaPanel.transform.FindChild ("GameInfoButton").gameObject;
				UIEventListener.Get (gameInfoButton).onClick += GameInfoButtonClick;
				storeButton = zhaJinHuaPanel.transform.FindChild ("StoreButton").gameObject;
				UIEventListener.Get (storeButton).onClick += StoreButtonClick;

				//点击铺牌状态
				handleCol = zhaJinHuaPanel.transform.FindChild ("HandleCol").gameObject;
				packButton = handleCol.transform.FindChild ("PackButton").gameObject;
				UIEventListener.Get (packButton).onClick += PackButtonClick;
				showButton = handleCol.transform.FindChild ("SideShowButton").gameObject;
				UIEventListener.Get (showButton).onClick += ShowButtonClick;
				showButtonSprite = showButton.transform.FindChild ("Sprite").GetComponent <UISprite> ();
				raiseButton = handleCol.transform.FindChild ("RaiseButton").gameObject;
				UIEventListener.Get (raiseButton).onClick += AddButtonClick;
				raiseLabel = handleCol.transform.FindChild ("RaiseButton/RaiseLabel").GetComponent <UILabel> ();
				blindButton = handleCol.transform.FindChild ("BlindButton").gameObject;
				UIEventListener.Get (blindButton).onClick += BlindButtonClick;
				// chaalBox and allInBox are children of the blind button; ShowHandleCol and
				// ShowAddChipsCount show exactly one of them depending on the all-in check.
				chaalBox = blindButton.transform.FindChild ("chaalBox").gameObject;
				chaalLabel = chaalBox.transform.FindChild ("ChaalLabel").GetComponent <UILabel> ();
				allInBox = blindButton.transform.FindChild ("allin").gameObject;//血拼状态
				talkButton = zhaJinHuaPanel.transform.FindChild ("TalkButton").gameObject;
				UIEventListener.Get (talkButton).onClick += TalkButtonClick;
				seeButton = zhaJinHuaPanel.transform.FindChild ("SeeButton").gameObject;
				UIEventListener.Get (seeButton).onClick += SeeButtonClick;//看牌

				//本人玩家数据信息
				player_3 = zhaJinHuaPanel.transform.FindChild ("UserInfo").gameObject;
				userImg = player_3.transform.FindChild ("UserImg").GetComponent <UITexture> ();
				userName = player_3.transform.FindChild ("UserName").GetComponent <UILabel> ();
				chipsCount = player_3.transform.FindChild ("ChipsCount").GetComponent <UILabel> ();
				UIEventListener.Get (player_3).onClick += RequestPlayerInfo_self;
				userPacked = zhaJinHuaPanel.transform.FindChild ("Packed").gameObject;
			
				countDownBg = player_3.transform.FindChild ("CountDownBG").gameObject;

				pokerCard_D = zhaJinHuaPanel.transform.FindChild ("Poker_D").gameObject;//牌的背面
				pokerCard_U = zhaJinHuaPanel.transform.FindChild ("Poker_U").gameObject;//牌的正面

				player_1 = zhaJinHuaPanel.transform.FindChild ("PlayerInfo_1").gameObject;
				UIEventListener.Get (player_1).onClick += RequestPlayerInfo;
				addPlayer_1 = zhaJinHuaPanel.transform.FindChild ("AddPlayer_1").gameObject;
				UIEventListener.Get (addPlayer_1).onClick += InvitePlayerToRoom;
				player_2 = zhaJinHuaPanel.transform.FindChild ("PlayerInfo_2").gameObject;
				UIEventListener.Get (player_2).onClick += RequestPlayerInfo;
				addPlayer_2 = zhaJinHuaPanel.transform.FindChild ("AddPlayer_2").gameObject;
				UIEventListener.Get (addPlayer_2).onClick += InvitePlayerToRoom;
				player_4 = zhaJinHuaPanel.transform.FindChild ("PlayerInfo_4").gameObject;
				UIEventListener.Get (player_4).onClick += RequestPlayerInfo;
				addPlayer_4 = zhaJinHuaPanel.transform.FindChild ("AddPlayer_4").gameObject;
				UIEventListener.Get (addPlayer_4).onClick += InvitePlayerToRoom;
				player_5 = zhaJinHuaPanel.transform.FindChild ("PlayerInfo_5").gameObject;
				UIEventListener.Get (player_5).onClick += RequestPlayerInfo;
				addPlayer_5 = zhaJinHuaPanel.transform.FindChild ("AddPlayer_5").gameObject;
				UIEventListener.Get (addPlayer_5).onClick += InvitePlayerToRoom;

				tipsSecond = zhaJinHuaPanel.transform.FindChild ("TipsSecond").gameObject;

				roleButton = zhaJinHuaPanel.transform.FindChild ("RoleTexture").gameObject;
				UIEventListener.Get (roleButton).onClick += RoleButton;
				roleBackground = zhaJinHuaPanel.transform.FindChild ("RoleTexture/Background").gameObject;
				UIEventListener.Get (roleBackground).onClick += RoleBackgroundOnClick;
				tweenRole = roleButton.GetComponent <TweenPosition> ();

				tipsText = tipsSecond.transform.FindChild ("Tips").GetComponent <UILabel> ();

				potText = zhaJinHuaPanel.transform.FindChild ("PotLabel/PotText").GetComponent <UILabel> ();
				roundsNum = zhaJinHuaPanel.transform.FindChild ("RoundsLabel/RoundsText").GetComponent <UILabel> ();
				bankerIcon = player_3.transform.FindChild ("Banker").gameObject;

				requestCol = zhaJinHuaPanel.transform.FindChild ("RequestCol").gameObject;
				askingName = requestCol.transform.FindChild ("nickName").GetComponent <UILabel> ();
				agreeButton = requestCol.transform.FindChild ("YesButton").gameObject;
				UIEventListener.Get (agreeButton).onClick += AgreeButtonOnClick;
				disagreeButton = requestCol.transform.FindChild ("NoButton").gameObject;
				UIEventListener.Get (disagreeButton).onClick += DisAgreeButtonOnClick;

				winner = zhaJinHuaPanel.transform.FindChild ("winner").gameObject;

				// One chat bubble for each screen seat, taken from the first five children of
				// "Chat" in order; ShowChat indexes them by seat minus one.
				chats = new GameObject[5];
				for (int i = 0; i < 5; i++) {
						chats [i] = zhaJinHuaPanel.transform.FindChild ("Chat").GetChild (i).gameObject;
				}

				tipsCDText = tipsSecond.transform.FindChild ("CountDowdText").GetComponent <UILabel> ();
				giftAnimation = zhaJinHuaPanel.transform.FindChild ("GiftAnimation").gameObject;
				gift_rose = zhaJinHuaPanel.transform.FindChild ("Gift_1").gameObject;
				gift_egg = zhaJinHuaPanel.transform.FindChild ("Gift_2").gameObject;
				gift_pb = zhaJinHuaPanel.transform.FindChild ("Gift_3").gameObject;
				gift_fz = zhaJinHuaPanel.transform.FindChild ("Gift_4").gameObject;
				gift_hc = zhaJinHuaPanel.transform.FindChild ("Gift_5").gameObject;
				gift_xhs = zhaJinHuaPanel.transform.FindChild ("Gift_6").gameObject;

				roomIDBox = zhaJinHuaPanel.transform.FindChild ("RoomIDBox").gameObject;
				roomIDLabel = roomIDBox.transform.FindChild ("RoomidLabel").GetComponent <UILabel> ();

				faceAnimation = zhaJinHuaPanel.transform.FindChild ("FaceAnimation").gameObject;

				jackpotButton = zhaJinHuaPanel.transform.FindChild ("Jackpot").gameObject;
				UIEventListener.Get (jackpotButton).onClick += JackpotButtonClick;
				jackpotLabel = zhaJinHuaPanel.transform.FindChild ("Jackpot/JackpotLabel").GetComponent <UILabel> ();
				OnlineAwardSprite = zhaJinHuaPanel.transform.FindChild ("OnlineAwardButton").GetComponent <UISprite> ();
				UIEventListener.Get (OnlineAwardSprite.gameObject).onClick += OnlingAwardButtonClick;	
				onlinerewardNum = OnlineAwardSprite.transform.FindChild ("GoldSprite").GetComponent <UISprite> ();
				// Hidden until an online-reward claim plays its fade-and-rise tween.
				onlinerewardNum.gameObject.SetActive (false);
				timeLabel = OnlineAwardSprite.GetComponentInChildren <UILabel> ();		

		}



		//初始化页面显示
		public void InitPanelInfo ()
		{		
				// Brings the table back to an empty state: the seat panels are hidden, the invite
				// buttons are shown and the chat bubbles are closed before the room data is
				// replayed.
				seeButton.SetActive (false);
				userPacked.SetActive (false);
				isShowPoker = false;
				countDownBg.SetActive (false);		
				player_1.SetActive (false);
				addPlayer_1.SetActive (true);
				player_2.SetActive (false);
				addPlayer_2.SetActive (true);
				player_4.SetActive (false);
				addPlayer_4.SetActive (true);
				player_5.SetActive (false);
				addPlayer_5.SetActive (true);
				tipsSecond.SetActive (false);
				bankerIcon.SetActive (false);
				isShowRequestCol = false;
				// The lookup maps are rebuilt on each init so that the seat loops always see the
				// same four panels.
				playerInfoList.Clear ();
				playerInfoList.Add (1, player_1);
				playerInfoList.Add (2, player_2);
				playerInfoList.Add (3, player_4);
				playerInfoList.Add (4, player_5);

				// The keys skip 2 because seat 3 belongs to the local player and has no entry
				// here.
				playerInfoList_ID.Clear ();
				playerInfoList_ID.Add (0 /*ID*/, player_1);
				playerInfoList_ID.Add (1 /*ID*/, player_2);
				playerInfoList_ID.Add (3 /*ID*/, player_4);
				playerInfoList_ID.Add (4 /*ID*/, player_5);

				for (int i = 0; i < 5; i++) {
						chats [i].SetActive (false);
				}

				isShowHandleCol = false;			
				// PlayReverse puts the bars back in their hidden position; the flags are set to
				// false first so the next ShowHandleCol(true) or UpdateRequestCol(true) is not
				// skipped.
				handleCol.GetComponent <TweenPosition> ().PlayReverse ();
				requestCol.GetComponent <TweenPosition> ().PlayReverse ();

				giftAnimation.SetActive (false);
				roomIDBox.SetActive (false);

				// Destroys leftover cards, gifts and faces from an earlier visit to the table.
				ClearAnim ();

				winner.SetActive (false);
				//初始化界面不能金额的玩家筹码，兼容玩家退出再重进
				UpdateGameShow ();
				// Sends the enter-room request that matches Common.isChangeRoom before the local
				// fields are filled.
				EnterGameRoom ();
				m_isGame = false;

				//个人信息的刷新
				userImg.mainTexture = UIManager.Instance.MianHead;
				userName.text = PlayerData.Instance.NickName;
				UserHaveGold ();
				// Bet limits grow tenfold for each level. For example, a chipsBase of 100 gives
				// 100 at Primary, 1000 at Middle and 10000 at Advanced; any other level keeps the
				// previous static values.
				if (Common.gameLevel == (int)Common.GameLevel.Primary) {//根据不同的游戏场初始化页面筹码显示
						leastChipsNum = Common.chipsBase;
						maxChipsNum = Common.maxChipsNum;
				} else if (Common.gameLevel == (int)Common.GameLevel.Middle) {
						leastChipsNum = Common.chipsBase * 10;
						maxChipsNum = Common.maxChipsNum * 10;
				} else if (Common.gameLevel == (int)Common.GameLevel.Advanced) {
						leastChipsNum = Common.chipsBase * 100;
						maxChipsNum = Common.maxChipsNum * 100;
				}

				// Both seat lists are emptied before UpdatePlayerInfo adds every room member
				// again, so no seat is counted twice after a re-entry.
				playerSeat_wait.Clear ();
				playerSeat.Clear ();
				ShowAddChipsCount (0);
				UpdatePlayerInfo ();
				// Replays the last room state received from the network so that a late-opened
				// panel catches up.
				RoomStateChanged (MyNetWork.roomState);


		}

		void JackpotButtonClick (GameObject go)
		{//跳转到奖池
				JackpotPanelManager.Instance.OpenJackpotPanel ();
		}

		/// <summary>
		/// Stores the raw jackpot string right away for the Jackpot property, while the label
		/// update is delayed by the coroutine.
		/// </summary>
		public void SetJackpot (string jp, int reward)
		{
				jackpot = jp;
				StartCoroutine (SetJackPotValue (jp, reward));
		}

		/// <summary>
		/// The first run waits zero seconds, which still defers the update by one frame; later runs
		/// wait four seconds before the label changes.
		/// </summary>
		IEnumerator SetJackPotValue (string jp, int reward)
		{
				if (isUpdate) {
						yield return new WaitForSeconds (0);
						isUpdate = false;
				} else {
						yield return new WaitForSeconds (4);
				}		
				// The string is parsed with int.Parse, so it must be a plain integer; a
				// non-numeric value throws before the label or the reward tip is shown.
				jackpotLabel.text = JackpotPanelManager.Instance.ChangeChips (int.Parse (jp));

				// A positive reward also opens the gold animation, if that manager exists, and the
				// congratulation tip with the amount inserted.
				if (reward > 0) {
						if (GoldAnimationManager.Instance) {
								GoldAnimationManager.Instance.OpenGoldAnimationPanel ();
						}
						RoomTipsPanelManager.Instance.OpenRoomTipsPanel (string.Format ("Congratulations on winning {0} chips from prize pool rewards", reward));
				}

		}

		/// <summary>
		/// A non-blank gold amount animates at once with that text; a blank amount waits 0.3 s and
		/// then reads the bet from the seat's own label.
		/// </summary>
		public void StartChipsAnimation (int index, string gold)
		{
				if (gold.Trim () != string.Empty) {
						ChipsAnimation (index, gold);
				} else {
						// Started by name, which lets it be stopped by name with StopCoroutine;
						// the seat index is passed as the single argument.
						StartCoroutine ("BeginChipsAnimation", index);
				}
		}

		IEnumerator BeginChipsAnimation (int index)
		{
				yield return new WaitForSeconds (0.3f);	
				ChipsAnimation (index);
		}

		/// <summary>
		/// Claims only while Common.canGetReward is set: it sends the claim, swaps the button
		/// sprite, and plays the gold tween once for each time Common.isShowAnimator is raised.
		/// </summary>
		void OnlingAwardButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				if (Common.canGetReward) {
						NetClient.Instance.SendC2SGetOnlineReward (PlayerData.Instance.GameID);
						OnlineAwardSprite.GetComponent<UIButton> ().normalSprite = "btn_chips_colse";
						// ResetToBeginning before PlayForward makes both tweens restart from their
						// first frame even if they have played before.
						if (Common.isShowAnimator) {
								this.onlinerewardNum.gameObject.SetActive (true);
								this.onlinerewardNum.transform.GetComponent<TweenAlpha> ().ResetToBeginning ();
								this.onlinerewardNum.transform.GetComponent<TweenPosition> ().ResetToBeginning ();
								this.onlinerewardNum.transform.GetComponent<TweenAlpha> ().PlayForward ();
								this.onlinerewardNum.transform.GetComponent<TweenPosition> ().PlayForward ();
								Common.isShowAnimator = false;
						}   
				}
				
		}

		/// <summary>
		/// While a reward is claimable the label shows the reward amount instead of the time. A
		/// count of 1 gives 1000, 2 gives 2000, and any other value, including 0 or 4, gives the
		/// 3000 text and sprite.
		/// </summary>
		public void ShowTime (string time)
		{
				string strtime;
				if (Common.canGetReward) {
						string awardsprite;
						if (Common.getRewardCount == 1) {
								strtime = "+1000chips";
								awardsprite = "award_1000";
						} else if (Common.getRewardCount == 2) {
								strtime = "+2000chips";
								awardsprite = "award_2000";
						} else {
								strtime = "+3000chips";
								awardsprite = "award_3000";
						}
						OnlineAwardSprite.GetComponent<UIButton> ().normalSprite = "btn_chips_open";
						this.onlinerewardNum.GetComponent<UISprite> ().spriteName = awardsprite;
				} else {
						strtime = time;
				}
				timeLabel.text = strtime;

		}

		//筹码动画  
		// xxxsataid 座位id  1 2 4 5  3是自己
		void ChipsAnimation (int index, string gold = "")
		{

				// Builds the seat panel name, for example index 4 becomes "PlayerInfo_4", which is
				// used to read that seat's bet label.
				string anipos = "PlayerInfo_" + index;
				// The chip is parented to chipsBox so that ChipRecycle and ClearChips can later
				// find it among the box's children.
				GameObject _obj = NGUITools.AddChild (chipsBox, chipsPrefabs);
				// The label source depends on the case. An explicit gold amount wins. Otherwise
				// other seats use their own bet label, and the local seat (3) uses the raise label
				// if the last own action was a raise (betType 2), or else the chaal label.
				_obj.transform.FindChild ("BetCount").GetComponent <UILabel> ().text = Common.chipsStart + "";
				// chipsStart is the starting text; each branch below then overwrites it.
				if (gold.Trim () != string.Empty) {
						_obj.transform.FindChild ("BetCount").GetComponent <UILabel> ().text = gold;
				} else if (index != 3) {
						Debug.Log ("播放筹码动画的玩家是：" + anipos);
						_obj.transform.FindChild ("BetCount").GetComponent <UILabel> ().text = zhaJinHuaPanel.transform.FindChild (anipos).gameObject.transform.FindChild ("BetBg/BetCount").GetComponent <UILabel> ().text;
				} else if (betType == 2) {
						_obj.transform.FindChild ("BetCount").GetComponent <UILabel> ().text = raiseLabel.text;
				} else {
						_obj.transform.FindChild ("BetCount").GetComponent <UILabel> ().text = chaalLabel.text;
				}

				TweenPosition tp = _obj.GetComponent <TweenPosition> ();		
				// Flies from the seat's chip position (index 3 is the local seat) to the fixed pot
				// point at (6, 70) while scaling.
				tp.from = Common.chipsPosition [index];
				tp.to = new Vector3 (6, 70, 0);
				tp.PlayForward ();
				_obj.GetComponent <TweenScale> ().PlayForward ();

		}

		//游戏结束后筹码回收动画
		void ChipRecycle ()
		{
				// Splits the pot sprite at game end: the existing first chip carries the winner's
				// share to WinSeatId, and a new chip carries a tenth toward the jackpot label.
				int num = chipsBox.transform.childCount;
				Debug.Log ("筹码数量是： " + num);
				if (num > 0 && isSwitch == false) {
						// Integer division sets the split. For a pot of 1234, the jackpot chip
						// shows 1234 / 10 = 123 and the winner chip shows 1234 − 123 = 1111.
						chipsBox.transform.GetChild (0).GetComponentInChildren <UILabel> ().text = (int.Parse (potText.text) - int.Parse (potText.text) / 10) + "";
						TweenPosition.Begin (chipsBox.transform.GetChild (0).gameObject, 0.5f,Common.chipsPosition [WinSeatId]);
						chipsBox.transform.GetChild (0).GetComponent <TweenScale> ().PlayReverse ();
						GameObject _obj = NGUITools.AddChild (chipsBox, chipsPrefabs);
						_obj.GetComponentInChildren <UILabel> ().text = (int.Parse (potText.text) / 10) + "";
						// InverseTransformPoint turns the jackpot label's world position into
						// panel-local space, so the chip lands 15 units below that label.
						TweenPosition.Begin (_obj, 0.8f, zhaJinHuaPanel.transform.InverseTransformPoint (jackpotLabel.transform.position) - new Vector3 (0, 15, 0));
				}

				// Runs even when the split is skipped, so every chip is removed one second later
				// in all cases.
				Invoke ("ClearChips", 1);
		}

		/// <summary>
		/// Destroy is deferred to the end of the frame, so childCount stays the same during the
		/// loop and every child is reached.
		/// </summary>
		public void ClearChips ()
		{
				if (chipsBox.transform.childCount == 0) {
						return;
				} else {
						for (int i = 0; i < chipsBox.transform.childCount; i++) {
								Destroy (chipsBox.transform.GetChild (i).gameObject);
						}
				}
		}

		/// <summary>
		/// //点击角色按钮事件
		/// </summary>
		/// <param name="go">Go.</param>
		void RoleButton (GameObject go)
		{
				// Acts only while the rule box is shown: it slides the box back, then opens the
				// handle panel.
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				if (isShowRole) {
						tweenRole.PlayReverse ();
						isShowRole = false;
						// While a private room ID is on screen, sets isChangeRoom to 4, the branch
						// in which EnterGameRoom re-enters a password room.
						if (roomIDBox.activeSelf) {
								Common.isChangeRoom = 4;
						}
						HandlePanelManager.Instance.OpenHandlePanel ();
				}
		}

		/// <summary>
		/// A click on the rule box background closes it the same way as a click on the rule image.
		/// </summary>
		void RoleBackgroundOnClick (GameObject go)
		{
				RoleButton (go);
		}

		/// <summary>
		/// //进入游戏房间，发消息，或者修改状态
		/// </summary>
		void EnterGameRoom ()
		{
				// Common.isChangeRoom chooses how entry is requested. With 0 the client asks for
				// the current game level; the other branches below reset or keep the flag.
				if (Common.isChangeRoom == 0) { //常规进入场次的加载
						NetClient.Instance.SendEnterRoomMsg (Common.gameLevel);
				} else if (Common.isChangeRoom == TConst.ChangeRoomState.Change2) {//点击自动进入场次或者游戏大厅进入场次
						Common.isChangeRoom = 0;
				} else if (Common.isChangeRoom == 3) {//点击好友邀请列表
						Common.isChangeRoom = 0;
						InviteInfo inviteinfo = PlayerData.Instance.InviteMsgList [0];
						NetClient.Instance.SendC2SAddFriendRoom (inviteinfo.gameid, inviteinfo.room, inviteinfo.roomlv);
						PlayerData.Instance.InviteMsgList.Remove (PlayerData.Instance.InviteMsgList [0]);
						//服务器推送的房间
				} else if (Common.isChangeRoom == 4) {//创建个人房间，或者自行进入别人的房间
						Debug.Log ("Common.roomid =" + Common.roomid + "   " + Common.roompwd);
						if (Common.roomid != 0 && Common.roompwd.Trim () != string.Empty) {
								NetClient.Instance.SendC2SEnterPwdRoom (Common.roomid, Common.roompwd);
						}
				}

		}



		public void UpdateRoomIDBox (int id)
		{
				// An ID of 0 means no private room. Any other ID is shown offset by 10000, so 25
				// is displayed as "10025", and marks the client for password-room re-entry.
				if (id == 0) {
						roomIDBox.SetActive (false);
				} else {
						roomIDLabel.text = (id + 10000) + "";
						roomIDBox.SetActive (true);
						Common.isChangeRoom = 4;
				}
		}

		/// <summary>
		/// 打开/关闭选项栏
		/// </summary>
		/// <param name="isshow">If set to <c>true</c> isshow.</param>
		public void ShowHandleCol (bool isshow)
		{
				// Returns early when the bar is already in the requested state, so its tween is
				// not replayed.
				if (isShowHandleCol == isshow) {
						return;
				}
				if (isshow) {//显示
						// With no gold left, both the look and the collider of the blind button
						// are disabled, so clicks do nothing.
						if (PlayerData.Instance.GoldNum <= 0) {							
								blindButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;
								blindButton.GetComponent <BoxCollider> ().enabled = false;
						} else {							
								blindButton.GetComponent <UIButton> ().state = UIButtonColor.State.Normal;
								blindButton.GetComponent <BoxCollider> ().enabled = true;
						}
						// The all-in threshold is twice chipsStart for a blind player and four
						// times it after seeing. For example, with chipsStart 200, a seen player
						// with 700 gold is under 800 and enters all-in mode.
						int allInLimit = Common.chipsStart * 2;
						if (PlayerData.Instance.IsSeen) {
								allInLimit = Common.chipsStart * 4;
						}
						if (PlayerData.Instance.GoldNum <= allInLimit) {
								Debug.LogWarning ("开启血拼状态   " + Common.chipsStart + "      " + allInLimit + "       " + PlayerData.Instance.GoldNum);
								allInBox.SetActive (true);
								chaalBox.SetActive (false);
								showButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;
								isCouldShow = false;
								isAllIn = true;
								raiseButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;									
								raiseButton.GetComponent <BoxCollider> ().enabled = false;	
						} else {
								allInBox.SetActive (false);
								chaalBox.SetActive (true);
								//可以拼牌的显示状态
								bool isShow = CouldShow ();
								// With two or fewer card sets on the table, the button switches to
								// a plain show and is allowed; otherwise it stays a side show and
								// needs the local player to have seen.
								int havecardsnum = OtherPlayerData.Instance.HaveCardsNum ();
								if (havecardsnum <= 2) {//目前cardlist计算牌的数量会出问题，返回时候2个理论情况下不会进入，如果进入show状态使用
										showButtonSprite.spriteName = "Show";
										isShow = true;
								} else {
										showButtonSprite.spriteName = "Sideshow";
										if (!PlayerData.Instance.IsSeen) {//第四轮没有看牌不能使用比牌
												isShow = false;
										}
								}

								// The button is enabled only if CouldShow found at most one dealt
								// opponent before it returned.
								if (isShow) {
										//在线玩家只有一个的时候才能出现show按钮
										if (playerNum <= 1) {
												Debug.Log ("1014 可以操作 playerNum=" + playerNum);
												showButton.GetComponent <UIButton> ().state = UIButtonColor.State.Normal;
												isCouldShow = true;
										} else {
												showButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;
												isCouldShow = false;
										}
								} else {
										Debug.Log ("showButton 不能可以操作");
										showButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;
										isCouldShow = false;
								}
						}			
						isShowHandleCol = true;
						handleCol.GetComponent <TweenPosition> ().PlayForward ();
				} else {//隐藏
						isShowHandleCol = false;
						handleCol.GetComponent <TweenPosition> ().PlayReverse ();
				}
		}

		/// <summary>
		/// 判断是否有比牌的玩家
		/// </summary>
		/// <returns><c>true</c>, if do was showed, <c>false</c> otherwise.</returns>
		bool CouldShow ()
		{
				// Walks the opponents from the local seat's left: i = 1..4 gives 3 − i = 2, 1, 0 →
				// 5, −1 → 4, so the seats are checked in the order 2, 1, 5, 4.
				playerNum = 0;
				//找不在牌桌的玩家
				//从本家左手边的玩家开始遍历
				for (int i = 1; i <= 4; i++) {
						// Empty seats and packed players are skipped, and seats with no cards are
						// not counted.
						int index = 3 - i;
						if (index <= 0) {
								index += 5;
						}				
						GameObject go = zhaJinHuaPanel.transform.FindChild ("PlayerInfo_" + index).gameObject;
						if (!go.activeSelf || go.GetComponent <PlayerInfoShow> ().packed.activeSelf) {//没人或者这个玩家已经弃牌，继续循环检测
								Debug.Log ("上家没人，继续循环检测！");
								continue;
						}	
						//当玩家有牌的时候
						if (OtherPlayerData.Instance.GetCardsByPlayer (index).Count > 0) {//在线玩家的数量
								playerNum++;//获得上家座位的ID，以便比牌使用
								// playerNum counts each dealt opponent passed and playerID keeps
								// the last one checked; the method returns true at the first of
								// them whose seen marker is on.
								playerID = go.GetComponent <PlayerInfoShow> ().PlayerID;
								//上家可以比牌
								if (go.GetComponent <PlayerInfoShow> ().seen.activeSelf) {
										Debug.Log ("上家看过牌，可以比牌！ 返回true");
										return true;
								}
						}

				}
				// Reached when no dealt opponent has seen; playerNum and playerID still hold the
				// values from the last dealt seat found.
				return false;
		}
		/// <summary>
		/// 显示或者隐藏庄标志
		/// </summary>
		/// <param name="isshow">If set to <c>true</c> isshow.</param>
		public void ShowBankerIcon (bool isshow)
		{
				// Skips SetActive when the banker icon is already in the requested state.
				if (bankerIcon.activeSelf == isshow) {
						return;
				}
				bankerIcon.SetActive (isshow);
		}
	
		/// <summary>
		/// With isshow true the local banker icon shows and every other seat's icon is cleared;
		/// with false the local icon hides and only the panel whose SeatPos equals pos shows it.
		/// </summary>
		public void UpdateBankerIcon (bool isshow, int pos)
		{
				ShowBankerIcon (isshow);
				//更改玩家庄家标识
				for (int i = 1; i <= playerInfoList.Count; i++) {
						PlayerInfoShow pis = playerInfoList [i].GetComponent <PlayerInfoShow> ();
						if (isshow && playerInfoList [i] != null) {//刷新庄标志
								pis.ShowBankerIcon (false);
						} else if (!isshow && playerInfoList [i] != null) {//刷新庄标志
								if (pis.SeatPos == pos) {
										pis.ShowBankerIcon (!isshow);
								} else {
										pis.ShowBankerIcon (isshow);
								}
						}
				}

		}

		/// <summary>
		/// 更改底池金额
		/// </summary>
		/// <param name="num">Number.</param>
		public void SetPotText (long num)
		{				
				// Stored as text; GetPotText and ChipRecycle parse this label back into an int.
				potText.text = num.ToString ();
		}

		public int GetPotText ()
		{				
				// Parses the pot label, so it must hold a plain integer.
				return int.Parse (potText.text);
		}

		//根据位置查找玩家
		public PlayerInfoShow SelectPlayerInfoByPos (int seat)
		{
				// Linear scan of the four opponent panels by server SeatPos; returns null when no
				// panel matches.
				Debug.Log ("查找服务器位置为：" + seat);
				for (int i = 1; i <= playerInfoList.Count; i++) {
						PlayerInfoShow pis = playerInfoList [i].GetComponent <PlayerInfoShow> ();						
						if (pis.SeatPos == seat) {
								return pis;
						}
				}
				return null;
		}
		//根据服务器发来的玩家ID查找玩家
		public PlayerInfoShow SelectPlayerInfoByID (int playid)
		{
				// Scans for a matching PlayerID. Returns null if none matches, and callers such as
				// LoserScreenShow use the result directly.
				for (int i = 1; i <= playerInfoList.Count; i++) {
						PlayerInfoShow pis = playerInfoList [i].GetComponent <PlayerInfoShow> ();						
						if (pis.PlayerID == playid) {
								return pis;
						}
				}
				return null;
		}
	
		//计算当前玩家数量，查找下一个游戏能够识别的ID
		int CurrentPlayerNum ()
		{
				// Counts the panels whose ID and SeatPos differ from the reset values (0 and −1)
				// that PlayerExitRoom writes.
				int num = 0;
				for (int i = 1; i <= playerInfoList.Count; i++) {
						PlayerInfoShow pis = playerInfoList [i].GetComponent <PlayerInfoShow> ();						
						if (pis.PlayerID != 0 && pis.SeatPos != -1) {
								num++;
						}
				}
				return num;
		}

		//离开房间玩家离开
		public void PlayerExitRoom (int playid)
		{
				// Resets every panel whose ID matches: it hides the panel, frees the seat and
				// shows the invite button again.
				Debug.Log ("删除离开座位玩家数据的 ID是：" + playid);
				Debug.Log ("遍历剩余玩家的数量为：" + playerInfoList.Count);
				for (int i = 1; i <= playerInfoList.Count; i++) {
						PlayerInfoShow pis = playerInfoList [i].GetComponent <PlayerInfoShow> ();												
						if (pis.PlayerID == playid) {//播放玩家离开动画
								// Restores the scale that LoserScreenShow shrinks to 0.8, so the
								// next occupant appears at normal size.
								playerInfoList [i].transform.localScale = new Vector3 (1f, 1f, 1f);
								playerInfoList [i].SetActive (false);
								// The seat number comes from the panel name, for example
								// "PlayerInfo_4" gives "4".
								string anipos = playerInfoList [i].name.Replace ("PlayerInfo_", string.Empty);
								//以便下次增加玩家
								string addplayerpos = "AddPlayer_" + anipos;
								// Removes the seat value from playerSeat;
								// OtherPlayerData.playerState for that seat, at index seat − 1, is
								// then set to 7.
								PlayerSeat.Remove (int.Parse (anipos));
								//更改玩家状态为默认
								OtherPlayerData.Instance.playerState [int.Parse (anipos) - 1] = 7;
								//显示添加玩家的按钮
								zhaJinHuaPanel.transform.FindChild (addplayerpos).gameObject.SetActive (true);
								//重置ID为-1，下次使用
								pis.PlayerID = 0;
								// With PlayerID 0 and SeatPos −1, the lookups and CurrentPlayerNum
								// no longer match this panel.
								pis.SeatPos = -1;																							
						}
				}
		}

		public void PlayerExitRoom_wait (int id)
		{
				// Delays the exit by four seconds, through WaitPlayerExitRoom, so end-of-round
				// animations can finish on the panel first.
				StartCoroutine ("WaitPlayerExitRoom", id);
		}

		IEnumerator WaitPlayerExitRoom (int id)
		{
				Debug.Log ("等待删除离开座位玩家数据");
				yield return new WaitForSeconds (4f);
			
				PlayerExitRoom (id);
		}
		//点击看牌按钮
		void SeeButtonClick (GameObject go)
		{
				// Only sends the request and plays the sound; the cards are turned over later,
				// when See is called.
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
			
				NetClient.Instance.SendSeeCards (PlayerData.Instance.GameID);
			
				AudioSourceManager.Instance.PlaySounds ("Check", Common.userSateId);

		}

		void TalkButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				ChatPanel.instance.OpenChatPanel ();
	
		}

		void BlindButtonClick (GameObject go)
		{
				// In all-in mode a separate all-in message is sent instead of a chaal.
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				//判断是否血拼区域
				if (isAllIn) {//点击allin
						NetClient.Instance.SendAllIn ();
				} else {	
						// betType records whether the last own bet was a chaal (1) or a raise (2).
						// ChipsAnimation reads it to pick which label to show.
						betType = 1;//点击chaal
						NetClient.Instance.SendChaalCards (betType);
				}
		}

		void AddButtonClick (GameObject go)
		{
				// The raise amount is read back from its label; if the player's gold does not
				// cover it, nothing is sent.
				int raise = int.Parse (raiseLabel.text);
				if (raise <= PlayerData.Instance.GoldNum) {
						betType = 2;
						NetClient.Instance.SendChaalCards (betType);	
				}
		}

		/// <summary>
		/// 按钮上显示的筹码数量，下注按钮坐下筹码金额根据玩家下注改变
		/// </summary>
		public void ShowAddChipsCount (int chips)
		{
				// chips is the current chaal stake. The ceiling is maxChipsNum, halved while the
				// player has not seen.
				int maxlimint = maxChipsNum;
				if (!PlayerData.Instance.IsSeen) {
						maxlimint = maxChipsNum / 2;
				}
			
				// For example, with a ceiling of 6400: chips 2000 gives chaal 2000 and raise 4000;
				// chips 4000 gives raise 6400 with raise disabled, because 8000 is over the
				// ceiling; chips 7000 caps both labels at 6400.
				if (chips <= maxlimint) {
						chaalLabel.text = chips + "";
						if (chips * 2 > maxlimint) {					
								raiseLabel.text = maxlimint + "";
								raiseButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;													
								raiseButton.GetComponent <BoxCollider> ().enabled = false;
						} else {
								raiseLabel.text = (chips * 2) + "";
								raiseButton.GetComponent <UIButton> ().state = UIButtonColor.State.Normal;								
								raiseButton.GetComponent <BoxCollider> ().enabled = true;
						}
				} else {
						chaalLabel.text = maxlimint + "";
						raiseLabel.text = maxlimint + "";
						raiseButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;						
						raiseButton.GetComponent <BoxCollider> ().enabled = false;		
				}
				// Repeats the all-in check from ShowHandleCol, so a stake change while the bar is
				// open can still switch it into all-in mode.
				int allInLimit = Common.chipsStart * 2;
				if (PlayerData.Instance.IsSeen) {
						allInLimit = Common.chipsStart * 4;
				}
			
				if (PlayerData.Instance.GoldNum <= allInLimit) {
						Debug.LogWarning ("开启血拼状态   " + Common.chipsStart + "      " + allInLimit + "       " + PlayerData.Instance.GoldNum);
						allInBox.SetActive (true);
						chaalBox.SetActive (false);
						showButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;
						isCouldShow = false;
						isAllIn = true;
						raiseButton.GetComponent <UIButton> ().state = UIButtonColor.State.Disabled;						
						raiseButton.GetComponent <BoxCollider> ().enabled = false;	
				}
		}

		public void UserHaveGold (float time = 0)
		{
				// Started by name, with the delay in seconds passed as the argument; 0 updates on
				// the next frame.
				StartCoroutine ("UpdateUserChips", time);
		}

		IEnumerator UpdateUserChips (float time)
		{
				yield return new WaitForSeconds (time);
				chipsCount.text = PlayerData.Instance.GoldNum + "";
				// Below 1000 gold, and only when not all-in, the relief-fund panel opens.
				if (PlayerData.Instance.GoldNum < 1000 && !isAllIn) {
						Debug.Log ("玩家筹码少于1000，领取救济金");
						FundInGamePanelManager.Instance.OpenFundPanel (); 
				}
		}

		/// <summary>
		/// 点击比牌按钮
		/// </summary>
		/// <param name="go">Go.</param>
		void ShowButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				// isCouldShow comes from the last ShowHandleCol or ShowAddChipsCount; while it is
				// false the click only plays the sound.
				if (!isCouldShow) {
						return;
				}
				// With more than two card sets, CouldShow runs again to refresh playerID before
				// sending; with fewer, the playerID from the last scan is used.
				int havecardsnum = OtherPlayerData.Instance.HaveCardsNum ();
				if (havecardsnum > 2) {
						if (!CouldShow ()) {
								return;
						}
				}

				Debug.Log ("点击比牌按钮");
				//判断筹码不少于比牌筹码数目
		
				if (PlayerData.Instance.GoldNum >= Common.chipsStart) {
						NetClient.Instance.SendShowCards (playerID);
						MyNetWork.isShowCard = true;
				} else {
						RoomTipsPanelManager.Instance.OpenRoomTipsPanel (LanguageData.LanguageWorked ["ChipsLessTips"]);
				}
						
		}
		/// <summary>
		/// 弃牌按钮点击事件
		/// </summary>
		/// <param name="go">Go.</param>
		void PackButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				// Only flags the action and sends the fold; the table changes when
				// UpdatePackedShow is called.
				Common.isPlayed = true;
				NetClient.Instance.SendQuitCards (PlayerData.Instance.GameID);
		}

		/// <summary>
		/// ///点击弃牌按钮
		/// </summary>
		public void UpdatePackedShow ()
		{
				// Applies a local fold: it hides the see button and the bar, shows the packed
				// overlay, dims the panel, stops the timer and destroys the local cards.
				Debug.Log ("玩家弃牌.....");
				if (seeButton.activeSelf) {
						seeButton.SetActive (false);
				}				
				userPacked.SetActive (true);
				ShowHandleCol (false);
				player_3.GetComponent <UISprite> ().alpha = 0.6f;
				EndCountDown ();
				DeleteUserCards (Common.userSateId);
		}

		public void LoserScreenShow (int id)
		{
				// Dims the loser's panel and shrinks it to 0.8; PlayerExitRoom restores the scale.
				SelectPlayerInfoByID (id).transform.GetComponent <UISprite> ().alpha = 0.6f;
				SelectPlayerInfoByID (id).transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		}

		void StoreButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				StorePanelManager.Instance.OpenStorePanel (3);
		}

		void GameInfoButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				GameInfoPanelManager.Instance.OpenInfoPanel ();
		}

		#region 发牌动画

		/// <summary>
		/// 设置要显示动画的玩家和牌序列.
		/// </summary>
		/// <param name="playernumber">Playernumber.</param>
		/// <param name="isLookOn">If set to <c>true</c> is look on.</param>
		void AddCardInTable (int playernumber, bool isLookOn)
		{
				// Clearing needPokerList and hiding the tips happen for spectators too; only a
				// seated player gets the deal.
				needPokerList.Clear ();
				SetBeginTipsShow (false);
				if (!isLookOn) {
						//循环遍历玩家列表，做"有"牌玩家的动画
						for (int i = 0; i < OtherPlayerData.Instance.playerState.Length; i++) {//第几个玩家							
								// A seat is dealt only if it is in playerSeat and its playerState
								// at index seat − 1 is 1; seats are stored 1-based.
								if (PlayerSeat.Contains (i + 1) && OtherPlayerData.Instance.playerState [i] == 1) {
										needPokerList.Add (i + 1);//从第一个玩家开始的玩家ID	
								}
						}
						CreateCardsFromPlayerNum ();
						// The fly-in starts 1.2 s after the cards are created, through
						// SetPokerToPos.
						Invoke ("SetPokerToPos", 1.2f);
				}

		}

		public void CreateCardsForLooking (int seatid)
		{
				// Lays three face cards at a seat without animation; depths are offset by 1, 4 and
				// 7 so later cards draw on top.
				for (int i = 1; i <= 3; i++) {
						GameObject card = NGUITools.AddChild (animBox, pokerCard_U);
						card.name = "card_" + seatid + "_" + i;
						card.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
						SetPoke (card, i + (i - 1) * 2);
						Vector3 startpos = Common.cardPosition [seatid];
						// x steps 15 per card, y drops 2 for the first and third cards (i % 2 *
						// 2), and the tilt runs 15°, 0° and −15°.
						card.transform.localPosition = new Vector3 (startpos.x + (i - 1) * 15, startpos.y - i % 2 * 2, startpos.z);
						card.transform.Rotate (new Vector3 (0, 0, 30 - i * 15), Space.Self);
						Debug.Log ("手牌角度：" + card.transform.rotation);
						OtherPlayerData.Instance.AddCardsFromPos (seatid, card.gameObject);


				}

		}

		/// <summary>
		/// Creates needPokerList.Count × 3 cards named card_1 upward, all starting at (0, 50) and
		/// assigned round-robin to seats.
		/// </summary>
		void CreateCardsFromPlayerNum ()
		{
				//播放卡牌动画
				for (int i = 1; i <= needPokerList.Count * 3; i++) {	
						GameObject card = NGUITools.AddChild (animBox, pokerCard_U);
						card.name = "card_" + i;
						card.transform.localPosition = new Vector3 (0, 50, 0);
						card.transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
						SetPoke (card, i);
						// Card i goes to seat needPokerList[(i mod n) − 1], where a remainder of 0
						// means n. With n = 3, cards 1, 2, 3 go to the first, second and third
						// seats and card 4 goes back to the first.
						int index = i % needPokerList.Count;
						if (index == 0) {
								index = needPokerList.Count;
						}
						OtherPlayerData.Instance.AddCardsFromPos (needPokerList [index - 1], card.gameObject);
				}
		}

		//添加动画手牌
		void SetPokerToPos ()
		{
				StartCoroutine (WaitAnPrint (0.3f));
		}

		IEnumerator WaitAnPrint (float waitTime)
		{
				// This local count shadows the playerNum field. pos is the seat slot and between
				// is the card's index within that seat's hand.
				int playerNum = needPokerList.Count;															
				for (int i = 1; i <= playerNum * 3; i++) {				
						// For n = 3, card i = 7 gives pos 1 and between 2; i = 6 gives pos 0,
						// changed to 3, and between 2 − 1 = 1.
						int pos = i % playerNum;								
						int between = i / playerNum;						
						if (pos == 0) {
								pos = playerNum;
								between--;
						}
						List<GameObject> cardList = OtherPlayerData.Instance.GetCardsByPlayer (needPokerList [pos - 1]);
						if (cardList.Count < 1) {
								continue;
						}						
						string cardname = "card_" + i;
						GameObject cardobj = animBox.transform.FindChild (cardname).gameObject;//这里获取的是子物体
						if (cardobj == null) {
								continue;
						}
						TweenPosition card = cardobj.GetComponent <TweenPosition> ();
						TweenRotation cardRotation = cardobj.GetComponent <TweenRotation> ();
						card.from = card.transform.localPosition;
						card.to = Common.cardPosition [needPokerList [pos - 1]];
						// The local player's cards grow to full size and spread 30 apart, while
						// other seats' cards stay small and spread 15 apart.
						if (OtherPlayerData.Instance.PlayerCards_3.Contains (cardobj)) {
								cardobj.transform.localScale = new Vector3 (1, 1, 1);
								card.to.x = Common.cardPosition [needPokerList [pos - 1]].x + between * 30;
						} else {
								card.to.x = Common.cardPosition [needPokerList [pos - 1]].x + between * 15;
						}
						// The spin targets give the final tilts: 375 ends at 15°, 360 ends flat
						// and 705 ends at −15° after the extra turns.
						if (between == 0) {
								cardRotation.to.z = 375;
								card.to.y = Common.cardPosition [needPokerList [pos - 1]].y - 2;
						} else if (between == 2) {
								cardRotation.to.z = 705;
								card.to.y = Common.cardPosition [needPokerList [pos - 1]].y - 3;
								if (OtherPlayerData.Instance.PlayerCards_3.Contains (cardobj)) {
										card.to.y = Common.cardPosition [needPokerList [pos - 1]].y - 5;
								}
						} else {
								cardRotation.to.z = 360;
						}
						card.PlayForward ();
						cardRotation.PlayForward ();
						// One card is launched every waitTime seconds, so a full deal takes about
						// n × 3 × 0.3 s.
						yield return new WaitForSeconds (waitTime);				
				}
		}

		#endregion

		/// <summary>
		/// 观战者，显示桌兄玩家的状态
		/// </summary>
		public void UpdateShow ()
		{				
				// With isLookOn true, AddCardInTable only clears needPokerList and hides the tips;
				// nothing is dealt.
				AddCardInTable (playerSeat.Count, true);
				foreach (KeyValuePair<int, int> item in OtherPlayerData.Instance.playerStateEnterRoom) {
						// Slot 3 is the local player's own; the others have their seat panels.
						if (item.Key == 3) {
								seeButton.SetActive (false);
						} else {
								// States 1 to 3 change nothing. 4 shows the Seen marker, 5 removes
								// the cards and shows Packed, 6 removes the cards, and any other
								// value removes the cards.
								switch (item.Value) {
								case 1:
										break;
								case 2:
										break;
								case 3:
										break;
								case 4://看牌
										// playerInfoList_ID is keyed by seat minus one, so key 4
										// reaches the PlayerInfo_4 panel.
										playerInfoList_ID [item.Key - 1].transform.FindChild ("Seen").gameObject.SetActive (true);
										break;
								case 5://弃牌
										Debug.Log ("旁观者界面   弃牌 ");
										DeleteUserCards (item.Key);
										playerInfoList_ID [item.Key - 1].transform.FindChild ("Packed").gameObject.SetActive (true);
										break;
								case 6://输了
										Debug.Log ("旁观者界面   输牌 ");
										DeleteUserCards (item.Key);
										break;
								default:
										Debug.Log ("旁观者界面   状态是1 ");
										DeleteUserCards (item.Key);
										break;
								}
						} 



				}

		}

		/// <summary>
		/// 上一局玩家获得胜利，发牌的时候后显示牌，延时删除上一局的那个玩家
		/// </summary>
		/// <param name="seat">Seatid.</param>
		public void ClearCard (int seat)
		{
				// Delays the cleanup by three seconds through ClearCardFromSeat, so the previous
				// winner's cards stay visible during the new deal.
				StartCoroutine ("ClearCardFromSeat", seat);
		}

		IEnumerator ClearCardFromSeat (int seatid)
		{
				yield return new WaitForSeconds (3f);
				DeleteUserCards (seatid);
		}

		/// <summary>
		///  开启游戏规则提示字符
		/// </summary>
		public void ShowRoleImage ()
		{
				// Slides the rule box to the rule point only when it is hidden; RoleButton slides
				// it back.
				if (!isShowRole) {
						tweenRole.to = rulePoint.transform.localPosition;
						tweenRole.PlayForward ();
						isShowRole = true;
				}
		}

		/// <summary>
		/// 点击右上角菜单按钮
		/// </summary>
		/// <param name="go">Go.</param>
		void MenuButtonClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				// Marks password-room re-entry while a private room is shown, then opens the
				// handle panel.
				if (roomIDBox.activeSelf) {
						Common.isChangeRoom = 4;
				}
				HandlePanelManager.Instance.OpenHandlePanel ();
		}

		//关闭ZhaJinHuaPanel
		void CloseZhaJinHuaPanel ()
		{
				zhaJinHuaPanel.SetActive (false);
		}

		//打开ZhaJinHuaPanel
		void OpenZhaJinHuaPanel ()
		{
				zhaJinHuaPanel.SetActive (true);
		}

		//修改状态机
		public void RoomStateChanged (int data)
		{
				// Ignored unless the active scene is named "GameScene", so states arriving during
				// other scenes are dropped.
				if (SceneManager.GetActiveScene ().name != "GameScene") {
						return;
				}
				switch (data) {     
				// Waiting: each seated player's state becomes 0, and m_isGame is set false before
				// UpdateGameShow so the clearing runs.
				case 0://有人经过，游戏等待中
						Common.isAddPlayer = true;
						SetBeginTipsShow (true, Common.waitPlayerTips);
						for (int i = 0; i < playerSeat.Count; i++) {
								int seatid = playerSeat [i];
								OtherPlayerData.Instance.playerState [seatid - 1] = 0; //修改本地玩家状态  即将开始
						}
						m_isGame = false;
						UpdateGameShow ();
						potText.text = "0";
						break;
				// Countdown to start: a five-second counter is shown, the round count is reset,
				// and the seated players' states become 1, which AddCardInTable later checks.
				case 1://游戏匹配中，准备开始
						Debug.Log ("1  玩家状态playerState[2]=== " + OtherPlayerData.Instance.playerState [2]);
						Common.isAddPlayer = true;
						StartBeginCD (5);
						SetBeginTipsShow (true, Common.beginWaitTips);			
						PlayerData.Instance.PlayRoundNum = 0;
						roundsNum.text = "0";
						userPacked.SetActive (false);
						ShowHandleCol (false);				        		
						for (int i = 0; i < playerSeat.Count; i++) {
								int seatid = playerSeat [i];
								OtherPlayerData.Instance.playerState [seatid - 1] = 1; //修改本地玩家状态  开始
						}
						m_isGame = false;
						UpdateGameShow ();
						potText.text = "0";				        		
						AudioSourceManager.Instance.PlaySounds ("Get ready", Common.userSateId);
						break;
				// playerState[2] is seat 3, the local player; a value of 7 skips the deal and is
				// changed to 2 instead.
				case 2://添加筹码 开始
						Common.isAddPlayer = false;
						Debug.Log ("2   玩家状态playerState[2]=== " + OtherPlayerData.Instance.playerState [2]);
						if (OtherPlayerData.Instance.playerState [2] != 7) {
								AddCardInTable (playerSeat.Count, false);
						} else {
								OtherPlayerData.Instance.playerState [2] = 2;		
						}            		
						break;
				// Game running: the see button appears only when the local state is neither 7 nor
				// 2, meaning this client took part in the deal.
				case 3://游戏进行中
						m_isGame = true;
						Debug.Log ("3   玩家状态playerState[2]=== " + OtherPlayerData.Instance.playerState [2]);
						if (OtherPlayerData.Instance.playerState [2] != 7) {	
								if (OtherPlayerData.Instance.playerState [2] != 2) {//观战回来玩家没有发牌
										UserShowViewInit ();//有新的玩家加入的时候再显示页面状态
								}		
						}								
						break;
				default:
						break;
				}
		
		}
	
		//发牌结束显示玩家页面.显示玩家
		public void UserShowViewInit ()
		{		
				// Resets IsSeen so that the blind limits apply in ShowAddChipsCount and
				// ShowHandleCol.
				Debug.Log ("发牌结束，初始化玩家界面");
				seeButton.SetActive (true);
				PlayerData.Instance.IsSeen = false;

		}

		//清空玩家当前牌
		public void DeleteUserCards (int seatid)
		{
				// Destroys the seat's card objects and clears its list in OtherPlayerData; an
				// empty list leaves everything as it is.
				List<GameObject> cardList = OtherPlayerData.Instance.GetCardsByPlayer (seatid);
				if (cardList.Count > 0) {							
						for (int i = 0; i < cardList.Count; i++) {
								Destroy (cardList [i]);						
						}
						OtherPlayerData.Instance.ClearCardsFromPos (seatid);
				}
		}

		//比牌 胜利玩家显示比牌玩家牌
		public void ShowPlayerCardsWithClientId (int[] list)
		{
				// Reveals the winner's hand only when WinSeatId is a real seat and exactly three
				// card objects are held for it.
				if (winSeatId < 6) {
						List<GameObject> cardList = OtherPlayerData.Instance.GetCardsByPlayer (WinSeatId);
						if (cardList != null && cardList.Count == 3) {
								for (int i = 0; i < cardList.Count; i++) {
										// Each card code has 1000 subtracted. The tens give the
										// rank and the units give the suit. Worked example: 1034
										// gives rank 3 and suit 4. The list must have at least
										// three entries.
										int rank = (list [i] - 1000) / 10;
										int suit = (list [i] - 1000) % 10;
										if (cardList [i] != null) {
												cardList [i].GetComponent <PokerItem> ().SeePoker (rank, suit);
												// Restores full size for the revealed cards, which
												// may have been dealt at half scale.
												cardList [i].transform.localScale = new Vector3 (1, 1, 0f);

										}				
								}
						}
						seeButton.SetActive (false);//说明是失败者显示胜利者的牌（需求）					
						// The pot split runs three seconds after the reveal, through ChipRecycle.
						Invoke ("ChipRecycle", 3.0f);
				}
		}

		public void UpdateGameShow ()
		{
				// Does nothing during a running game; otherwise clears each occupied seat and then
				// the chip sprites.
				if (m_isGame) {
						return;
				}
				if (playerSeat.Count > 0) {
						for (int i = 0; i < playerSeat.Count; i++) {															
								ClearPlayerShow (playerSeat [i]);								
						}
						ClearChips ();
				}			
		}

		public void ClearPlayerShow (int i)
		{
				// Seat 3 resets the local state (cards, timer, show target, seen flag); other
				// seats delegate to their PlayerInfoShow.
				if (i == 3) {//本身状态的清理			
						seeButton.SetActive (false);
						ShowHandleCol (false);
						userPacked.SetActive (false);
						DeleteUserCards (Common.userSateId);
						EndCountDown ();
						// Turns off the UIButton component itself rather than its collider;
						// ShowHandleCol later sets only its state.
						showButton.GetComponent <UIButton> ().enabled = false;
						showButtonSprite.spriteName = "Sideshow";						
						player_3.GetComponent <UISprite> ().alpha = 1f;
						playerID = 0;
						playerNum = 0;
						isCouldShow = false;
						PlayerData.Instance.IsSeen = false;
				} else {
						zhaJinHuaPanel.transform.FindChild ("PlayerInfo_" + i).GetComponent <PlayerInfoShow> ().UpdatePlayerShow ();
				}
		}

		public void WinTheGame (int seatid)
		{				
				// Stops the winner's turn timer, either the local countdown and bar or the seat
				// panel's own timer.
				if (seatid == 3) {
						ShowHandleCol (false);
						EndCountDown ();
				} else {
						zhaJinHuaPanel.transform.FindChild ("PlayerInfo_" + seatid).GetComponent <PlayerInfoShow> ().EndCD ();
				}
		}

		void RequestPlayerInfo (GameObject go)
		{
				// The clicked panel's name gives the seat number, and the seat leads to the player
				// ID, the full info and the head texture.
				string seatPos = go.name.Replace ("PlayerInfo_", string.Empty);

				//得到信息对方信息展示在我的界面上
				PlayerInfo playerSeat_acceptInfo = PlayerData.Instance.GetPlayerInfoBySeateid (int.Parse (seatPos));
				int playerId_accountInfo = playerSeat_acceptInfo.id;//当前玩家的ID 从已知的玩家座位得到
				PlayerInfo accountInfo = PlayerData.Instance.GetPlayerInfo (playerId_accountInfo);//得到玩家的所有其他信息		
				// The texture comes from the panel whose SeatPos equals the player's server seat.
				Texture playerTexture = SelectPlayerInfoByPos (accountInfo.seatid).HeadImg.mainTexture;
				Debug.Log ("点击的游戏玩家id是：" + playerId_accountInfo + "   座位id是：" + seatPos);
				ProFilePanelManager.Instance.OpenProFilePanel_Other (accountInfo, playerTexture);						
		}

		void RequestPlayerInfo_self (GameObject go)
		{
				// Opens the profile panel with the local player's own info and head texture.
				PlayerInfo myinfo = PlayerData.Instance.GetPlayerInfo (PlayerData.Instance.GameID);
				ProFilePanelManager.Instance.OpenProFilePanel_Mian (myinfo, UIManager.Instance.MianHead);
		}

		void Start ()
		{	
				// Runs after every Awake, so all cached widgets exist when the table is first
				// reset.
				InitPanelInfo ();
				// If a reward is already claimable when the table opens, ShowTime is called at
				// once so the label shows the reward amount.
				if (Common.canGetReward) {
						ShowTime ("可以领取奖励");
				}
		}

		public void UpdateClientPlayer (PlayerInfo data)
		{
				// Adds the seat and re-sorts, so playerSeat stays in ascending order for the deal
				// and clear loops.
				playerSeat.Add (data.clientid);
				//增加排序方法，方便寻找除本家之外的  右手边玩家
				if (playerSeat.Count > 0) {
						playerSeat.Sort ();
				}
				switch (data.clientid) {				
				case 1:
						addPlayer_1.SetActive (false);
						player_1.SetActive (true);
						player_1.transform.GetComponent <PlayerInfoShow> ().UpdatePlayerInfo (data);
						break;
				case 2:
						addPlayer_2.SetActive (false);
						player_2.SetActive (true);
						player_2.transform.GetComponent <PlayerInfoShow> ().UpdatePlayerInfo (data);
						break;
				// The local seat has no PlayerInfoShow panel; only its chip label is refreshed.
				case 3:
						chipsCount.text = data.gold + "";				
						break;
				case 4:
						addPlayer_4.SetActive (false);
						player_4.SetActive (true);
						player_4.transform.GetComponent <PlayerInfoShow> ().UpdatePlayerInfo (data);
						break;
				case 5:
						addPlayer_5.SetActive (false);
						player_5.SetActive (true);
						player_5.transform.GetComponent <PlayerInfoShow> ().UpdatePlayerInfo (data);
						break;
				default:
						break;
				}
		}

		void UpdatePlayerInfo ()
		{
				// Feeds every room member already known to PlayerData through UpdateClientPlayer.
				int infocount = PlayerData.Instance.PlayerInfoInRoom.Count;
				if (infocount > 0) {
						for (int i = 0; i < infocount; i++) {	
								PlayerInfo info = PlayerData.Instance.PlayerInfoInRoom [i];												
								UpdateClientPlayer (info);
						}
				}
		}

		public void DeleteSeatID (int id)
		{//根据座位 ID删除 seatid 在屏幕上位置  这不是服务器规定座位
				Debug.Log ("退出游戏的玩家座位屏幕位置为：" + id);
				// Seats still waiting are removed from the wait list first; otherwise the seat
				// value is removed from playerSeat.
				if (playerSeat_wait.Count > 0 && playerSeat_wait.Contains (id)) {//当服务器的消息先过来，播放过动画
						playerSeat_wait.Remove (id);
				} else {
						Debug.Log ("删除座位屏幕位置为：" + id);
						playerSeat.Remove (id);		
				}
		}

		void AddSeatID ()
		{
				// Appends every waiting seat to playerSeat; the wait list is neither cleared nor
				// sorted here.
				if (playerSeat_wait.Count > 0) {
						for (int i = 0; i < playerSeat_wait.Count; i++) {
								playerSeat.Add (playerSeat_wait [i]);
						}
				}
		}

		public void ClearSeatList (int seatid)
		{
				// Removes the seat from playerSeat if present, or else from the wait list, one
				// entry at most.
				if (playerSeat.Contains (seatid)) {
						playerSeat.Remove (seatid);
						Debug.Log ("删除playerSeat中的 位置为： " + seatid);
				} else if (playerSeat_wait.Contains (seatid)) {
						playerSeat_wait.Remove (seatid);
				}
		}

		IEnumerator WaitClaerSeat (int seatid)
		{
				// Clears the seat after three seconds.
				yield return new WaitForSeconds (3f);
				ClearSeatList (seatid);
		}

		public void ClearSeatList_Wait (int seatid)
		{
				// Started by name with the seat as its argument.
				StartCoroutine ("WaitClaerSeat", seatid);
		}

		//自己开始倒计时
		public void StartCountDown ()
		{
				Debug.Log ("玩家自己出牌。");
				// Shows a full ring and starts the timer; Update shrinks the fill and closes the
				// bar when Common.countDown runs out.
				countDownBg.SetActive (true);
				startCDTime = 0;
				countDownBg.GetComponent <UISprite> ().fillAmount = 1;
				isStartCD = true;
	
		}

		public void EndCountDown ()
		{
				// Disarms the timer before hiding the ring, so Update stops changing its fill.
				isStartCD = false;
				countDownBg.SetActive (false);
		}

		public void SetBeginTipsShow (bool istrue, string str = "")
		{
				// The text is set even when hiding, so calling with false also clears the old
				// message.
				tipsText.text = str;
				tipsSecond.SetActive (istrue);
				if (!istrue) {
						return;
				}
				// The countdown number is hidden only for this exact waiting text; any other
				// message keeps it visible.
				if (str == "Waiting for other players to join") {
						tipsCDText.gameObject.SetActive (false);
				} else {
						tipsCDText.gameObject.SetActive (true);
				}
		}

		public void UpdateRequestCol (bool istrue, int playerid = 0)
		{
				Debug.Log ("弹出比牌请求界面");
				// Skips repeat calls so the request bar's tween is not replayed.
				if (isShowRequestCol == istrue) {
						return;
				}
				if (istrue) {
						// An unknown player ID shows a placeholder name; a known one shows the
						// nickname.
						if (PlayerData.Instance.GetPlayerInfo (playerid) == null) {
								askingName.text = "  **  ";
						}	
						PlayerInfo player = PlayerData.Instance.GetPlayerInfo (playerid);
						if (player != null) {
								askingName.text = player.nickName;
						}
						requestCol.transform.GetComponent <TweenPosition> ().PlayForward ();
				} else {
						requestCol.transform.GetComponent <TweenPosition> ().PlayReverse ();
				}
				isShowRequestCol = istrue;
		}

		void AgreeButtonOnClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				// 1 is the agree result and 2 the refuse result for the pending show request.
				NetClient.Instance.SendShowCardResult (1);//发送同意请求的消息
		}

		void DisAgreeButtonOnClick (GameObject go)
		{
				AudioSourceManager.Instance.PlayEffectSound ("CommonConfirm");
				NetClient.Instance.SendShowCardResult (2);//发送拒绝请求的消息
		}

		//播放赢牌动画
		public void ShowTheWinnerFlash (int seatid)
		{
				PlayWinnerAnimation (seatid);
		}

		public void StartBeginCD (int cdtime)
		{
				// For 5, the label counts 5, 4, 3, 2, 1, 0 once a second, then clears and hides
				// the tips after about five seconds.
				tipsCDText.text = cdtime.ToString ();
				tipsSecond.SetActive (true);
				StartCoroutine ("CountDownBegin", cdtime);
		}

		IEnumerator CountDownBegin (int num)
		{
				while (num > 0) {	
						yield return new WaitForSeconds (1);
						num--;
						tipsCDText.text = num + "";
				}
				tipsCDText.text = string.Empty;
				tipsSecond.SetActive (false);
		}

		//点击得到服务器看牌指示
		public void See (int id, int[] arr)
		{
				// After the cards are turned, the stake doubles, so a chaal of 400 becomes
				// ShowAddChipsCount(800).
				SetCardShow (id, arr);
				int chips = int.Parse (chaalLabel.text);
				ShowAddChipsCount (chips * 2);

		}
		//阅读羊皮卷牌
		void SetCardShow (int id, int[] arr)
		{
				// Turns over every card held for the seat using the existing card-code split; arr
				// must have as many entries as the seat has cards.
				List<GameObject> uc = OtherPlayerData.Instance.GetCardsByPlayer (id);
				for (int i = 0; i < uc.Count; i++) {
						int rank = (arr [i] - 1000) / 10;
						int suit = (arr [i] - 1000) % 10;
						uc [i].transform.GetComponent <PokerItem> ().SeePoker (rank, suit);
				}
				seeButton.SetActive (false);//说明玩家已经阅读过了
		}

		public void ShowUserCardsOnOver ()
		{
				// Skipped when the local state is 7; otherwise it rebuilds three local cards at
				// the saved positions with depths 3, 6 and 9.
				if (OtherPlayerData.Instance.playerState [2] == 7) {
						return;
				} else {				
						for (int i = 1; i <= 3; i++) {
								GameObject card = NGUITools.AddChild (animBox, pokerCard_U);
								card.name = "card_" + i;
								card.transform.localPosition = PlayerData.Instance.MyCardsPositons [i - 1];
								card.transform.localEulerAngles = new Vector3 (0, 0, 30 - i * 15);
								SetPoke (card, i * 3);
								OtherPlayerData.Instance.PlayerCards_3.Add (card);
						}
				}
		}
		//比牌阅读失败牌组  对方的牌全部显示动画
		public void ShowLoserCardsOnOver (int seatid, int[] arr)
		{				
				// Builds three cards only when the seat holds none, then turns over whatever cards
				// the seat now holds.
				List<GameObject> uc = OtherPlayerData.Instance.GetCardsByPlayer (seatid);
				if (uc.Count < 1) {			
						Vector3 startpos = Common.cardPosition [seatid];						
						// Seats 1 and 2 start 20 units further left.
						if (seatid == 2 || seatid == 1) {
								startpos.x -= 20;
						}
						for (int i = 1; i <= 3; i++) {
								GameObject card = NGUITools.AddChild (animBox, pokerCard_U);
								card.name = "card_" + i;
								card.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
								// The y offsets add up: −2 for the first card, back to the base
								// for the second, and base − 5 for the third; x goes to start +
								// 20, 40 and 60.
								if (i == 1) {
										startpos.y -= 2;
								} else if (i == 2) {
										startpos.y += 2;
								} else if (i == 3) {
										startpos.y -= 5;
								}
								card.transform.localPosition = new Vector3 (startpos.x + i * 20, startpos.y,startpos.z);
								card.transform.localEulerAngles = new Vector3 (0, 0, 30 - i * 15);
								SetPoke (card, i * 3);
								uc.Add (card);
						}						
				}
				for (int i = 0; i < uc.Count; i++) {
						int rank = (arr [i] - 1000) / 10;
						int suit = (arr [i] - 1000) % 10;
						uc [i].transform.GetComponent <PokerItem> ().SeePoker (rank, suit);
				}

		}

		/// <summary>
		/// Sets the poke.
		/// </summary>
		public void SetPoke (GameObject go, int depthOffset)
		{			
				// Adds the offset to the card sprite and to its first three children, so the
				// prefab needs at least three child sprites; higher offsets draw on top.
				go.GetComponent <UISprite> ().depth += depthOffset;
				go.transform.GetChild (0).GetComponent <UISprite> ().depth += depthOffset;
				go.transform.GetChild (1).GetComponent <UISprite> ().depth += depthOffset;
				go.transform.GetChild (2).GetComponent <UISprite> ().depth += depthOffset;
		}

		//胜利动画，通过数字判断谁赢，获得相应玩家的位置
		public void PlayWinnerAnimation (int seatid)
		{
				// While isSwitch is set nothing plays, not even the sound.
				if (isSwitch) {
						return;
				}
				AudioSourceManager.Instance.PlayEffectSound ("Win");
				// Places the winner effect 10 units left of the seat's panel; a seat outside 1 to
				// 5 leaves the last position.
				switch (seatid) {
				case 1:
						winner.transform.localPosition = player_1.transform.localPosition - new Vector3 (10, 0f, 0f);
						break;
				case 2:
						winner.transform.localPosition = player_2.transform.localPosition - new Vector3 (10, 0f, 0f);
						break;
				case 3:
						winner.transform.localPosition = player_3.transform.localPosition - new Vector3 (10, 0f, 0f);
						break;
				case 4:
						winner.transform.localPosition = player_4.transform.localPosition - new Vector3 (10, 0f, 0f);
						break;
				case 5:
						winner.transform.localPosition = player_5.transform.localPosition - new Vector3 (10, 0f, 0f);
						break;
				default:
						break;
				}

				// Both the fade tween and the frame animation are restarted, so repeated wins
				// replay from the first frame.
				winner.SetActive (true);
				winner.transform.GetChild (0).transform.GetComponent <TweenAlpha> ().ResetToBeginning ();
				winner.GetComponent<mySpriteAnimation>().ResetToBeginning ();
		}

		/// <summary>
		/// 显示聊天框
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="content">Content.</param>
		public void ShowChat (int id, string content)
		{
				// id is a seat from 1 to 5; child 1 of the bubble holds the text label. Each call
				// starts its own three-second close.
				chats [id - 1].SetActive (true);
				chats [id - 1].transform.GetChild (1).transform.GetComponent <UILabel> ().text = content;
				StartCoroutine (CloseChat (id));
		}

		/// <summary>
		/// 获取ChatPanel中 talkButton
		/// </summary>
		/// <returns>The talk button.</returns>
		public GameObject getTalkButton ()
		{
				return talkButton;
		}

		IEnumerator CloseChat (int id)
		{
				yield return new WaitForSeconds (3f);
				chats [id - 1].SetActive (false);
				// When the closed bubble is the local player's, the talk button's collider is
				// turned back on.
				if (id == Common.userSateId) {
						talkButton.GetComponent <BoxCollider> ().enabled = true;
				}
		}

		//道具动画
		public void ShowGiftAnimation (int seatid_1, int seatid_2, int prop)
		{//发送者和被送者
				// Props 1 to 6 each have a projectile, a name and a sound; any other value reaches
				// the empty-ID return before anything is created.
				if (isSwitch) {
						return;
				}
				string giftId = string.Empty;
				string soundsName;//动画bgms
				GameObject giftobj = gift_egg;
				switch (prop) {				
				case 1:
						giftId = "rose";
						giftobj = gift_rose;
						soundsName = "ASrose";
						break;
				case 2:
						giftId = "egg";
						giftobj = gift_egg;
						soundsName = "ASegg";
						break;
				case 3:
						giftId = "pb";
						giftobj = gift_pb;
						soundsName = "ASbeer";
						break;
				case 4:
						giftId = "fz";
						giftobj = gift_fz;
						soundsName = "ASfeizao";
						break;
				case 5:
						giftId = "hc";
						giftobj = gift_hc;
						soundsName = "ASkouhong";
						break;
				case 6:
						giftId = "xhs";
						giftobj = gift_xhs;
						soundsName = "ASfanqie";
						break;
				default:
						giftId = string.Empty;
						giftobj = gift_egg;
						soundsName = "ASegg";
						break;

				}		
				Debug.Log ("使用的道具id是： " + giftId);
				if (giftId.Trim () == string.Empty) {
						return;
				}
				//显示投掷的道具动画
				gift_clone = NGUITools.AddChild (animBox, giftobj);
				TweenPosition tps = gift_clone.GetComponent <TweenPosition> ();					
				// seatid_1 and seatid_2 are server seats; they are turned into screen seats to
				// pick head positions from Common.imgPosition.
				int fromSeat = PlayerData.Instance.GetPlayerInfoBySeverid (seatid_1).clientid;//client发起者的位置
				int to = PlayerData.Instance.GetPlayerInfoBySeverid (seatid_2).clientid;//被送道具的位置
				tps.from = Common.imgPosition [fromSeat];			 			
				tps.to = Common.imgPosition [to];				
				tps.PlayForward ();	
				StartCoroutine (DestryGiftObj (gift_clone, giftId,seatid_2,soundsName));										
		}

		IEnumerator DestryGiftObj (GameObject obj, string animation,int seat,string soundsName)
		{
				// After the 0.6 s flight the projectile is destroyed and the effect plays at the
				// receiver.
				yield return new WaitForSeconds (0.6f);
				if (obj != null && animation.Trim () != string.Empty) {	
						DestroyObject (obj);	
						StartCoroutine (PlayGiftAnimation (animation, seat, soundsName));
				}		
				
		}

		IEnumerator PlayGiftAnimation (string animation, int seat,string soundsName)
		{
				// While isSwitch is set no effect is created.
				if (isSwitch) {
						yield break;
				}
				GameObject gift = NGUITools.AddChild (animBox, giftAnimation);
				// Frames are named by the prop name, and the first frame ends in "0001"; the
				// effect plays at 8 frames per second and is destroyed after three seconds.
				gift.GetComponent <UISprite> ().spriteName = animation + "0001";
				UISpriteAnimation usa = gift.GetComponent <UISpriteAnimation> ();		
				int clientSeat = PlayerData.Instance.GetPlayerInfoBySeverid (seat).clientid;
				gift.transform.localPosition = Common.imgPosition [clientSeat];
				usa.framesPerSecond = 8;
				usa.namePrefix = animation;			
				gift.SetActive (true);
				usa.Play ();
				AudioSourceManager.Instance.PlayEffectSound (soundsName);
				yield return new WaitForSeconds (3f);
				DestroyObject (gift);
		}

		void ClearAnim ()
		{
				// Destroy is deferred, so childCount stays the same while every card, gift and
				// face under animBox is removed.
				if (animBox.transform.childCount <= 0) {
						return;
				} else {
						for (int i = 0; i < animBox.transform.childCount; i++) {
								Destroy (animBox.transform.GetChild (i).gameObject);
						}
				}
		}

		public void PlayFaceAnimation (int pos, int faceId)
		{
				// Face animations are dropped while isSwitch is set.
				if (isSwitch) {
						return;
				}
				StartCoroutine (ShowFaceAnimation (pos, faceId));
		}

		IEnumerator ShowFaceAnimation (int sit, int prop)
		{
				// Unlike gifts, an unknown face ID is not rejected; an object with an empty sprite
				// prefix is still created and destroyed.
				string giftId = string.Empty;
				GameObject giftobj = gift_egg;//留着备用

				switch (prop) {				
				case 1:
						giftId = "angry";
						break;
				case 2:
						giftId = "bye";
						break;
				case 3:
						giftId = "Cool";
						break;
				case 4:
						giftId = "cry";
						break;
				case 5:
						giftId = "flaunt";
						break;
				case 6:
						giftId = "kiss";
						break;
				default:
						giftId = string.Empty;
						break;
				}			
				Debug.Log ("使用的表情是： " + giftId);
				//显示投掷的动画
				GameObject gift = NGUITools.AddChild (animBox, faceAnimation);
				gift.GetComponent <UISprite> ().spriteName = giftId + "_1";
				UISpriteAnimation usa = gift.GetComponent <UISpriteAnimation> ();
				//传入的sit是服务器  人物座位 在界面不对应！
				int clientSeat = PlayerData.Instance.GetPlayerInfoBySeverid (sit).clientid;
				// The server seat is converted to a screen seat before its head position is taken
				// from Common.imgPosition.
				gift.transform.localPosition = Common.imgPosition [clientSeat];
				usa.framesPerSecond = 6;
				usa.namePrefix = giftId;
				//绘制表情  
				gift.SetActive (true);
				usa.Play ();
				yield return new WaitForSeconds (2f);
				//保存表情为预设 播放完成后删除实例
				if (gift != null) {
						DestroyObject (gift);
				}
				// isFacePlay on the profile manager is set back to true once the two-second face
				// has finished.
				ProFilePanelManager.Instance.isFacePlay = true;
		}

		void InvitePlayerToRoom(GameObject go){

		// A Facebook login fetches the friend list for inviting, while a guest is asked to log in
		// with Facebook.
		if(Common.logintype == Common.LoginType.FaceBook){
			Common.clickFriendType = 2;
			NetClient.Instance.SendC2GGetFriend ();
		}
		else if(Common.logintype == Common.LoginType.Guest){
			LoginFBTipsPanelManager.Instance.OpenFBTipsPanle();
		}
	}

		void Update ()
		{
				// The timer counts up by frame time; nothing is sent when it expires, only the
				// ring and the bar are closed.
				if (isStartCD) {
						startCDTime += Time.deltaTime;
						if (startCDTime > Common.countDown) {
								startCDTime = 0;
								EndCountDown ();
								ShowHandleCol (false);
						} else {
								// The fill goes down in a straight line; for example, with
								// Common.countDown 15, after 6 s the fill is 1 − 6/15 = 0.6.
								countDownBg.GetComponent <UISprite> ().fillAmount = 1 - startCDTime / Common.countDown;
						}					
				}
		}

}
