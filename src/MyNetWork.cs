/*
 * Handles the game client's side of the server protocol by subclassing NetBase and dispatching
 * each message by protocol name. OnResponseHandle takes replies to the client's own requests
 * (C2S/C2G names), and OnRequestHandle takes messages the server pushes (S2C/G2C names). Each
 * branch reads fields from the SpObject args, writes them into the shared singletons PlayerData
 * and OtherPlayerData or the static Common, and then refreshes the panel managers of the active
 * scene. Table state is carried across messages in the fields here: the seat offset sateID_DIF,
 * the current bettor sellID, the previous bettor lastSeatID, roomState and the comparison flags.
 * SelectSell and SelectBanker use the same formula to turn server seats into screen seats.
 * Heartbeat counts requests against replies and sends the client back to the login scene when too
 * many go unanswered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 解析服务器协议
/// 发送链接协议
/// 断线链接
/// </summary>
public class MyNetWork : NetBase
{
	/// <summary>
	/// Count of unanswered heartbeats. Heartbeat adds one on each call and each heartbeat reply
	/// subtracts one. OnDisconnect puts it back to 0.
	/// </summary>
	private  int m_Heartbeat = 0;
    
    //玩家菜单位置id   最小为1
    public static int sateID_DIF = 0;
    private int number;
    private int typesell;

    /// <summary>
    /// Id of the player who started a comparison. The Invite room attribute stores it, and the
    /// Invitee attribute reads it and then clears it to 0, so Invite has to arrive first for the
    /// request panel or hint to appear.
    /// </summary>
    private int innviteId = 0;

    /// <summary>
    /// 100000 is the "no turn given yet" marker that the Gold attribute branch tests for. It is
    /// restored when the local player leaves the room and when the State attribute becomes 1.
    /// Otherwise SelectSell stores a screen seat from 1 to 5 here.
    /// </summary>
    private int sellID = 100000;  //当前进行下注的玩家位置

    /// <summary>
    /// Server seat of the last other player whose countdown SelectSell started, kept so the next
    /// turn can stop that countdown. 0 means none, and it is reset on leaving the room and on State
    /// 1.
    /// </summary>
    private int lastSeatID = 0;

    /// <summary>
    /// Set when a comparison starts, through our C2SShowCards reply or the Invite attribute, and
    /// cleared when the turn passes (Sell attribute, SelectSell). While it is set, check, chaal and
    /// raise sounds are muted, and a player who leaves takes the wait-state cleanup path.
    /// </summary>
    public static bool isShowCard = false;  //是否进行比牌操作
    /// <summary>
    /// Makes the ante chip animation in the Gold attribute branch run once per game. It is cleared
    /// after the animation runs and set again when State becomes 1.
    /// </summary>
    private bool isFirstChip = true;        //是否为每局游戏的第一次下注

    /// <summary>
    /// Written by S2CRoomState before that branch checks the scene. It is read when players enter,
    /// leave or fold to pick the display path, and the local player's leave resets it to 0.
    /// </summary>
    public static int roomState = 0;        //房间状态   0已结束  1准备   2等待   3游戏中

    /// <summary>
    /// Screen seat of the loser of the latest comparison. S2CShowCards sets it and S2CWinCards
    /// reads it to place the loser's cards.
    /// </summary>
    private int loserSeatID = 0;            //输家的位置

    public MyNetWork (string ip, int port) : base(ip, port){
	}

	/// <summary>
	/// Compares sProName against each known protocol in turn and runs the first matching branch. A
	/// name that matches none falls through with no effect. Most branches read fields by
	/// TConst.Param key and then update PlayerData, Common or a panel manager.
	/// </summary>
	public override  void OnResponseHandle(string sProName, SpObject args)
	{
		if (sProName == TConst.Proc.C2GLogin)
		{
			int iRes = args[TConst.Param.result].AsInt();

			// Results 1, 2 and 3 only leave the switch. Any other result sets the login type to
			// FaceBook and returns.
			switch (iRes)
			{
				case 1:                 //登录成功
					
                    break;

                case 2:     //玩家密码错误
                    
                    break;
                case 3:     //重复登录
                    
                    break;
                default:
                    Common.logintype = Common.LoginType.FaceBook;
                    return;
			}


		}
        else if (sProName == TConst.Proc.C2GIMEILogin)
        {
            int iRes = args[TConst.Param.result].AsInt();

            //游客登录
            Common.logintype = Common.LoginType.Guest;
        }
        else if (sProName == TConst.Proc.C2SEnterRoom)
		{
			int iRes = args[TConst.Param.result].AsInt();
		}

		else if (sProName == TConst.Proc.C2SLookCards)
		{
			int iCard1 = args[TConst.Param.cards1].AsInt();
			int iCard2 = args[TConst.Param.cards2].AsInt();
			int iCard3 = args[TConst.Param.cards3].AsInt();
            // The three card values are packed in order. IsSeen is set, which later doubles the
            // amount shown in SelectSell and stops the automatic see request at the end of a hand
            // in S2CWinCards.
            int[] cards = new int[] { iCard1, iCard2, iCard3 };

            PlayerData.Instance.IsSeen = true;

            ZhaJinHuaPanelManager.Instance.See(3, cards);
        }

		else if (sProName == TConst.Proc.C2SExitRoom)
		{
		}

        else if (sProName == TConst.Proc.C2SQuitCards)
		{
		}

        else if (sProName == TConst.Proc.C2SChaalCards)
		{
			int iRes = args[TConst.Param.result].AsInt();
            Debug.Log("C2SChaalCards回调：  " + iRes);
        }
		else if (sProName == TConst.Proc.C2SShowCards)
		{
			int iRes = args[TConst.Param.result].AsInt();
            // A result of 0 means the comparison request was accepted. Our countdown and action
            // buttons are removed, and isShowCard is set so that bet sounds stay silent until the
            // turn moves on.
            if (iRes == 0)
            {
                ZhaJinHuaPanelManager.Instance.EndCountDown();
                ZhaJinHuaPanelManager.Instance.ShowHandleCol(false);
                Debug.Log("比牌请求回调");
                isShowCard = true;

                // The Show sound plays at the local player's own screen seat.
                AudioSourceManager.Instance.PlaySounds("Show", Common.userSateId);
            }

        }
		else if (sProName == TConst.Proc.C2SShowCardsResult)
		{
			int iRes = args[TConst.Param.result].AsInt();
            if (iRes == 0)
            {
                // Only result 0 hides the incoming comparison request panel; other results leave
                // it as it is.
                ZhaJinHuaPanelManager.Instance.UpdateRequestCol(false, 0);

            }
        }

        else if (sProName == TConst.Proc.C2GGetMail)
        {
            // A missing maillist table counts as zero mails. Every list reply below uses the same
            // null-to-zero pattern.
            int nCount;
            if (args[TConst.Param.maillist].AsTable() == null)
            {
                nCount = 0;
            }
            else
            {
                nCount = args[TConst.Param.maillist].AsTable().Count;
            }

            int maxNum = args[TConst.Param.maxnum].AsInt();

            // The mail list is cleared on every reply, so an empty reply leaves it empty and the
            // page-1 tip label is shown.
            PlayerData.Instance.UserMailList.Clear();


           
            if (nCount > 0)
            {
                for (int i=0;i<nCount;i++)
                {
                    Mail info = new Mail();
                    info.id = args[TConst.Param.maillist].AsTable()[i][TConst.Param.id].AsInt();
                    info.time = args[TConst.Param.maillist].AsTable()[i][TConst.Param.time].AsString();
                    info.title = args[TConst.Param.maillist].AsTable()[i][TConst.Param.title].AsString();
                    info.state = args[TConst.Param.maillist].AsTable()[i][TConst.Param.state].AsInt();
                    PlayerData.Instance.UserMailList.Add(info);
                }
            }

            // The UI is touched only in the main scene and only while the message panel exists.
            // The empty-list tip is decided only on page 1, but the scroll view always receives
            // the list and the server's maxnum.
            if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
            {
                if (MessagePanelManager.Instance != null)
                {
                    if (MessagePanelManager.Instance.PageNum == 1)
                    {
                        if (PlayerData.Instance.UserMailList.Count == 0)
                        {
                            MessagePanelManager.Instance.TipsLabel(true);
                        }
                        else
                        {
                            MessagePanelManager.Instance.TipsLabel(false);
                        }
                    }

                    EmailScrollViewControl.Instance.UpdateEmailListData(PlayerData.Instance.UserMailList, maxNum);
                }
            }
           
            
        }

        else if (sProName == TConst.Proc.C2GOpenMail)
        {
            MailContent info = new MailContent();

            info.id = args[TConst.Param.id].AsInt();
            info.txt = args[TConst.Param.txt].AsString();
            info.time = args[TConst.Param.time].AsString();
            info.name = args[TConst.Param.name].AsString();
            info.title = args[TConst.Param.title].AsString();


            if (MessagePanelManager.Instance != null)
            {
                MessagePanelManager.Instance.ShowMessageContent(info);
            }

        }

        else if (sProName == TConst.Proc.C2SGetRankInfo)
        {
            int nCount = 0;
            if (args[TConst.Param.rankinfo].AsTable() == null)
            {
                nCount = 0;
            }
            else
            {
                nCount = args[TConst.Param.rankinfo].AsTable().Count;
            }

            int type = args[TConst.Param.iType].AsInt();
            if (nCount > 0)
            {
                // With entries, the tip is hidden and the rank list rebuilt. Each entry's id is
                // set to 0, because no id is read from the reply.
                RankPanelManager.Instance.UpdateTipsLabel(false);
                PlayerData.Instance.RankInfoList.Clear();
                for (int i = 0; i < nCount; i++)
                {
                    Rank info = new Rank();
                    info.rankNum = args[TConst.Param.rankinfo].AsTable()[i][TConst.Param.iNo].AsInt();
                    info.nickName = args[TConst.Param.rankinfo].AsTable()[i][TConst.Param.name].AsString();
                    info.chips = args[TConst.Param.rankinfo].AsTable()[i][TConst.Param.val].AsLong();
                    info.id = 0;
                    PlayerData.Instance.RankInfoList.Add(info);
                }

            }else
            {
                // With no entries the list is still cleared and the empty tip shown. In both cases
                // the scroll view is refreshed afterwards.
                PlayerData.Instance.RankInfoList.Clear();
                RankPanelManager.Instance.UpdateTipsLabel(true);
            }

            RankPanelManager.Instance.UpdateRankScrollView();
          
        }

        else if (sProName == TConst.Proc.C2GGetTaskInfo)
        {
            int nCount;
            if (args[TConst.Param.tasklist].AsTable() == null)
            {
                nCount = 0;
            }
            else
            {
                nCount = args[TConst.Param.tasklist].AsTable().Count;
            }

            // The activity list is replaced only when the reply has tasks. An empty or missing
            // list leaves the previous list and both activity panels untouched.
            if (nCount > 0)
            {
                PlayerData.Instance.ActivityList.Clear();
                for (int i = 0; i < nCount; i++)
                {
                    ActivityInfo info = new ActivityInfo();
                    info.iMaxNum = args[TConst.Param.tasklist].AsTable()[i][TConst.Param.iMaxNum].AsInt();
                    info.Num = args[TConst.Param.tasklist].AsTable()[i][TConst.Param.Num].AsInt();
                    info.Gold = args[TConst.Param.tasklist].AsTable()[i][TConst.Param.Gold].AsInt();
                    PlayerData.Instance.ActivityList.Add(info);
                }
                ActivityPanel_NewManager.Instance.UpdateTaskProgress();       
                ActivityPanelManager.Instance.AddItemToScrollView();

            }
        }

        else if (sProName == TConst.Proc.C2STaskReward)
        {
            int nResult = args[TConst.Param.result].AsInt();
            if (nResult == 0)
            {
                Debug.Log("领取任务奖励成功");
                // Only result 0 plays the gold animation; other results do nothing.
                GoldAnimationManager.Instance.OpenGoldAnimationPanel();
            }
        }



        else if (sProName == TConst.Proc.C2GGetRoomPlayerNum)
        {
            int iNum1 = args[TConst.Param.num1].AsInt();
            int iNum2 = args[TConst.Param.num2].AsInt();
            int iNum3 = args[TConst.Param.num3].AsInt();
        }

        else if (sProName == TConst.Proc.C2GSendNotify)
		{
		}
		else if (sProName == TConst.Proc.C2GGetSignInfo)
		{
			int iCount;
			if (args[TConst.Param.Signlist].AsTable() == null)
			{
				iCount = 0;//0表示获取信息列表失败
			}
			else
			{
				iCount = args[TConst.Param.Signlist].AsTable().Count;
			}
			int iCurDayNum = args[TConst.Param.CurDayNum].AsInt();
			int iCurDay = args[TConst.Param.CurDay].AsInt();
			// The list is rebuilt and the panel opened only when this flag is 0 and the reward
			// table is not empty. The day after the last signed day is then highlighted and
			// claimed at once. Example: CurDayNum 2 highlights day 3 and sends the reward request
			// for day 3.
			if (iCurDay == 0 && iCount > 0)  //判断连续签到功能今天是否已签到        0表示没有签到
			{
				PlayerData.Instance.SignList.Clear();
				for (int i = 0; i < iCount; i++)
				{
					SignInfo info = new SignInfo();
					info.iDay = args[TConst.Param.Signlist].AsTable()[i][TConst.Param.iDay].AsInt();
					info.Gold = args[TConst.Param.Signlist].AsTable()[i][TConst.Param.Gold].AsInt();
					PlayerData.Instance.SignList.Add(info);
				}
				SignInPanelManager.instance.OpenSignInPanel();
                SignInPanelManager.instance.UpdateDayRewardContent();
                SignInPanelManager.instance.UpDateDayReward(iCurDayNum + 1);
                NetClient.Instance.SendDaySignReward(iCurDayNum + 1);
            }
        }

        else if (sProName == TConst.Proc.C2SDaySignReward)
        {
            // After a daily reward reply, the hall gold display is refreshed from PlayerData.
            HallPanel_NewPanelManager.Instance.SetPlayerGold();
        }

        else if (sProName == TConst.Proc.C2SGetAlmsReward)
		{
			int iRes = args[TConst.Param.result].AsInt();
            // Results 0 to 3 count as success and are stored as the alms value. The fund panel of
            // the current scene is closed, and only the main scene also plays the gold animation.
            // Any other result only logs.
            if (iRes >= 0 && iRes <= 3)
            {
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name == TConst.Scene.GameScene)
                {
                    //适应game场景关闭
                    FundInGamePanelManager.Instance.CloseFundPanel();
                }
                else if(scene.name == TConst.Scene.MainScene)
                {
                    FundPanelManager.Instance.CloseFundPanel();
                    GoldAnimationManager.Instance.OpenGoldAnimationPanel();
                }
                

                PlayerData.Instance.Alms = iRes;
            }
            else
            {
                
                Debug.Log("救济金领取失败");
            }
		}

        else if (sProName == TConst.Proc.C2SGetinviteCodeReward)           //result               0：领取成功  1：未找到此玩家ID  2：未绑定FB
        {
            int iRes = args[TConst.Param.result].AsInt();            
            // 0 shows the success text and refreshes gold. Every other result shows the error text
            // in the same congrats panel.
            if (iRes == 0)
            {
                CongratsPanelManager.Instance.OpenCongratsPanel(LanguageData.LanguageWorked["CONGRATS_content_Y"], "CONGRATS");
                HallPanel_NewPanelManager.Instance.SetPlayerGold();
            }
            else
            {
                CongratsPanelManager.Instance.OpenCongratsPanel(LanguageData.LanguageWorked["CONGRATS_content_E"], "CONGRATS");
            }
            
        }

        else if (sProName == TConst.Proc.C2SGetOnlineReward)
        {
            int iRes = args[TConst.Param.result].AsInt();
            if (iRes == 0)
            {
                // Result 0 clears Common.canGetReward; other results leave it as it is.
                Common.canGetReward = false;
            }
        }

        else if (sProName == TConst.Proc.C2SChangeSeats)
		{
			int iRes = args[TConst.Param.result].AsInt();
		}
		else if (sProName == TConst.Proc.C2GSendSupport)//              发送求助消息，当玩家跑光需要发送请求救济金
		{
			int iRes = args[TConst.Param.result].AsInt();
		}
		else if (sProName == TConst.Proc.C2SGetOrder)
		{
			// Each field is used only when it is present and not blank after trimming. The order
			// number is stored in PlayerData.PayOrder, and a Google product id starts a purchase
			// of that product.
			if (args[TConst.Param.order].AsString() != null && args[TConst.Param.order].AsString().Trim() != string.Empty)            //后台订单号
			{
				string Porder = args[TConst.Param.order].AsString();
                PlayerData.Instance.PayOrder = Porder;
			}
            if (args[TConst.Param.gpayid].AsString() != null && args[TConst.Param.gpayid].AsString().Trim() != string.Empty)            //googleID
            {
                string GPayID = args[TConst.Param.gpayid].AsString();
                GooglePayManager.Instance.BuyProductID(GPayID);
            }

        }
        else if (sProName == TConst.Proc.C2SPaySuccess)           //告诉服务器，客户端支付成功
        {
            int iRes = args[TConst.Param.result].AsInt();             //result值 为1代表成功支付 为0代表支付失败
            // Here 1 means success and any other value failure, unlike the 0-for-success replies
            // elsewhere; both cases only log.
            if (iRes == 1)
            {
                Debug.Log("支付成功");
            }
            else
            {
                Debug.Log("支付失败");
            }
        }

        else if (sProName == TConst.Proc.C2GGetFriend)
		{
			int iCount;
			if (args[TConst.Param.Friendlist].AsTable() == null)
			{
				iCount = 0;//0表示获取信息列表失败
			}
			else
			{
				iCount = args[TConst.Param.Friendlist].AsTable().Count;
			}
			// A non-empty reply rebuilds the friend list, mapping isonline 0 to OffLine and any
			// other value to OnLine. An empty reply clears the list. Either way,
			// Common.clickFriendType picks which panel is opened or refreshed: 1, 2 or 3. Other
			// values open nothing.
			if (iCount > 0)
			{
				PlayerData.Instance.FriendInfoList.Clear();
				for (int i = 0; i < iCount; i++)
				{
					Friend info = new Friend();
					info.gameID = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.id].AsInt();
					info.friendName = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.name].AsString();
					info.friendChips = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.gold].AsLong();
					info.losenum = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.losenum].AsInt();
					info.winnum = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.winnum].AsInt();
					info.coupon = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.coupon].AsInt();
					int stateTemp = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.isonline].AsInt();
					if (stateTemp == 0)        //玩家当前状态判断    0-离线 1-在线
					{
						info.lineState = TConst.FriendState.OffLine;
					}
					else
					{
						info.lineState = TConst.FriendState.OnLine;
					}
					info.fbID = args[TConst.Param.Friendlist].AsTable()[i][TConst.Param.user].AsString();

					PlayerData.Instance.FriendInfoList.Add(info);
				}

			}
			else
			{
				PlayerData.Instance.FriendInfoList.Clear();
			}

			if (Common.clickFriendType == 1)    //1、好友面板
			{
				FriendPanelManager.Instance.OpenFriendPanel();
			}
			else if (Common.clickFriendType == 2)   //2、邀请好友面板
			{
				InviteFriendPanelManager.Instance.OpenInviteFriendPanel();
			}
			else if (Common.clickFriendType == 3)   //3 排行榜
			{
                //排行榜刷新
                RankPanelManager.Instance.UpdateRankScrollView_friend();
			}
		}
		else if (sProName == TConst.Proc.C2SFindFriend)//              玩家搜索好友，                 
		{
			int iOnline = args[TConst.Param.id].AsInt();
			// The id field doubles as a status code. 2, 1 and 4 show error tips, 3 does nothing,
			// and any other value is taken as the id of the player found.
			if (iOnline == 2)      //0，玩家在线，为1，玩家不存在或已删号  3、输入自己的id  4、好友数量已达上限
			{
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FRIENDINVITE_title_error"], LanguageData.LanguageWorked["FINDFRIEND_ERROR"], true);
			}
			else if (iOnline == 1)
			{
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FRIENDINVITE_title_error"], LanguageData.LanguageWorked["FINDFRIEND_OFFLINE"], true);
			}
			else if (iOnline == 3)
			{
			}
			else if (iOnline == 4)
			{
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FRIENDINVITE_title_error"], LanguageData.LanguageWorked["FINDFRIEND_FULL"], true);
			}
			else
			{
				Friend info = new Friend();
				info.gameID = args[TConst.Param.id].AsInt();

				info.fbID = args[TConst.Param.user].AsString();

				info.friendName = args[TConst.Param.name].AsString();

				info.friendChips = args[TConst.Param.gold].AsLong();
				
				info.losenum = args[TConst.Param.losenum].AsInt();

				info.winnum = args[TConst.Param.winnum].AsInt();

				info.coupon = args[TConst.Param.coupon].AsInt();
				
				// An id of 0 stops here, so the player panel opens only for a non-zero id.
				// isFriend comes from a linear scan of the cached friend list by gameID.
				if (args[TConst.Param.id].AsInt() == 0)
				{
					return;
				}
				else
				{
					bool isFriend = false;
					for (int i=0;i<PlayerData.Instance.FriendInfoList.Count;++i)
					{
						if (PlayerData.Instance.FriendInfoList[i].gameID == info.gameID)
						{
							isFriend = true;
							break;
						}
					}
					FriendPanelManager.Instance.OpenShowPlayerPanel(isFriend, info, null);
				}

			}
		}
		else if (sProName == TConst.Proc.C2SAddFriendRoom)      //这个协议是 由玩家邀请自己(也就是我)进入他的房间   这个协议是服务器发送回调
		{
			int iRes = args[TConst.Param.result].AsInt();    //result值为1则代表成功进入好友房间
			// 0 shows the join error panel, 1 resets isChangeRoom to 0, and other values do
			// nothing.
			if (iRes == 0)
			{
				CongratsPanelManager.Instance.OpenCongratsPanel(LanguageData.LanguageWorked["FRIENDINVITE_content_error"], LanguageData.LanguageWorked["FRIENDINVITE_title_error"]);
			}
			else if (iRes == 1)
			{
				Common.isChangeRoom = 0;
			}
		}
		else if (sProName == TConst.Proc.C2SInviteFriendRoom)             //服务器发送对应协议
		{
		}
		else if (sProName == TConst.Proc.C2SAddFriend)
		{
			int iOnline = args[TConst.Param.result].AsInt();
			if (iOnline == 1)
			{
				//对面不在线
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FRIENDINVITE_title_error"], LanguageData.LanguageWorked["FINDFRIEND_OFFLINE"], true);
			}

		}

		else if (sProName == TConst.Proc.C2SDelFriend)
		{
			int iRes = args[TConst.Param.result].AsInt();
			if (iRes == 0)
			{
				// clickFriendType is set to 1 before the list is requested, so the C2GGetFriend
				// reply reopens the friend panel with the fresh list.
				Common.clickFriendType = 1;
				NetClient.Instance.SendC2GGetFriend();
			}
		}
		else if (sProName == TConst.Proc.C2SFindRoom)
		{
			// A non-zero room id opens the join dialog with the room's name and base gold. 0 sets
			// createRoomWrong to 2 and shows the not-found tip.
			int iRoomid = args[TConst.Param.roomid].AsInt();
			string sName = args[TConst.Param.name].AsString();
			int iBasegold = args[TConst.Param.basegold].AsInt();

			//0为不成功
			if (iRoomid != 0)
			{

				CreatOrJoinRoomPanel.instance.OpenJoinRoom(iRoomid.ToString(), sName, iBasegold);
			}
			else
			{
				Common.createRoomWrong = 2;
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"], LanguageData.LanguageWorked["CREATEROOM_content_findN"], true);
			}
		}

		else if (sProName == TConst.Proc.C2SCreateRoom)
		{
			// A non-zero id stores the room and sets isChangeRoom to 4, then goes through the
			// loading scene into the game scene. S2CLeaveRoom gives 4 its own case. An id of 0
			// clears the stored room id and password and sets createRoomWrong to 1.
			int iRoomid = args[TConst.Param.roomid].AsInt();
			//0为不成功
			if (iRoomid != 0)
			{
				Common.roomid = iRoomid;
				Common.isChangeRoom = 4;
				Common.nextSceneName = TConst.Scene.GameScene;
				SceneManager.LoadScene(TConst.Scene.LoadingScene);
			}
			else
			{
				Common.roomid = 0;
				Common.roompwd = string.Empty;
				Common.createRoomWrong = 1;
				TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"], LanguageData.LanguageWorked["CREATEROOM_content_creatW"], true);
			}
		}
		else if (sProName == TConst.Proc.C2SEnterPwdRoom)
		{
			int iResult = args[TConst.Param.result].AsInt();
			// Any result of zero or less returns to the main scene, and the code is kept in
			// createRoomWrong (-1→5, -2→4, -3→3) for display there.
			if (iResult <= 0)   //1表示成功  小于0为失败   iResult -1.房间不存在 -2 未携带密码 -3 密码错误
			{
				Common.isChangeRoom = 0;
				Common.nextSceneName = TConst.Scene.MainScene;
				SceneManager.LoadScene(TConst.Scene.LoadingScene);
				// A result of 0, or a negative value other than -1 to -3, still returns to the
				// main scene but leaves createRoomWrong as it was.
				if (iResult == -1)
				{
					Common.createRoomWrong = 5;
				}
				else if (iResult == -2)
				{
					Common.createRoomWrong = 4;
				}
				else if (iResult == -3)
				{
					Common.createRoomWrong = 3;
				}

			}
		}

		else if (sProName == TConst.Proc.C2SShowHandle)                //当前是否能使用血拼功能
		{
			int iRes = args[TConst.Param.result].AsInt();
			if (iRes == 0)
			{
				Debug.Log("可以血拼");
			}
			else
			{
				Debug.Log("不能血拼");
			}
		}
		else if (sProName == TConst.Proc.C2SGetAllPwdRoom)
		{
			int nCount = 0;
			if (args[TConst.Param.roomlist].AsTable() == null)
			{
				nCount = 0;
			}
			else
			{
				nCount = args[TConst.Param.roomlist].AsTable().Count;
			}
			int maxNum = args[TConst.Param.maxnum].AsInt();
			PlayerData.Instance.PrivateRoomInfoList.Clear();
			PrivateRoomPanel.instance.maxNum = maxNum;
			// The list is cleared and maxNum stored on every reply. The page number changes and
			// the panel refreshes only when there are rooms and maxNum is non-zero, with
			// PrivateRoomPanel.isNext deciding whether the page goes up or down.
			if (nCount > 0 && maxNum != 0)
			{
				if (PrivateRoomPanel.isNext)                            //判断翻页的方向，并让当前页面数随之变化
				{
					PrivateRoomPanel.instance.ADDPageNum();
				}
				else
				{
					PrivateRoomPanel.instance.DELPageNum();
				}
				for (int i = 0; i < nCount; i++)
				{
					PrivateRoom info = new PrivateRoom();
					info.roomid = args[TConst.Param.roomlist].AsTable()[i][TConst.Param.id].AsInt();
					info.roomname = args[TConst.Param.roomlist].AsTable()[i][TConst.Param.name].AsString();
					info.bootamount = args[TConst.Param.roomlist].AsTable()[i][TConst.Param.basegold].AsInt();
					info.number = args[TConst.Param.roomlist].AsTable()[i][TConst.Param.roomnum].AsInt();
					PlayerData.Instance.PrivateRoomInfoList.Add(info);
				}
                PrivateRoomPanel.instance.UpdatePrivateRoom();

            }
            
        }

        else if (sProName == TConst.Proc.C2SGetRewardRecord)
        {
            Debug.Log("接收奖池消息");
            // Unlike the other list replies, a new local list is built and passed to the jackpot
            // panel instead of being stored in PlayerData. With no table, the panel still receives
            // an empty list.
            List<JackpotItemInfo> itemInfoList = new List<JackpotItemInfo>();
            int count;
            if (args[TConst.Param.rewardUserList].AsTable() == null)
            {
                count = 0;//代表没有中奖消息
            }
            else
            {
                count = args[TConst.Param.rewardUserList].AsTable().Count;
            }

            for (int j = 0; j < count; j++)
            {
                JackpotItemInfo info = new JackpotItemInfo();
                info.name = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.user].AsString();
                info.rewardGold = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.rewardgold].AsInt();
                info.rewardType = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.rewardType].AsInt();
                info.rewardTime = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.rewardTime].AsString();
                info.card1 = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.cards1].AsInt();
                info.card2 = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.cards2].AsInt();
                info.card3 = args[TConst.Param.rewardUserList].AsTable()[j][TConst.Param.cards3].AsInt();
                itemInfoList.Add(info);
            }

            JackpotPanelManager.Instance.UpdateJackpotInfo(itemInfoList);
        }

        else if (sProName == TConst.Proc.C2SModfiyInfo)
        {
            int iResult = args[TConst.Param.result].AsInt();

            // Every outcome touches the UI only in the main scene. Codes other than 10, 20, 1 and
            // 2 are ignored.
            if (iResult == 10)
            {
                //更改性别成功
                if(SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    PersonPanelManager.instance.UpdatPlayerSex();
                    PersonPanelManager.instance.UpdateGenderSprite();
                }
                
            }
            else if (iResult == 20)
            {
                //更改名字成功
                if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    PersonPanelManager.instance.UpdatPlayerNickName();
                    PersonPanelManager.instance.UpdateNickName();
                }
                
            }
            else if (iResult == 1)
            {
                //更改性别失败  “你今天已经保存也够多次修改了。请稍后再试。”
                if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["Tips"], LanguageData.LanguageWorked["CHANGEGENDER_content_more"], true);
                }
                
            }
            else if (iResult == 2)
            {
                //更改名字失败  “你今天已经保存也够多次修改了。请稍后再试。”
                if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["Tips"], LanguageData.LanguageWorked["CHANGENAME_content_error"], true);
                }

                
            }
        }

        else if (sProName == TConst.Proc.C2SGetExchangeList)
        {
            int nCount = 0;
            if (args[TConst.Param.listinfo].AsTable() == null)
            {
                nCount = 0;
            }
            else
            {
                nCount = args[TConst.Param.listinfo].AsTable().Count;
            }
            int maxNum = args[TConst.Param.maxnum].AsInt();
            PlayerData.Instance.ExchangeList.Clear();
            // The history is cleared first. It is refilled and the scroll view updated only when
            // maxnum and the entry count are both non-zero; otherwise the no-item tip is shown.
            if (maxNum != 0 && nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {
                    RedeemHistory info = new RedeemHistory();
                    info.time = args[TConst.Param.listinfo].AsTable()[i][TConst.Param.time].AsInt();
                    info.type = args[TConst.Param.listinfo].AsTable()[i][TConst.Param.type].AsInt();
                    info.val = args[TConst.Param.listinfo].AsTable()[i][TConst.Param.val].AsInt();
                    info.coupon = args[TConst.Param.listinfo].AsTable()[i][TConst.Param.coupon].AsInt();

                    PlayerData.Instance.ExchangeList.Add(info);
                }
                RedeemHistoryScrollView.Instance.UpdateHistoryListData(maxNum);
            }
            else
            {
                RedeemPanelManager.Instance.UpdateNoItemTips(true);
            }

        }

        else if (sProName == TConst.Proc.handshake)
		{
			OnHandshake();
		}
		//心跳包
		else if (sProName == TConst.Proc.heartbeat)
		{
			Debug.Log("心跳包回调");
			// Each heartbeat reply cancels one pending request counted by Heartbeat.
			m_Heartbeat--;
		}
	}

	public void OnHandshake()
	{
	}

	/// <summary>
	/// 心跳包发送
	/// 6次未收到回调回到login场景
	/// </summary>
	public void Heartbeat()
	{
		// The request is counted before the check. After six calls with no reply in between, the
		// counter reaches 6: the socket is closed, the loading scene loads with the login scene as
		// next, and no heartbeat is sent. Example: five unanswered sends leave it at 5, and the
		// sixth call reaches 6.
		m_Heartbeat++;
		if (m_Heartbeat >= 6)
		{
			Debug.Log("==========连接超时===========");
			//断开链接
			CloseSocket();

            //连接超时  回到登录界面
            Common.nextSceneName = TConst.Scene.LoginScene;
            SceneManager.LoadScene(TConst.Scene.LoadingScene);

            return;
		}
		// The heartbeat request carries a msg field of 0.
		SendTable(TConst.Proc.heartbeat, new object[] { TConst.Param.msg, 0 });
	}

	public override void OnDisconnect()
	{
		Util.Log("网络连接失败处理:" + m_Heartbeat);
		// Resetting the counter here means heartbeat counting starts from zero after a disconnect.
		m_Heartbeat = 0;
	}

	/// <summary>
	/// Handles messages pushed by the server. A null args is dropped before any branch runs, so the
	/// branches below index args without checking it.
	/// </summary>
	public override void OnRequestHandle(string sProName, SpObject args)
	{
		if (args == null)
		{
			return;
		}
		Util.Log("OnRequestHandle ++++++++++++++++++++++++++++++++++++++++++ :" + sProName);
		if (sProName == TConst.Proc.G2CRoleinfo)
		{
            // Role info always sends the client through the loading scene toward the main scene
            // and copies the data into PlayerData. If the active scene is still the game scene,
            // the data is also added to the common player list.
            Common.nextSceneName = TConst.Scene.MainScene;
            SceneManager.LoadScene(TConst.Scene.LoadingScene);

			PlayerData.Instance.UpdatePlayerInfo(args);
            Common.isBackLoginScene = true;

			Scene scene = SceneManager.GetActiveScene();
			if (scene.name == TConst.Scene.GameScene)
			{
				PlayerData.Instance.AddInfoToPlayerCommonList(args);
			}
		}
		else if (sProName == TConst.Proc.S2CEnterRoom)
		{
			//进入房间成功将玩家信息显示在面板上
			int iID = args[TConst.Param.id].AsInt();
			string sImage = args[TConst.Param.image].AsString();
			string sName = args[TConst.Param.name].AsString();
			long iGold = args[TConst.Param.gold].AsLong();
			int iPosition = args[TConst.Param.pos].AsInt();
			int iState = args[TConst.Param.state].AsInt();
			int iWinnum = args[TConst.Param.winnum].AsInt();
			int iLoosenum = args[TConst.Param.losenum].AsInt();
			int iCoupon = args[TConst.Param.coupon].AsInt();
			int iSex = args[TConst.Param.sex].AsInt();

            Debug.Log("args  name="+ args[TConst.Param.name].AsString());

            if (PlayerData.Instance.GameID == iID)
            {
                // The offset is taken from the local player's own entry, so that their server seat
                // lands on Common.userSateId on screen. Example: server seat 4 with userSateId 3
                // gives 4 - 3 + 1 = 2. Only entries handled after this one use the new offset;
                // earlier ones used the value already held, which is 0 after leaving a room.
                sateID_DIF = iPosition - Common.userSateId + 1;

                Debug.Log("玩家服务器作为id：" + iPosition+"-----座位差值为："+sateID_DIF);

            }

            // Converts a server seat to a screen seat from 1 to 5. With offset 2, seat 4 gives
            // (4-2+5)%5+1 = 3 (the local seat), seat 1 gives 5 and seat 2 gives 1. The +5 keeps
            // the dividend non-negative while seat minus offset is at least -5, because C# % keeps
            // the dividend's sign. Every branch that maps seats repeats this formula.
            int client_iPosition = (iPosition - sateID_DIF + 5 ) % 5 + 1;

            Debug.Log("该协议对应屏幕位置为：" + client_iPosition);

            PlayerInfo info = new PlayerInfo();
			info.id = iID;

            // A blank image name is replaced with "2".
            if (sImage.Trim() == string.Empty)
            {
                info.image = "2";
            }
            else
            {
                info.image = sImage;
            }

            


			info.nickName = sName;
			info.seatid = iPosition;
            info.gold = iGold;
            info.clientid = client_iPosition;
            info.winnum = iWinnum;
            info.losenum = iLoosenum;
            info.coupon = iCoupon;
            info.state = iState;
            info.sex = iSex;
			// The player is appended without checking for an existing entry with the same id.
			PlayerData.Instance.PlayerInfoInRoom.Add(info);



			//更新玩家状态
			if (OtherPlayerData.Instance.playerStateEnterRoom.ContainsKey(client_iPosition))
			{
				// The entry state is stored per screen seat, replacing any value already kept for
				// that seat.
				OtherPlayerData.Instance.playerStateEnterRoom[client_iPosition] = iState;
			}
			else
			{
				OtherPlayerData.Instance.playerStateEnterRoom.Add(client_iPosition, iState);
			}
			// The seat's game state starts as quit and becomes Preparation only if the room is
			// preparing. A player who enters in any other room state stays marked quit.
			OtherPlayerData.Instance.playerState[client_iPosition - 1] = (int)TConst.GameState.quit;
			if (roomState == (int)TConst.RoomState.Preparation)
			{
				OtherPlayerData.Instance.playerState[client_iPosition - 1] = (int)TConst.GameState.Preparation;
			}

			Scene scene = SceneManager.GetActiveScene();
			if (scene.name == TConst.Scene.GameScene)
			{
				//玩家进入房间时显示面板
				ZhaJinHuaPanelManager.Instance.UpdateClientPlayer(info);
			}
        }

		else if (sProName == TConst.Proc.S2CLeaveRoom)
		{
            // m_isGame is cleared for every leave message, before the scene check.
            ZhaJinHuaPanelManager.Instance.m_isGame = false;

            Scene scene = SceneManager.GetActiveScene();
			if (scene.name != TConst.Scene.GameScene)
			{
				return;
			}
			int iID = args[TConst.Param.id].AsInt();
			int iPosition = args[TConst.Param.pos].AsInt();

			// When the local player leaves, all per-room state is reset: the seat offset, both
			// bettor markers, the seen flag, roomState, every seat state, cards, both player lists
			// and the all-in flag. The next scene is the login scene if isCloseClientInRoom is
			// set, and the main scene otherwise.
			if (iID == PlayerData.Instance.GameID)
			{              
                sateID_DIF = 0;

                sellID = 100000;
                lastSeatID = 0;

				Common.isUserInfo = true;


                Common.clickFriendType = 1;

                PlayerData.Instance.IsSeen = false;

                if (Common.isCloseClientInRoom)
                {
                    Common.nextSceneName = TConst.Scene.LoginScene;
                }
                else
                {
                    Common.nextSceneName = TConst.Scene.MainScene;
                }
                

				roomState = 0;

				for (int i = 0; i < OtherPlayerData.Instance.playerState.Length; i++)
				{
					OtherPlayerData.Instance.playerState[i] = 0;
				}
				OtherPlayerData.Instance.ClearAllCards();
				PlayerData.Instance.PlayerInfoInRoom.Clear();
				OtherPlayerData.Instance.playerStateEnterRoom.Clear();
                ZhaJinHuaPanelManager.Instance.isAllIn = false;
				// isChangeRoom decides what follows. Change1 (table switch) becomes Change2, and
				// the game panel is reinitialised in place behind a loading overlay without
				// loading a scene. 4 is reset to 0 and the loading scene loads, and any other
				// value also loads the loading scene.
				if (Common.isChangeRoom == TConst.ChangeRoomState.Change1)//换桌
				{
					Debug.Log("换桌！");
					Common.isChangeRoom = TConst.ChangeRoomState.Change2;
					if (ZhaJinHuaPanelManager.Instance)
					{
						ZhaJinHuaPanelManager.isSwitch = true;
						ZhaJinHuaPanelManager.Instance.InitPanelInfo();
						GameLoadPanelManager.Instance.OpenLoading();
					}

                    Debug.Log("开始换桌： " + Time.time);
                }

				else if (Common.isChangeRoom == 4)//创建房间后进入
				{
					Common.isChangeRoom = 0;
					SceneManager.LoadScene(TConst.Scene.LoadingScene);
				}
				else
				{
                    SceneManager.LoadScene(TConst.Scene.LoadingScene);
                }

			}
			else
			{
                // For another player, the wait-state cleanup recycles the hand if the room is
                // waiting or a comparison is under way; otherwise the in-game cleanup deletes
                // their cards. The player is then removed from the seat state map and the room
                // list. With one seat or none left, the game display is refreshed.
                int client_iPosition = (iPosition - sateID_DIF + 5) % 5 + 1;

                //清空界面显示数据     
                if (roomState == (int)TConst.RoomState.Wait || isShowCard)      //发牌
                {
                    ZhaJinHuaPanelManager.Instance.PlayerExitRoom_wait(iID);                  //退出玩家数据
                    ZhaJinHuaPanelManager.Instance.ClearSeatList_Wait(client_iPosition);      //清除座位信息
                    ZhaJinHuaPanelManager.Instance.ClearCard(client_iPosition);               //回收手牌
                }
                else
                {
                    ZhaJinHuaPanelManager.Instance.PlayerExitRoom(iID);
                    ZhaJinHuaPanelManager.Instance.ClearSeatList(client_iPosition);
                    ZhaJinHuaPanelManager.Instance.DeleteUserCards(client_iPosition);
                }

                OtherPlayerData.Instance.playerStateEnterRoom.Remove(client_iPosition);



				PlayerData.Instance.DeletePlayerFromPlayerInfo(iID);

				if (ZhaJinHuaPanelManager.Instance.PlayerSeat.Count <= 1)
				{
					ZhaJinHuaPanelManager.Instance.UpdateGameShow();
				}


            }
		}

		else if (sProName == TConst.Proc.S2CStateChange)
		{
            // Seat state changes are ignored outside the game scene.
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != TConst.Scene.GameScene)
            {
                return;
            }
            //房间内某玩家状态发生改变
            int iID = args[TConst.Param.id].AsInt();
			int iState = args[TConst.Param.iState].AsInt();



			switch (iState)
			{
				case (int)TConst.GameState.wait:
    
					
					break;
				case (int)TConst.GameState.Preparation:
					break;

				// Only the game state changes anything in this group: it sets m_isGame. Wait and
				// Preparation do nothing here.
				case (int)TConst.GameState.game:
					ZhaJinHuaPanelManager.Instance.m_isGame = true;
					break;
				case (int)TConst.GameState.Custom1:
					//看牌
					if (iID != PlayerData.Instance.GameID)
					{
						// The Custom1 (seen) state is drawn only for other players: their packed
						// mark is hidden, the seen mark shown, and the check sound played at their
						// screen seat unless a comparison is running.
						ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowPacked(false);
						ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowSeen(true);

                        int clientid = PlayerData.Instance.GetPlayerInfo(iID).clientid;

                        if (!isShowCard)
                        {
                            AudioSourceManager.Instance.PlaySounds("Check", clientid);
                        }
                        
                    }
					break;

				case (int)TConst.GameState.Custom2:
                    Debug.Log("有玩家弃牌、状态是5");
                    //弃牌
                    if (iID != PlayerData.Instance.GameID)
                    {
                        // For another player's fold, the screen seat comes from the panel's stored
                        // SeatPos. In the waiting room state their cards are recycled; otherwise
                        // the packed mark is shown.
                        int iPosition2 = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).SeatPos;
                        
                        int client_iPosition2 = (iPosition2 - sateID_DIF + 5 ) % 5 + 1;

                        if (roomState == (int)TConst.RoomState.Wait)
                        {
                            ZhaJinHuaPanelManager.Instance.ClearCard(client_iPosition2);        //弃牌的玩家的牌回收
                        }
                        else
                        {
                            ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowPacked(true);
                        }
                        ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowSeen(false);
                        AudioSourceManager.Instance.PlaySounds("Pack", client_iPosition2);
                        ZhaJinHuaPanelManager.Instance.LoserScreenShow(iID);
                    }
					else
					{
						//玩家弃牌
                        if(PlayerData.Instance.GetPlayerInfo(iID) != null)
                        {
                            // For the local player, the packed view and sound run only if their
                            // room entry exists. The all-in flag is cleared in every case.
                            Scene scene1 = SceneManager.GetActiveScene();
                            if (scene1.name == TConst.Scene.GameScene)
                            {
                                int clientId = PlayerData.Instance.GetPlayerInfo(iID).clientid;
                                ZhaJinHuaPanelManager.Instance.UpdatePackedShow();
                                AudioSourceManager.Instance.PlaySounds("Pack", clientId);
                            }
                        }
                        
                        ZhaJinHuaPanelManager.Instance.isAllIn = false;

                    }
                    //赢家判定
                    if (OtherPlayerData.Instance.HaveCardsNum() == 1)
                    {
                        // After any fold, if exactly one seat still holds cards, that seat is
                        // declared the winner and its screen seat is stored as WinSeatId.
                        int clientID = OtherPlayerData.Instance.GetHaveCardsPlayer();

                        Debug.Log("赢家的客户端位置");
                        ZhaJinHuaPanelManager.Instance.WinSeatId = clientID;

                        ZhaJinHuaPanelManager.Instance.ShowTheWinnerFlash(clientID);
                        ZhaJinHuaPanelManager.Instance.WinTheGame(clientID);
                    }

                    break;
				case (int)TConst.GameState.Custom3:
					//输了
					if (iID != PlayerData.Instance.GameID)
					{
						// The Custom3 (lost) state clears both marks for another player. For the
						// local player, only the player_3 sprite is dimmed to 0.6 alpha.
						ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowSeen(false);
						ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(iID).ShowPacked(false);
                        ZhaJinHuaPanelManager.Instance.LoserScreenShow(iID);
                    }
					else
					{
						ZhaJinHuaPanelManager.player_3.transform.GetComponent<UISprite>().alpha = 0.6f;                 //玩家自己输了
					}
					break;
				default:
					break;
			}
		}


		
		else if (sProName == TConst.Proc.S2CRoomState)
		{
            string str = "当前所处场景  =  ";
            Scene scene1 = SceneManager.GetActiveScene();
            Debug.Log(str + scene1.name);

			if (args == null)
			{
				return;
			}
			// roomState is stored before the scene check, so it stays up to date in every scene.
			// Only the panel update is skipped outside the game scene.
			roomState = args[TConst.Param.rState].AsInt();         //-1：异常，0正常结束，1准备，2等等，3游戏中


			Scene scene = SceneManager.GetActiveScene();
			if (scene.name != TConst.Scene.GameScene)
			{
				return;
			}


			ZhaJinHuaPanelManager.Instance.RoomStateChanged(roomState);
		}

		else if (sProName == TConst.Proc.S2CRoomInfo)          //进入房间前后  获取房间信息
		{
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != TConst.Scene.GameScene)
            {
                return;
            }

			if (args == null)
			{
				return;
			}
			int iState = args[TConst.Param.state].AsInt();    //1准备    2等待    3游戏中

            int iRound = args[TConst.Param.round].AsInt();

            // Round, base bet and pot are copied first. The chipsStart set here is the value the
            // Basegold attribute later compares against to tell a call from a raise.
            PlayerData.Instance.PlayRoundNum = iRound;
            ZhaJinHuaPanelManager.Instance.roundsNum.text = iRound.ToString();

            int iBasegold = args[TConst.Param.basegold].AsInt();

            Common.chipsStart = iBasegold;

            long iGold = args[TConst.Param.gold].AsLong();

            ZhaJinHuaPanelManager.Instance.SetPotText(iGold);

            int iSell = args[TConst.Param.sell].AsInt();           //当前进行操作的玩家位置

            // The current actor goes through SelectSell, which may show this client's action
            // controls and countdown.
            SelectSell(iSell);

            int iInvite = args[TConst.Param.invite].AsInt();       //代表发起比牌的玩家id 
            int iInvitee = args[TConst.Param.invitee].AsInt();     //代表被比牌的玩家id

            // Both ids must be positive for a comparison to be in progress; the waiting hint is
            // shown only when the local player is not the one challenged, and it stops if either
            // player is unknown.
            if (iInvite > 0 && iInvitee > 0)           //俩玩家id均存在    且被比牌的人不是自己
            {
                if(iInvitee != PlayerData.Instance.GameID)
                {
                    if (PlayerData.Instance.GetPlayerInfo(iInvite) == null || PlayerData.Instance.GetPlayerInfo(iInvitee) == null)
                    {
                        // Returning when either player is unknown also skips the room id and
                        // banker updates that follow.
                        return;
                    }
                    string strRequest = "weit for asking from "+ PlayerData.Instance.GetPlayerInfo(iInvite).nickName + " to " + PlayerData.Instance.GetPlayerInfo(iInvitee).nickName;
                    ZhaJinHuaPanelManager.Instance.SetBeginTipsShow(true, strRequest);
                }
                
            }

            int iRoomid = args[TConst.Param.roomid].AsInt();

            PlayerData.Instance.Roomid = iRoomid;

            ZhaJinHuaPanelManager.Instance.UpdateRoomIDBox(iRoomid);

            int iBanker = args[TConst.Param.banker].AsInt();
            SelectBanker(iBanker);

        }
		else if (sProName == TConst.Proc.S2CRoomAttrChange)
		{
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != TConst.Scene.GameScene)
            {
                return;
            }
            if (args == null)
			{
				return;
			}
			// Each message carries one key and one integer value, and the switch updates only that
			// attribute.
			string sKey = args[TConst.Param.key].AsString();     //根据屏幕上的情况来    
			int iVal = args[TConst.Param.val].AsInt();
			switch (sKey)
			{
				case TConst.Data.State:       //判断房间当前状态变化   00已结束    1准备   2等待  3三局结束/游戏中
					// Only value 1 (preparing) acts here. It refreshes the game display and resets
					// sellID, lastSeatID and isFirstChip for a new game.
					if (iVal == 1)
					{
						ZhaJinHuaPanelManager.Instance.UpdateGameShow();
						sellID = 100000;
						lastSeatID = 0;
						isFirstChip = true;
					}
					break;

                //游戏中玩家人数大于等于1就会触发这个协议
				case TConst.Data.Round:        //根据这个数值开始揭开底牌
					PlayerData.Instance.PlayRoundNum = iVal;
					ZhaJinHuaPanelManager.Instance.roundsNum.text = iVal.ToString();
					break;

				case TConst.Data.Basegold:          //根据底注引起的变化
					// The new base bet is compared with the stored one. Equal means a call
					// (isAddChip false), larger means a raise (true), and a smaller value leaves
					// isAddChip unchanged. The new value is then stored. Example: 50 followed by
					// 100 counts as a raise.
					if (Common.chipsStart == iVal)
					{
                        Debug.Log("底注没变，跟注！！！");
						Common.isAddChip = false; //底注跟本局相同   代表跟注
					}
					else if (Common.chipsStart < iVal)
					{
                        Debug.Log("底注变大，加注！！！");
                        Common.isAddChip = true;   //底注增大   代表加注
					}
					Common.chipsStart = iVal;
					
					break;
				case TConst.Data.Gold:			//注码变化前
					// The pot shown before the update is read first, so only a rise in the pot
					// animates chips. An equal or lower pot only updates the text.
					int iGold = ZhaJinHuaPanelManager.Instance.GetPotText();
					ZhaJinHuaPanelManager.Instance.SetPotText(iVal);

					if (iVal > iGold)
					{
                        Debug.Log("当前仍筹码的玩家位置为：" + sellID);
						// sellID still at 100000 means no turn has been given yet, so the rise is
						// the antes. Once per game, and only if playerState[2] (screen seat 3) is
						// not quit, every seat gets the ante animation. The branch then returns
						// without playing a sound.
						if (sellID == 100000)
						{
							//当第一局游戏开始时，先获知有哪些玩家已经仍了底注
							if (isFirstChip && OtherPlayerData.Instance.playerState[2] != (int)TConst.GameState.quit)
							{
								int baseChip = Common.chipsBase;
								// The ante shown scales with the game level: ×10 at Middle and
								// ×100 at Advanced. Example: chipsBase 100 at Middle shows 1000.
								if (Common.gameLevel == (int)Common.GameLevel.Middle)
								{
									baseChip = Common.chipsBase * 10;
								}
								else if (Common.gameLevel == (int)Common.GameLevel.Advanced)
								{
									baseChip = Common.chipsBase * 100;
								}
								for (int i = 0; i < ZhaJinHuaPanelManager.Instance.PlayerSeat.Count; i++)
								{
									ZhaJinHuaPanelManager.Instance.StartChipsAnimation(ZhaJinHuaPanelManager.Instance.PlayerSeat[i], baseChip.ToString());
								}
								isFirstChip = false;
							}

							return;
						}

						// Otherwise chips fly from the current bettor's seat, and the call or
						// raise sound follows isAddChip. Both sounds are muted during a
						// comparison.
						ZhaJinHuaPanelManager.Instance.StartChipsAnimation(sellID, string.Empty);

						if (!Common.isAddChip)
						{
                            Debug.Log("两局注码差等于底注，跟注" + isShowCard);
                            if(!isShowCard)
                            {
                                AudioSourceManager.Instance.PlaySounds("Chaal", sellID);
                            }
                            
						}
						else
						{
                            Debug.Log("两局注码差大于底注，加注 " + isShowCard);

                            if(!isShowCard)
                            {
                                AudioSourceManager.Instance.PlaySounds("Raise", sellID);
                            }
                            
						}
					}
					
					break;
				case TConst.Data.Banker:
					SelectBanker(iVal);
					break;
				case TConst.Data.Sell:     //发牌过程中变化，控制选定赌注选项 发牌阶段出现玩家id
                    // A new turn clears the comparison hint and flag before SelectSell runs.
                    ZhaJinHuaPanelManager.Instance.SetBeginTipsShow(false, string.Empty);
                    isShowCard = false;
                    SelectSell(iVal);
                    break;
				case TConst.Data.Invite:
					// The inviter is only recorded here; the Invitee message reads it.
					innviteId = iVal;

                    isShowCard = true;

                    break;
				case TConst.Data.Invitee:
                    // When the local player is challenged and an inviter is known, the request
                    // panel opens only if more than two players still hold cards. The Show sound
                    // plays at sellID while isShowCard is set.
                    if (iVal == PlayerData.Instance.GameID)
                    {
                        Debug.Log("玩家自己被比牌 " + innviteId);

                        if (innviteId > 0)           //俩玩家id均存在    且被比牌的人是自己
                        {
                            Debug.Log("innviteId========= " + innviteId);
                            if (OtherPlayerData.Instance.HaveCardsNum() > 2)
                            {
                                ZhaJinHuaPanelManager.Instance.UpdateRequestCol(true, innviteId);
                            }
                        }

                        if (isShowCard)
                        {
                            AudioSourceManager.Instance.PlaySounds("Show", sellID);
                        }
                        

                    }
                    else
                    {
                        Debug.Log("其他玩家被比牌");
                        // For another challenged player, a hint names both players and the Show
                        // sound plays at the challenged player's screen seat. An unknown inviter
                        // returns before innviteId is cleared.
                        if(innviteId > 0)
                        {
                            if (PlayerData.Instance.GetPlayerInfo(innviteId) == null)
                            {
                                return;
                            }
                            string strRequest = "wait for asking from " + PlayerData.Instance.GetPlayerInfo(innviteId).nickName + " to " + PlayerData.Instance.GetPlayerInfo(iVal).nickName;
                            ZhaJinHuaPanelManager.Instance.SetBeginTipsShow(true, strRequest);

                            if (isShowCard)
                            {
                                AudioSourceManager.Instance.PlaySounds("Show", PlayerData.Instance.GetPlayerInfo(iVal).clientid);
                            }
                        }
                    }
                    // Clearing innviteId means a later Invitee message needs a new Invite first.
                    innviteId = 0;

                    break;
				default:
					break;
			}

		}
		else if (sProName == TConst.Proc.S2CShowCards)      //比牌出结果
		{
            if (SceneManager.GetActiveScene().name != TConst.Scene.GameScene)
            {
                return;
            }

			// Winner and loser arrive as server seats. They are converted with the offset formula
			// for the panel calls, while the raw seats and the offset go to the PK panel and
			// SelectPlayerInfoByPos.
			int iWindID = args[TConst.Param.wind].AsInt();
			int iFallID = args[TConst.Param.fall].AsInt();
            
            ZhaJinHuaPanelManager.Instance.WinTheGame((iWindID - sateID_DIF + 5) % 5 + 1);
		    ZhaJinHuaPanelManager.Instance.ClearPlayerShow((iFallID - sateID_DIF + 5) % 5 + 1);

            ZhaJinHuaPanelManager.Instance.WinSeatId = (iWindID - sateID_DIF + 5) % 5 + 1;

            // Stored so that S2CWinCards can place the loser's cards at this screen seat.
            loserSeatID = (iFallID - sateID_DIF + 5) % 5 + 1;

            ZhaJinHuaPanelManager.Instance.SetBeginTipsShow(false, string.Empty);
            PKPanelManager.Instance.OpenPKPanel(iWindID, iFallID, sateID_DIF);

            //比牌输家不是自己
            if (Common.userSateId != (iFallID - sateID_DIF + 5) % 5 + 1)
            {
                // A losing other player is dimmed and shrunk to 0.8 scale. A losing local player
                // only has the player_3 sprite dimmed.
                ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(iFallID).transform.GetComponent<UISprite>().alpha = 0.6f;
                ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(iFallID).transform.localScale = new Vector3(0.8f,0.8f,1);
            }
            //自己输了
            else
            {
                ZhaJinHuaPanelManager.player_3.transform.GetComponent<UISprite>().alpha = 0.6f;
            }

            // If the local player lost and holds fewer than 1000 gold, the in-game fund panel
            // opens.
            if (loserSeatID == Common.userSateId && PlayerData.Instance.GoldNum < 1000)
            {
                Debug.Log("玩家筹码少于1000，领取救济金");
                FundInGamePanelManager.Instance.OpenFundPanel();
            }
        }

		else if (sProName == TConst.Proc.S2CAttrChange)
		{
			//角色属性变化
			string sAttr = args[TConst.Param.sAttr].AsString();
			long lVal = args[TConst.Param.val].AsLong();
			int pid = args[TConst.Param.pid].AsInt();
            Debug.Log("玩家id为" + PlayerData.Instance.GameID);
			if (sAttr == TConst.Data.gold)
			{
                // In the game scene, the local player's gold goes to PlayerData. UserHaveGold(4)
                // is called once right after a won hand flagged by S2CWinCards, and
                // UserHaveGold(0) otherwise. Other players' gold goes to their seat panel, and the
                // room entry for pid is updated in both cases.
                if (SceneManager.GetActiveScene().name == TConst.Scene.GameScene)
				{
					if (pid == PlayerData.Instance.GameID)//玩家金币变化
					{
                        PlayerData.Instance.GoldNum = lVal;

                        if (ZhaJinHuaPanelManager.isFinished == true)
                        {
                            ZhaJinHuaPanelManager.Instance.UserHaveGold(4);
                            ZhaJinHuaPanelManager.isFinished = false;
                        }
                        else
                        {
                            ZhaJinHuaPanelManager.Instance.UserHaveGold(0);
                        }

                    }
					else
					{
						if (ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(pid) != null)//其他玩家金币变化
						{
							ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(pid).UpdatePlayerInfo_Game_Gold(lVal);
						}
					}
					if (PlayerData.Instance.GetPlayerInfo(pid) != null)
					{
						PlayerData.Instance.GetPlayerInfo(pid).gold = lVal;
					}

				}
                else
                {
                    // Outside the game scene only the local player's gold is handled. Below 1000
                    // gold, the fund panel opens.
                    if (pid != PlayerData.Instance.GameID)
                    {
                        return ;
                    }

                    PlayerData.Instance.GoldNum = lVal;
                    HallPanel_NewPanelManager.Instance.SetPlayerGold();
                    RedeemPanelManager.Instance.UpdateChipsNum();

                    if (lVal < 1000)
                    {
                        Debug.Log("玩家筹码少于1000，领取救济金");
                        FundPanelManager.Instance.OpenFundPanel();
                    }
                }
				// The store count refreshes whenever the store panel exists, in either scene,
				// except when the branch above has already returned for another player.
				if (StorePanelManager.Instance)
				{
					StorePanelManager.Instance.UpdateChipsNum();
				}
			}
			else if (sAttr == TConst.Data.TempGold)
			{
				Scene scene = SceneManager.GetActiveScene();
				if (scene.name != TConst.Scene.GameScene)
				{
					return;
				}
				// Temporary gold is shown only on other players' seats.
				if (pid == PlayerData.Instance.GameID)//玩家金币变化
				{
				}
				else
				{
					PlayerInfoShow infoControl = ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(pid);
					if (infoControl != null)//其他玩家临时金币变化
					{
						ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByID(pid).UpdatePlayerInfo_Game_Chip(lVal);
					}
				}
               
            }
			else if (sAttr == TConst.Data.horn)
			{
				if (pid == PlayerData.Instance.GameID)//玩家喇叭变化
				{
                    PlayerData.Instance.HornNum = (int)lVal;
                }
			}
			else if (sAttr == TConst.Data.taskhint)
			{
                // The task hint is always stored; the hall marker is refreshed only in the main
                // scene.
                PlayerData.Instance.Taskhint = (int)lVal;
                if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    HallPanel_NewPanelManager.Instance.UpdateActivityPoint();
                }
                
			}
			else if (sAttr == TConst.Data.coupon)
			{
                // In the main scene the coupon is taken as the local player's own, without
                // checking pid, and the store and redeem counts are refreshed.
                if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
                {
                    PlayerData.Instance.Coupon = (int)lVal;

                    if (StorePanelManager.Instance)
                    {
                        StorePanelManager.Instance.UpdateChipsNum();
                    }
                    RedeemPanelManager.Instance.UpdateChipsNum();
                }
                else
                {
                    // Outside the main scene the coupon is written to the room entry for pid;
                    // GetPlayerInfo returns null for players not in the room, as other branches
                    // check.
                    PlayerInfo info = PlayerData.Instance.GetPlayerInfo(pid);
                    if (info != null)
                    {
                        info.coupon = (int)lVal;
                    }
                }
			}
			else if (sAttr == TConst.Data.alms)
			{
				if (pid == PlayerData.Instance.GameID)//玩家救济金变化
				{
					PlayerData.Instance.Alms = (int)lVal;
                }
			}
			else if (sAttr ==TConst.Data.losenum)
			{
				// Win and loss counts are updated only when the room list holds more than one
				// player, for every entry whose id matches pid.
				int iPlayerCount = PlayerData.Instance.PlayerInfoInRoom.Count;
				if (iPlayerCount > 1)
				{
					for (int i = 0; i < iPlayerCount; i++)
					{
						if (PlayerData.Instance.PlayerInfoInRoom[i].id == pid)
						{
                            PlayerData.Instance.PlayerInfoInRoom[i].losenum = (int)lVal;
						}
					}
				}
			}
			else if (sAttr == TConst.Data.winnum)
			{

				int iPlayerCount = PlayerData.Instance.PlayerInfoInRoom.Count;
				if (iPlayerCount > 1)
				{
					for (int i = 0; i < iPlayerCount; i++)
					{
						if (PlayerData.Instance.PlayerInfoInRoom[i].id == pid)
						{
                            PlayerData.Instance.PlayerInfoInRoom[i].winnum = (int)lVal;
						}
					}
				}
			}

            else if (sAttr == TConst.Data.sexCnt)
            {
                PlayerData.Instance.SexCnt = (int)lVal;
            }

            else if (sAttr == TConst.Data.nameCnt)
            {
                PlayerData.Instance.NameCnt = (int)lVal;
            }

        }

        else if (sProName == TConst.Proc.S2COtherCards)
		{
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != TConst.Scene.GameScene)
            {
                return;
            }

            // The cards fields fill the loser array and the selfCards fields fill the winner array
            // passed to the PK panel.
            int cards1 = args[TConst.Param.cards1].AsInt();
			int cards2 = args[TConst.Param.cards2].AsInt();
			int cards3 = args[TConst.Param.cards3].AsInt();
			int iPos = args[TConst.Param.pos].AsInt();

			int selfCards1 = args[TConst.Param.selfCards1].AsInt();
			int selfCards2 = args[TConst.Param.selfCards2].AsInt();
			int selfCards3 = args[TConst.Param.selfCards3].AsInt();

            int[] loserIdArr = new int[] { cards1, cards2, cards3 };
            int[] winnerIdArr = new int[] { selfCards1, selfCards2, selfCards3 };

            PKPanelManager.Instance.ShowPoker(winnerIdArr, loserIdArr);
		}
		else if (sProName == TConst.Proc.S2CSysNotify)
		{
			string str = args[TConst.Param.val].AsString();

			// Every system notice is appended to Noticelist; the board opens only in the main
			// scene.
			PlayerData.Instance.Noticelist.Add(str);
            if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
            {         
                NoticeBoardPanelManager.Instance.OpenBoardPanel();
            }
		}

		else if (sProName == TConst.Proc.S2CNotify)
		{
			string msg = args[TConst.Param.val].AsString();
			string name = args[TConst.Param.name].AsString();

			// Player notices are shown as "name: message".
			string noticeStr = name + ": " + msg;
			NoticeBoardPanelManager.Instance.UpdateContentList(noticeStr);
		}

		else if (sProName == TConst.Proc.S2CRoomChat)
		{
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != TConst.Scene.GameScene)
            {
                return;
            }

            int iPoslocal = args[TConst.Param.pos].AsInt();
			string sVal = args[TConst.Param.val].AsString();

			// The speaker's server seat is mapped to a screen seat. With ChatType 0 the chat text
			// itself is the sound key, and with ChatType 1 the chat panel closes.
			int client_ipos = (iPoslocal - sateID_DIF + 5) % 5 + 1;

            Debug.Log("发送喊话玩家屏幕坐标：" + client_ipos);
            ZhaJinHuaPanelManager.Instance.ShowChat(client_ipos, sVal);


            if (PlayerData.Instance.ChatType == 0) //快捷聊天
            {
                AudioSourceManager.Instance.PlaySounds(sVal, client_ipos);
            }
            else if (PlayerData.Instance.ChatType == 1)
            {
                ChatPanel.instance.CloseChatPanel();
            }
		}

        else if (sProName == TConst.Proc.S2CGameNotify)
        {
            Common.noticeTitle = args[TConst.Param.title].AsString();
            Common.noticeContent = args[TConst.Param.str].AsString();
        }

        else if (sProName == TConst.Proc.S2COnlineRewardTime)
        {
            int index = args[TConst.Param.index].AsInt();
            int time = args[TConst.Param.time].AsInt();


            // The reward index and time are stored in Common, and the same time value starts the
            // timer.
            Common.getRewardCount = index;
            Common.getRewardTimeNext = time;
            //倒计时开始
            BackGroundMusicManager.Instance.StartTimer(time);
        }

        else if (sProName == TConst.Proc.S2CWinCards)
        {
            // At the end of a hand, m_isGame is cleared and the winner's cards are always shown.
            ZhaJinHuaPanelManager.Instance.m_isGame = false;

            int cards1 = args[TConst.Param.cards1].AsInt();
            int cards2 = args[TConst.Param.cards2].AsInt();
            int cards3 = args[TConst.Param.cards3].AsInt();

            int lose1 = args[TConst.Param.lose1].AsInt();
            int lose2 = args[TConst.Param.lose2].AsInt();
            int lose3 = args[TConst.Param.lose3].AsInt();

            // lose1 of 0 means no loser cards were sent. Otherwise the loser's cards go to the
            // screen seat saved by S2CShowCards.
            if (lose1 != 0)
            {
                int[] loseCardId = new int[] { lose1, lose2, lose3 };
                ZhaJinHuaPanelManager.Instance.ShowLoserCardsOnOver(loserSeatID, loseCardId);
            }

            int[] wincardIds = new int[] { cards1, cards2, cards3 };
            ZhaJinHuaPanelManager.Instance.ShowPlayerCardsWithClientId(wincardIds);

            // isFinished marks a local win, so the local player's next gold change in the game
            // scene calls UserHaveGold(4).
            if (ZhaJinHuaPanelManager.Instance.WinSeatId == Common.userSateId)
            {
                ZhaJinHuaPanelManager.isFinished = true;
            }

            ZhaJinHuaPanelManager.Instance.isAllIn = false;


            // A local player who did not win, never looked and had a loser hand shown asks to see
            // their own cards, but only when 3 is in NeedPokerList. If the local hand does not
            // hold 3 cards, it is laid out first.
            if (ZhaJinHuaPanelManager.Instance.WinSeatId != Common.userSateId && !PlayerData.Instance.IsSeen && lose1 != 0)
            {
                if (!ZhaJinHuaPanelManager.Instance.NeedPokerList.Contains(3))
                {
                    return;
                }
                if (OtherPlayerData.Instance.PlayerCards_3.Count != 3)
                {
                    ZhaJinHuaPanelManager.Instance.ShowUserCardsOnOver();
                }
                NetClient.Instance.SendSeeCards(PlayerData.Instance.GameID);
            }
        }

        else if (sProName == TConst.Proc.S2CUseItem)
        {
            // Seat values are passed as received, without the screen-seat conversion used
            // elsewhere.
            int fromSeatId = args[TConst.Param.spos].AsInt();
            int toSeatId = args[TConst.Param.tpos].AsInt();
            int itemId = args[TConst.Param.itemid].AsInt();
            ZhaJinHuaPanelManager.Instance.ShowGiftAnimation(fromSeatId, toSeatId, itemId);
        }

        else if (sProName == TConst.Proc.S2CAddFriend)
        {
            string name = args[TConst.Param.name].AsString();
            int pid = args[TConst.Param.pid].AsInt();
            // Friend requests are queued in two parallel lists. The tip shows the first queued
            // name (index 0), and only when the tips panel is not already open in the main scene.
            PlayerData.Instance.WaitForAddFriendName.Add(name);
            PlayerData.Instance.WaitForAddFriendID.Add(pid);
            if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
            {
                if (!TipsPanelManager.tipsPanel.activeSelf)
                {
                    string _name = PlayerData.Instance.WaitForAddFriendName[0];
                    string _content = _name+LanguageData.LanguageWorked["FriendAdd_Content"];
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FriendAdd_title"], _content, false);
                }
                
            }
		}
        else if (sProName == TConst.Proc.S2CInviteFriendRoom)
        {
            string name = args[TConst.Param.name].AsString();             //邀请者
            int pid = args[TConst.Param.pid].AsInt();            //被邀请者id
            int room = args[TConst.Param.room].AsInt();          //房间号
            int roomlv = args[TConst.Param.roomlv].AsInt();        //房间等级
            int basegold = args[TConst.Param.basegold].AsInt();       //当邀请和被邀请者在同一个等级时该参数才会拥有值

            InviteInfo info = new InviteInfo();
            info.name = name;
            info.gameid = pid;
            info.room = room;
            info.roomlv = roomlv;
            info.baseGold = basegold;

            // Invitations are queued the same way. The tip shows the first queued inviter, and
            // only when the tips panel is closed in the main scene.
            PlayerData.Instance.InviteMsgList.Add(info);
            if (SceneManager.GetActiveScene().name == TConst.Scene.MainScene)
            {
                if (!TipsPanelManager.tipsPanel.activeSelf)
                {
                    string _name = PlayerData.Instance.InviteMsgList[0].name;
                    string _content = _name + LanguageData.LanguageWorked["FRIENDINVITE_content"];
                    TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["FRIENDINVITE_title"], _content, false);
                }
            }

        }

        else if (sProName == TConst.Proc.S2CRoomChatExpression)
        {
            int iFaceId = args[TConst.Param.expressionId].AsInt();
            int iPos = args[TConst.Param.pos].AsInt();

            // Face id and seat are passed on as received, with no seat conversion.
            ZhaJinHuaPanelManager.Instance.PlayFaceAnimation(iPos, iFaceId);
        }

        //奖池变化协议
        else if (sProName == TConst.Proc.S2CRewardInfo)
        {
            string rewardAll = args[TConst.Param.rewardAll].AsString();
            int rewardGet = args[TConst.Param.rewardGet].AsInt();

            ZhaJinHuaPanelManager.Instance.SetJackpot(rewardAll,rewardGet);
        }
	}

    /// <summary>
    /// The banker's server seat is converted with the offset formula only to decide whether the
    /// banker is the local player; the icon update still receives the server seat.
    /// </summary>
    void SelectBanker(int seatid)
    {
        Debug.Log("((seatid - sateID_DIF + 5) % 5) + 1 = " + ((seatid - sateID_DIF + 5) % 5 + 1));

        //判断是否是自己是庄家
        bool isBanker = (seatid - sateID_DIF + 5) % 5 + 1 == Common.userSateId;

        ZhaJinHuaPanelManager.Instance.UpdateBankerIcon(isBanker, seatid);
    }

    /// <summary>
    /// Applies a turn change. 0 means no actor and is ignored. The seat is stored in sellID as a
    /// screen seat, and seats whose state is Custom2 (handled as a fold) or higher stop here.
    /// </summary>
    void SelectSell(int seatid)
    {
        if (seatid == 0)
        {
            return;
        }
        sellID = (seatid - sateID_DIF + 5) % 5 + 1;

        //状态是5 或 6 以上  不弹出面板
        if (OtherPlayerData.Instance.playerState[sellID - 1] >= (int)TConst.GameState.Custom2)
        {
            Debug.Log("此处位置玩家已经弃牌或输牌，不能进行操作");
            return;
        }

        // Passing this point ends any comparison: the flag and the request panel are cleared.
        isShowCard = false;

        ZhaJinHuaPanelManager.Instance.UpdateRequestCol(false, 0);


        Debug.Log("当前操作的玩家位置为：" + sellID + "  seatid:" + seatid);
        if (sellID == Common.userSateId)
        {
            // On the local turn in round 5, a hand that has not been seen is revealed
            // automatically.
            if (PlayerData.Instance.PlayRoundNum == 5 && !PlayerData.Instance.IsSeen)
            {
                NetClient.Instance.SendSeeCards(PlayerData.Instance.GameID);
            }
            // The amount offered is the base bet, doubled once the hand has been seen. Example:
            // chipsStart 50 shows 100 after seeing.
            int otherChip = Common.chipsStart;      //获取其他人进行下注的注码

            if (PlayerData.Instance.IsSeen)
            {
                Debug.Log("玩家看过牌，底注x2");
                otherChip = Common.chipsStart * 2;
            }

            ZhaJinHuaPanelManager.Instance.ShowAddChipsCount(otherChip);   //用户能够看到其他人的注码
            ZhaJinHuaPanelManager.Instance.ShowHandleCol(true);             //显示操作面板
            ZhaJinHuaPanelManager.Instance.StartCountDown();

            // Ends the previous other player's countdown. lastSeatID is kept, so the next other
            // player's turn still compares against it.
            if (lastSeatID != 0)
            {
				ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(lastSeatID).EndCD();
            }
		}
        else
        {
            // On another player's turn, the local controls are hidden and the countdown is started
            // on their seat, looked up by server seat. The first such turn only records the seat.
            // Later turns end the previous seat's countdown if its panel exists, then record the
            // new seat.
            ZhaJinHuaPanelManager.Instance.ShowHandleCol(false);
            ZhaJinHuaPanelManager.Instance.EndCountDown();
            ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(seatid).StartCD();

            if (lastSeatID != seatid)
            {
                if (lastSeatID == 0)
                {
                    lastSeatID = seatid;
                    return;
                }

                if (ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(lastSeatID) != null)
                {
                    ZhaJinHuaPanelManager.Instance.SelectPlayerInfoByPos(lastSeatID).EndCD();
                }
                lastSeatID = seatid;
            }
        }
    }
}
