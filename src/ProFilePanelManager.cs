/*
 * Shows a player's profile box and sends gifts, faces and friend requests from it. Two entry
 * points open the same panel. The one for another player shows the gift box, the send label and
 * add-friend and hides faces; the one for the local player does the reverse. Both copy the
 * player's id and seat into fields that the click handlers read later, so a click acts on the last
 * profile opened. The gift and face buttons each share one handler and are told apart by their
 * object name with "Button" removed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ProFilePanelManager : MonoBehaviour {
	public static ProFilePanelManager Instance;

	private GameObject proFilePanel;
	private GameObject proFileBox;
	private GameObject closeButton;
	private GameObject addFriendButton;
	private UITexture headImg;
	private UILabel vipLv;
	private UILabel nameLabel;
	private UILabel idLabel;
	private UILabel chipsLabel;
	private UILabel cardsLabel;
	private UILabel charmLabel;
	private UILabel recordLabel;

	//发送礼物的组件
	private GameObject giftBox;
	private GameObject roseButton;
	private GameObject eggButton;
	private GameObject beerButton;
	private GameObject feizaoButton;
	private GameObject kouhongButton;
	private GameObject fanqieButton;
	/// <summary>
	/// Filled by UpdateProFileInfo: playerid is the target of a friend request and seatid the
	/// target of a gift.
	/// </summary>
	private int playerid;
	private int seatid;

	private UILabel sendLabel;

	//发送表情的组件
	private GameObject faceBox;
	private GameObject angryButton;
	private GameObject byeButton;
	private GameObject coolButton;
	private GameObject cryButton;
	private GameObject flauntButton;
	private GameObject kissButton;

	private static Dictionary<string, int> bz;
	private static Dictionary<string, int> ca;

	/// <summary>
	/// Gate for faces. SendFaceButton sets it false after sending one, and nothing in this class
	/// sets it back to true, so later face clicks are ignored until other code resets it.
	/// </summary>
	public bool isFacePlay = true;

	void Awake () 
	{
		Instance = this;

		proFilePanel = GameObject.Find ("UI Root").transform.FindChild ("ProFilePanel").gameObject;
		proFileBox = proFilePanel.transform.FindChild("ProFileBox").gameObject;
		closeButton = proFileBox.transform.FindChild ("CloseButton").gameObject;
		UIEventListener.Get (closeButton).onClick += CloseButtonOnClick;
		addFriendButton = proFileBox.transform.FindChild ("AddFriButton").gameObject;
		UIEventListener.Get (addFriendButton).onClick += AddFriendButtonOnClick;
		headImg = proFileBox.transform.FindChild ("HeadImg").GetComponent<UITexture>();
		nameLabel = proFileBox.transform.FindChild ("NameLabel").GetComponent<UILabel>();
		idLabel = proFileBox.transform.FindChild ("IDLabel").GetComponent<UILabel>();
		chipsLabel = proFileBox.transform.FindChild ("ChipsLabel").GetComponent<UILabel>();
		cardsLabel = proFileBox.transform.FindChild ("CardLabel").GetComponent<UILabel>();
		recordLabel = proFileBox.transform.FindChild ("RecordLabel").GetComponent<UILabel>();

		//礼物
		giftBox = proFileBox.transform.FindChild ("GiftBox").gameObject;
		roseButton = proFileBox.transform.FindChild ("GiftBox/RoseButton").gameObject;
		UIEventListener.Get (roseButton).onClick += GiftButtonOnClick;
		eggButton = proFileBox.transform.FindChild ("GiftBox/EggButton").gameObject;
		UIEventListener.Get (eggButton).onClick += GiftButtonOnClick;
		beerButton = proFileBox.transform.FindChild ("GiftBox/BeerButton").gameObject;
		UIEventListener.Get (beerButton).onClick += GiftButtonOnClick;
		feizaoButton = proFileBox.transform.FindChild ("GiftBox/FeiZaoButton").gameObject;
		UIEventListener.Get (feizaoButton).onClick += GiftButtonOnClick;
		kouhongButton = proFileBox.transform.FindChild ("GiftBox/KouHongButton").gameObject;
		UIEventListener.Get (kouhongButton).onClick += GiftButtonOnClick;
		fanqieButton = proFileBox.transform.FindChild ("GiftBox/FanQieButton").gameObject;
		UIEventListener.Get (fanqieButton).onClick += GiftButtonOnClick;

		sendLabel = proFileBox.transform.FindChild ("SendLabel").GetComponent<UILabel>();

		//表情
		faceBox = proFileBox.transform.FindChild ("FaceBox").gameObject;
		angryButton = faceBox.transform.FindChild ("AngryButton").gameObject;
		UIEventListener.Get (angryButton).onClick += SendFaceButton;
		byeButton = faceBox.transform.FindChild ("ByeButton").gameObject;
		UIEventListener.Get (byeButton).onClick += SendFaceButton;
		coolButton = faceBox.transform.FindChild ("CoolButton").gameObject;
		UIEventListener.Get (coolButton).onClick += SendFaceButton;
		cryButton = faceBox.transform.FindChild ("CryButton").gameObject;
		UIEventListener.Get (cryButton).onClick += SendFaceButton;
		flauntButton = faceBox.transform.FindChild ("FlauntButton").gameObject;
		UIEventListener.Get (flauntButton).onClick += SendFaceButton;
		kissButton = faceBox.transform.FindChild ("KissButton").gameObject;
		UIEventListener.Get (kissButton).onClick += SendFaceButton;

    }

	private void Start()
	{
	}

	private void UpdateBoxShow(bool istrue)
	{
		
		// Each part is toggled only when its state differs from the one asked for.
		if(giftBox.activeSelf != istrue)
		{
			giftBox.SetActive(istrue);
		}
		
		if(sendLabel.gameObject.activeSelf != istrue)
		{
			sendLabel.gameObject.SetActive(istrue);
		}
		
		if(addFriendButton.activeSelf != istrue)
		{
			addFriendButton.SetActive(istrue);
		}
		
	}
	
	//打开别人的信息面板
	public void OpenProFilePanel_Other(PlayerInfo data,Texture headimg)
	{
		
		proFilePanel.SetActive (true);
		
		headImg.mainTexture = headimg;
		
		UpdateBoxShow(true);
		
		UpdateProFileInfo (data);
		
		faceBox.SetActive(false);
		
	}
	
	//打开自己的信息面板
	public void OpenProFilePanel_Mian(PlayerInfo data,Texture2D headimg)
	{
		
		proFilePanel.SetActive (true);
		
		headImg.mainTexture = headimg;
		
		UpdateBoxShow (false);
		
		UpdateProFileInfo (data);
		
		faceBox.SetActive(true);
	}

	public void CloseProFilePanel()
	{
		proFilePanel.SetActive (false);
	}

	private void UpdateProFileInfo(PlayerInfo data)
	{
		playerid = data.id;
		seatid = data.seatid;

		nameLabel.text = data.nickName;
		idLabel.text = "ID: " + data.id.ToString ();
		chipsLabel.text = data.gold.ToString ();
		cardsLabel.text = data.coupon.ToString ();

		int winnum = data.winnum;
		int losenum = data.losenum;
		string str;
		// With no games played the rate would divide by zero, so a fixed 0 is shown instead.
		if ( winnum + losenum == 0)
		{
			str = "Record: 0 (" + winnum + "win / " + losenum + " lose)";
		}
		else
		{
			// Integer arithmetic truncates: 3 wins and 1 loss give 300 / 4 = 75%, and 1 win with 2
			// losses gives 100 / 3 = 33%.
			str = "Record:" + (winnum*100)/(winnum + losenum) +"% (" + winnum + "win / " + losenum + " lose)";
		}

		recordLabel.text = str ;
	}

	//添加好友按钮
	private void AddFriendButtonOnClick(GameObject go)
	{
		// A playerid of 0 means no player has been loaded, so the click does nothing. Facebook
		// users send the request, guests get a prompt to log in with Facebook, and any other login
		// type does nothing.
		if (playerid != 0)
		{
			if(Common.logintype == Common.LoginType.FaceBook)
			{
				NetClient.Instance.SendC2SAddFriend(playerid);
			}
			else if (Common.logintype == Common.LoginType.Guest)
			{
				LoginFBTipsPanelManager.Instance.OpenFBTipsPanle();
			}
		}
	}

	private void GiftButtonOnClick(GameObject go)
	{
		Debug.Log ("当前点击的按钮是："+go.name);
		// Maps by object name, so RoseButton becomes Rose and selects Common.Props.Rose; renaming
		// a button object breaks its gift.
		string str = go.name.Replace("Button",string.Empty);
		int index = 0;
		switch (str)
		{
		case "Rose":
			index = (int)Common.Props.Rose;
			break;
		case "Egg":
			index = (int)Common.Props.Egg;
			break;
		case "Beer":
			index = (int)Common.Props.Beer;
			break;
		case "FeiZao":
			index = (int)Common.Props.FeiZao;
			break;
		case "KouHong":
			index = (int)Common.Props.KouHong;
			break;
		case "FanQie":
			index = (int)Common.Props.FanQie;
			break;
		default:
			index = 0;
			break;
		}

		// 0 marks a name that is not in the switch, and then no item is sent.
		if (index == 0) 
		{
			return;	
		}

		// The gift goes to the seat rather than the player id, and the panel closes once it is
		// sent.
		NetClient.Instance.SendC2SUseItem (seatid, index);

		CloseProFilePanel ();
	}

	private void SendFaceButton(GameObject go)
	{
		if (isFacePlay)
		{
			Debug.Log ("当前点击的按钮是："+go.name);
			// Faces are numbered 1 to 6 in the order Angry, Bye, Cool, Cry, Flaunt, Kiss, and 0
			// again means an unknown name.
			string str = go.name.Replace("Button",string.Empty);
			int index = 0;
			switch (str)
			{
			case "Angry":
				index = 1;
				break;
			case "Bye":
				index = 2;
				break;
			case "Cool":
				index = 3;
				break;
			case "Cry":
				index = 4;
				break;
			case "Flaunt":
				index = 5;
				break;
			case "Kiss":
				index = 6;
				break;
			default:
				index = 0;
				break;
			}
			
			if (index == 0) 
			{
				return;	
			}
			
			// The face is sent with no target player; the face box is shown only on the local
			// player's own profile.
			NetClient.Instance.SendFace (index);
			CloseProFilePanel ();

			// Set only after a send, so a click on an unknown name leaves faces enabled.
			isFacePlay = false;
		}
	}

	private void CloseButtonOnClick(GameObject go)
	{
		CloseProFilePanel ();
	}

	void Update () 
	{
	
	}
}
