/*
 * Runs the ranking screen, which has two tabs: all players and friends. Opening the screen
 * refreshes the chip and coupon counts and selects the player tab, which requests ranks and shows
 * the waiting panel. The matching Update method then rebuilds the grid from PlayerData and hides
 * the waiting panel again. The friend tab is open only to Facebook logins and turns the friend
 * list into ranks locally. A sliding highlight and the label colours mark the chosen tab, and
 * lastLabel holds the label that is currently yellow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RankPanelManager : MonoBehaviour {

	public static RankPanelManager Instance;
	
	private GameObject rankPanel;
	private GameObject backButton;
	private UILabel chipsLabel;
	private UILabel redeemLabel;
	private GameObject playerLabel;
	private GameObject friendLabel;
	private GameObject buttonShow;
	/// <summary>
	/// Set to 1 for players and 2 for friends when a tab is chosen.
	/// </summary>
	private int rankType = 1;
	private UILabel tipsLabel;

	public GameObject rankItemPrafab;
	private UIScrollView rankScrollView;
	private UIGrid rankGrid;

	//记录上一次的UILabel
	private GameObject lastLabel;

	void Awake () 
	{
		Instance = this;

		rankPanel = GameObject.Find ("UI Root").transform.FindChild ("RankPanel").gameObject;
		backButton = rankPanel.transform.FindChild ("BackButton").gameObject;
		UIEventListener.Get (backButton).onClick += BackButtonClick;

		chipsLabel = rankPanel.transform.FindChild ("ChipsCount").GetComponent<UILabel>();
		redeemLabel = rankPanel.transform.FindChild ("RedeemCount").GetComponent<UILabel>();

		playerLabel = rankPanel.transform.FindChild ("RankType/Scroll View/PlayerLabel").gameObject;
		UIEventListener.Get (playerLabel).onClick += PlayerLabelOnClick;
		friendLabel = rankPanel.transform.FindChild ("RankType/Scroll View/FriendLabel").gameObject;
		UIEventListener.Get (friendLabel).onClick += FriendLabelOnClick;
		buttonShow = rankPanel.transform.FindChild ("RankType/Scroll View/ButtonShow").gameObject;

		rankScrollView = rankPanel.transform.FindChild ("RankBox/Scroll View").GetComponent<UIScrollView> ();
		rankGrid = rankPanel.transform.FindChild ("RankBox/Scroll View/Grid").GetComponent<UIGrid> ();
		tipsLabel = rankPanel.transform.FindChild ("RankBox/TipsLabel").GetComponent<UILabel>();

		// Starts on the player tab, which matches OpenRankPanel always opening on it.
		lastLabel = playerLabel;

	}

	public void OpenRankPanel()
	{

		UpdateChipsLabel ();
		rankPanel.SetActive (true);
		// Reuses the tab click, so each open plays the confirm sound and sends a fresh player-rank
		// request.
		PlayerLabelOnClick(playerLabel);
    }

	private void CloseRankPanel()
	{
		rankPanel.SetActive (false);
	}

	public void UpdateTipsLabel(bool istrue)
	{
		// Returns early, so the label is toggled only when its state changes.
		if(tipsLabel.gameObject.activeSelf == istrue)
		{
			return;
		}
		
		tipsLabel.gameObject.SetActive(istrue);
	}

	//关闭按钮
	private void BackButtonClick(GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonBack");
		CloseRankPanel ();
		HallPanel_NewPanelManager.Instance.OpenHallPanel ();
		// Puts the tab highlight back at its tween's start position.
		buttonShow.GetComponent<TweenPosition>().ResetToBeginning();
	}
 
	//切换选项卡是UILabel的标签颜色改变
	private void ChangeLabelColor(GameObject go)
	{
		// lastLabel is set in Awake and never cleared in this class, so the first branch is the
		// one taken. Clicking the current tab turns it white and then yellow again, which leaves
		// it yellow (RGB 255, 227, 0).
		if (lastLabel != null) 
		{
			//resetlabel颜色已被重置
			lastLabel.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
			//go颜色变黄
			go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);
			//lastLabel重赋值
			lastLabel = go;
		}
		else
		{
			go.GetComponent<UILabel>().color = new Color(1f, 227f / 255f, 0f, 1f);
			lastLabel = go;
		}	
	}

	//Player标签的按钮
	private void PlayerLabelOnClick(GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
		// Slides the highlight to the clicked tab's x over 0.06 seconds.
		TweenPosition.Begin (buttonShow, 0.06f, new Vector3 (go.transform.localPosition.x, 0, 0));
		rankType = 1;
		ChangeLabelColor (go);
		NetClient.Instance.SendGetRankInfo (1);
		WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel (true);
	}

	//Friend标签的按钮
	private void FriendLabelOnClick(GameObject go)
	{
		AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
		if (Common.logintype == Common.LoginType.FaceBook) 
		{
			TweenPosition.Begin (buttonShow, 0.06f, new Vector3 (go.transform.localPosition.x, 0, 0));
			rankType = 2;
			ChangeLabelColor (go);
			Common.clickFriendType = 3;
			NetClient.Instance.SendC2GGetFriend ();
			WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel (true);
		}
		else
		{
			// Logins other than Facebook get a login prompt, and the tab, highlight and colours
			// stay as they were.
			LoginTipsPanelManager.Instance.OpenLoginTipsPanel();
		}

	}

	public void UpdateRankScrollView()
	{
		List<Rank> list = PlayerData.Instance.RankInfoList;

		if (rankGrid.transform.childCount > 0) 
		{
			for (int i = 0; i < rankGrid.transform.childCount; i++) 
			{
				Debug.Log ("删除item：" + i);
				// Destroy takes effect at the end of the frame, so the child count holds during
				// the loop and every old row is removed.
				UnityEngine.Object.Destroy(rankGrid.transform.GetChild(i).gameObject);		
			}			
		}

		for (int i = 0;i < list.Count;i++) 
		{
			GameObject rankItem = NGUITools.AddChild(rankGrid.gameObject,rankItemPrafab);
			rankItem.name = "rankItem_"+i;
			rankItem.GetComponent<RankItem>().UpdateRankItemText(list[i]);
			rankItem.transform.localScale = Vector3.one;
		}
		
		// The tips label is hidden here whatever the list length.
		UpdateTipsLabel(false);
		rankGrid.repositionNow = true;
		rankScrollView.ResetPosition ();
		WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel (false);
	}

	public void UpdateRankScrollView_friend()
	{
		List<Friend> list = PlayerData.Instance.FriendInfoList;

		//对好友列表进行排序
		list.Sort(delegate(Friend x,Friend y)
		          {
			return y.friendChips.CompareTo(x.friendChips);
		});

		List<Rank> friendRanks = new List<Rank>();

		for (int i = 0;i < list.Count;i++) 
		{
			Rank rankInfo = new Rank();
			rankInfo.chips = list[i].friendChips;
			rankInfo.nickName = list[i].friendName;
			// Rank numbers follow the sorted order from 1, so friends with 500, 900 and 200 chips
			// become 900 as rank 1, 500 as rank 2 and 200 as rank 3. List.Sort is not stable, so
			// friends with equal chips have no fixed order.
			rankInfo.rankNum = i+1;
			friendRanks.Add(rankInfo);
		}

		if (rankGrid.transform.childCount > 0) 
		{
			for (int i = 0; i < rankGrid.transform.childCount; i++) 
			{
				Debug.Log ("删除item：" + i);
				UnityEngine.Object.Destroy(rankGrid.transform.GetChild(i).gameObject);		
			}			
		}

		// With no friends, the tips label takes the list's place and the waiting panel is closed
		// before returning.
		if(friendRanks.Count < 1)
		{
			UpdateTipsLabel(true);
			WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel (false);
			return;
		}
		else
		{
			UpdateTipsLabel(false);
		}

		for (int i = 0;i < friendRanks.Count;i++) 
		{
			GameObject rankItem = NGUITools.AddChild(rankGrid.gameObject,rankItemPrafab);
			rankItem.name = "rankItem_"+i;
			rankItem.GetComponent<RankItem>().UpdateRankItemText(friendRanks[i]);
			rankItem.transform.localScale = Vector3.one;
		}

		rankGrid.repositionNow = true;
		rankScrollView.ResetPosition ();
		
		WaitLoadingPanelManager.Instance.IsShowWaitLoadingPanel (false);
		
	}

	public void UpdateChipsLabel()
	{
		chipsLabel.text = PlayerData.Instance.GoldNum.ToString ();
		redeemLabel.text = PlayerData.Instance.Coupon.ToString ();
	}

	private void Start()
	{
	}

	void Update () 
	{
	
	}
}
