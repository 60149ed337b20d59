/*
 * Owns the single MyNetWork connection, advances it once per frame from Update, and wraps each
 * outgoing request as a named message with a flat array of alternating keys and values.
 * CreateNetWork builds the connection from ConfigManager's ServerIP and Port and starts a
 * heartbeat check that reschedules itself every five seconds. When a check fails, the socket is
 * closed and, if Common.isBackLoginScene is set, the game moves to the login scene via
 * LoadingScene. The object survives scene loads and closes the socket both on destroy and on quit.
 * Two coroutines handle head images: one uploads the player's image as a POST form, and the other
 * downloads heads with a file cache under persistentDataPath.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Net客户端控制类
/// </summary>
public class NetClient : MonoBehaviour
{
    /// <summary>
    /// Stays null until CreateNetWork runs. Update and OnApplicationQuit check for null, but the
    /// Send methods use it directly, so they require CreateNetWork to have run first.
    /// </summary>
    public MyNetWork myNetWork;//网络实例
    public static NetClient Instance;//实例化对象

    private string ip;
    private int port;
    /// <summary>
    /// Written only by CheckHeartbeat, so it can trail the real connection state by up to five
    /// seconds.
    /// </summary>
    private bool isConnected;

    /// <summary>
    /// 获取用户链接服务器状态
    /// </summary>
    public bool IsConnected
    {
        get
        {
            return isConnected;
        }
    }

    private void Awake()
    {
        Instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// 实例化数据初始化
    /// </summary>
    private void Start()
    {
        MonoBehaviour.DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 每帧update网络交互信息
    /// </summary>
    private void Update()
    {
        if (myNetWork != null)
        {
            // Whatever MyNetWork.Update does runs here on the main thread, once per frame while
            // this component is enabled.
            myNetWork.Update();
        }
    }
    public void OnDestroy()
    {
        Debug.Log("强行退出");
        // When the app quits, Unity calls OnApplicationQuit and then destroys objects, so
        // CloseSocket is reached on both paths.
        OnApplicationQuit();
    }

    /// <summary>
    /// 退出程序后的逻辑
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("退出程序");
        if (myNetWork != null)
        {
            myNetWork.CloseSocket();
        }
    }

    /// <summary>
    /// 新建网络连接
    /// </summary>
    public void CreateNetWork()
    {
        // Repeated calls are ignored while a connection object exists. This class does not clear
        // it after a failed heartbeat, so calling again does not reconnect.
        if (myNetWork == null)
        {
            // int.Parse throws if the configured Port is not numeric; ServerIP is trimmed of
            // surrounding whitespace first.
            myNetWork = new MyNetWork(ConfigManager.ServerIP.Trim(), int.Parse(ConfigManager.Port));
            if (myNetWork != null)
            {
                CheckHeartbeat();
            }
        }
    }

    /// <summary>
    /// 每五秒检测连接并发送心跳
    /// </summary>
    void CheckHeartbeat()
    {
		if (myNetWork.IsConnected())
		{
			isConnected = true;
			Debug.Log("连接成功");
			// Rescheduled only while connected. After one failed check the loop stops and
			// isConnected stays false until a new heartbeat chain starts.
			Invoke ("CheckHeartbeat", 5);
			myNetWork.Heartbeat();
		}
		else
		{
			isConnected = false;
			Util.Log("Checkhandshake net err :");
            Debug.Log("=============连接失败==============");
            myNetWork.CloseSocket();
            // Only a requested return jumps to login; otherwise a failure just closes the socket
            // and stays in the current scene. The flag is cleared after use.
            if (Common.isBackLoginScene == true)
            {
                Common.nextSceneName = "LoginScene";
                SceneManager.LoadScene("LoadingScene");
                Common.isBackLoginScene = false;
            }
		}
	}

    /// <summary>
    /// 发送登录账户信息
    /// </summary>
    /// <param name="accountid"></param>
    /// <param name="username"></param>
    /// <param name="sex"></param>
    /// <param name="version"></param>
    /// <param name="channel"></param>
    public void SendLoginMsg_FB(string accountid, string username,int sex,string version,string channel)
    {
        Debug.Log("发送fb登录信息：" + accountid + "||" + username);
        // The array is read as key, value pairs, here five pairs from "user" to "channel". The
        // Facebook login sends the account id, name and sex, whereas the guest login sends only
        // the device IMEI.
        myNetWork.SendTable("C2GLogin", new object[]
        {
            "user", accountid,
            "name", username,
            "sex", sex,
            "version", version,
            "channel", channel
        });
    }

    /// <summary>
    /// 发送主板登录请求
    /// </summary>
    /// <param name="phoneimei"></param>
    public void SendLoginMsg_GT(string phoneimei, string version, string channel)
    {
        Debug.Log("发送gt登录信息：" + phoneimei);
        // Guest login is keyed by "imei" and carries the same version and channel fields as the
        // Facebook login.
        myNetWork.SendTable("C2GIMEILogin", new object[]
        {
            "imei", phoneimei,
            "version", version,
            "channel", channel
        });
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="type"></param>
    public void SendEnterRoomMsg(int type)
    {
        // The room type travels under "itype", the same key SendEixtRoomMsg uses; SendSeeCards
        // also sends its player id under "itype".
        myNetWork.SendTable("C2SEnterRoom", new object[] { "itype", type });
        Debug.Log("发送进入房间消息：" + type);
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    /// <param name="type"></param>
    public void SendEixtRoomMsg(int type)
    {
        myNetWork.SendTable("C2SExitRoom", new object[] { "itype", type });
        Debug.Log("发送离开房间消息：" + type);
    }

    /// <summary>
    /// 看牌
    /// </summary>
    /// <param name="id"></param>
    public void SendSeeCards(int id)
    {
        myNetWork.SendTable("C2SLookCards", new object[] { "itype", id });
        Debug.Log("发送玩家看牌消息：" + id);
    }

    /// <summary>
    /// 弃牌
    /// </summary>
    /// <param name="id"></param>
    public void SendQuitCards(int id)
    {
        // Folding keys the player under "id", while SendShowCards names the target under "tid".
        myNetWork.SendTable("C2SQuitCards", new object[] { "id", id });
        Debug.Log("发送玩家弃牌消息：" + id);
    }

    /// <summary>
    /// 跟注
    /// </summary>
    /// <param name="chips"></param>
    public void SendChaalCards(int chips)
    {
        // The call amount goes under the generic key "val".
        myNetWork.SendTable("C2SChaalCards", new object[] { "val", chips });
        Debug.Log("发送玩家跟注消息：" + chips);
    }

    /// <summary>
    /// 血拼
    /// </summary>
    public void SendAllIn()
    {
        // An empty array sends the message with no fields; SendC2GGetFriend instead passes null to
        // Send.
        myNetWork.SendTable("C2SShowHandle", new object[0]);
        Debug.Log("发送玩家血拼消息：");
    }

    /// <summary>
    /// 比牌
    /// </summary>
    /// <param name="id"></param>
    public void SendShowCards(int id)
    {
        myNetWork.SendTable("C2SShowCards", new object[] { "tid", id });
        Debug.Log("发送玩家比牌消息：" + id);
    }

    /// <summary>
    /// 获得邮件列表
    /// </summary>
    /// <param name="index">起始索引值</param>
    /// <param name="type">邮件类型</param> 
	public void SendGetMail(int index,int type)
	{
		// index is the starting position for the page of mail; type filters the mail kind.
		myNetWork.SendTable("C2GGetMail", new object[] { "index", index, "type", type });
		Debug.Log("发送获得邮件列表消息：" + index);
	}

    /// <summary>
    /// 打开邮件
    /// </summary>
    /// <param name="mailid"></param>
	public void SendOpenMail(int mailid)
	{
		myNetWork.SendTable("C2GOpenMail", new object[] { "mailid", mailid });
		Debug.Log("发送获得邮件列表消息：" + mailid);
	}

    /// <summary>
    /// 测试GM
    /// </summary>
    /// <param name="command"></param>
    /// <param name="data"></param>
    public void SendGmCommand(int command,string data)
    {
        myNetWork.SendTable("C2GGmCommand", new object[]
        {
            "command", command,
            "data", data
        });
        Debug.Log("发送GM消息：" + command + "||" + data);
    }

    /// <summary>
    /// 发送比牌结果
    /// </summary>
    /// <param name="result"></param>
    public void SendShowCardResult(int result)
    {
        // A trailing comma in these initializers adds no element; the array still holds one key
        // and value.
        myNetWork.SendTable("C2SShowCardsResult", new object[]
        {
            "result", result,
        });
        Debug.Log("发送是否同意比牌消息：" + result);
    }

    /// <summary>
    /// 发送排行榜请求
    /// </summary>
    /// <param name="iType"></param>
    public void SendGetRankInfo(int iType)
    {
        myNetWork.SendTable("C2SGetRankInfo", new object[]
        {
            "iType", iType,
        });
        Debug.Log("发送排行榜请求消息：" + iType);
    }

    /// <summary>
    /// 发送任务请求
    /// </summary>
    /// <param name="id"></param>
    public void SendGetTaskInfo(int id = 0)
    {
        // id defaults to 0 here, as it does in SendGetSignInfo; the playerId of SendGetAlmsReward
        // also defaults to 0.
        myNetWork.SendTable("C2GGetTaskInfo", new object[]
        {
            "id", id,
        });
        Debug.Log("发送任务请求消息：" + id);
    }

    /// <summary>
    /// c2s发送领取任务奖励请求
    /// </summary>
    /// <param name="taskid">任务id</param>
    public void SendTaskReward(int taskid)
    {
        myNetWork.SendTable("C2STaskReward", new object[]
        {
            "taskid", taskid,
        });
        Debug.Log("发送领取任务奖励请求消息：" + taskid);
    }

    /// <summary>
    /// c2s发送获得房间人数请求
    /// </summary>
    /// <param name="id">房间id</param>
    public void SendGetRoomPlayerNum(int id)
    {
        myNetWork.SendTable("C2GGetRoomPlayerNum", new object[]
        {
            "id", id,
        });
        Debug.Log("发送获得房间人数请求消息：" + id);
    }

    /// <summary>
    /// c2g发送小喇叭
    /// </summary>
    /// <param name="str">小喇叭</param>
    public void SendNotify(string str)
    {
        myNetWork.SendTable("C2GSendNotify", new object[]
        {
            "str", str,
        });
        Debug.Log("发送小喇叭请求消息：" + str);
    }

    /// <summary>
    /// c2g发送拉去签到消息
    /// </summary>
    public void SendGetSignInfo(int id = 0)
    {
        myNetWork.SendTable("C2GGetSignInfo", new object[]
        {
            "id", id,
        });
        Debug.Log("发送获取每日签到信息请求消息：" + id);
    }

    /// <summary>
    /// c2s发送每日签到消息
    /// </summary>
    public void SendDaySignReward(int playerId)
    {
        // Carries only the player id; the reward amount is not sent from here.
        myNetWork.SendTable("C2SDaySignReward", new object[]
        {
            "playerId", playerId,
        });
        Debug.Log("发送每日签到请求消息：" + playerId);
    }

    /// <summary>
    /// 发送房间内喊话
    /// </summary>
    /// <param name="str">玩家说的话</param>
    public void SendRoomChat(string str)
    {
        myNetWork.SendTable("C2SRoomChat", new object[] {
            "str", str,
        });
        Debug.Log("发送房间内喊话请求消息：" + str);
    }

    /// <summary>
    /// c2s领取救济金消息
    /// </summary>
    public void SendGetAlmsReward(int playerId = 0)
    {
        // Unlike most senders above, this and the methods below write no log line.
        myNetWork.SendTable("C2SGetAlmsReward", new object[]
        {
            "playerId", playerId,
        });
    }

    /// <summary>
    /// c2s发送换桌子消息
    /// </summary>
	public void SendC2SChangeSeats(int pid)
	{
		// The player id goes under "pid", the key the friend and seat methods share.
		myNetWork.SendTable("C2SChangeSeats", new object[] {
			"pid", pid,
		});
	}

    /// <summary>
    /// 领取在线奖励
    /// </summary>
    /// <param name="playerId"></param>
    public void SendC2SGetOnlineReward(int playerId)
    {
        myNetWork.SendTable("C2SGetOnlineReward", new object[]
        {
            "playerId", playerId,
        });
    }

    /// <summary>
    /// 领取邀请奖励
    /// </summary>
    /// <param name="code"></param>
    public void SendC2SGetinviteCodeReward(string code)
    {
        // The invite code is sent as the caller's string, unchanged.
        myNetWork.SendTable("C2SGetinviteCodeReward", new object[]
        {
            "code", code,
        });
    }

    /// <summary>
    /// 发送支持消息
    /// </summary>
    /// <param name="content"></param>
    /// <param name="title"></param>
    public void SendC2GSendSupport(string content, string title = "support")
    {
        // title is placed before content, and it defaults to "support" when the caller omits it.
        myNetWork.SendTable("C2GSendSupport", new object[]
        {
            "title", title,
            "content", content,
        });
    }

    /// <summary>
    /// 发送订单号
    /// </summary>
    /// <param name="index"></param>
    public void SendC2SGetOrder(int index)
    {
        // index selects the order entry; the order number itself comes back from the server and is
        // later passed to SendC2SPaySuccess or SendC2SPayFail.
        myNetWork.SendTable("C2SGetOrder", new object[]
        {
            "index", index,
        });
    }

    /// <summary>
    /// 发送订单成功消息
    /// </summary>
    /// <param name="order">订单号</param>
    /// <param name="orderInfo">订单信息</param>
    public void SendC2SPaySuccess(string order,string orderInfo)
    {
        // Both strings are forwarded exactly as the caller supplies them.
        myNetWork.SendTable("C2SPaySuccess", new object[]
        {
            "order", order,
            "orderInfo", orderInfo,
        });
    }

    /// <summary>
    /// 发送订单失败消息
    /// </summary>
    /// <param name="order">订单号</param>
    public void SendC2SPayFail(string order)
    {
        myNetWork.SendTable("C2SPayFail", new object[]
        {
            "order", order,
        });
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="pos">位置</param>
    /// <param name="itemid">道具id</param>
    public void SendC2SUseItem(int pos, int itemid)
    {
        // pos is the target position and itemid the prop to use, matching the ids of Common.Props.
        myNetWork.SendTable("C2SUseItem", new object[]
        {
            "pos", pos,
            "itemid", itemid,
        });
    }

    /// <summary>
    /// 发送添加朋友邀请
    /// </summary>
    /// <param name="pid"></param>
    public void SendC2SAddFriend(int pid)
    {
        myNetWork.SendTable("C2SAddFriend", new object[] {
            "pid", pid,
        });
    }

    /// <summary>
    /// 发送添加朋友回应
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="result"></param>
    public void SendC2SAddFriendResult(int pid,int result)
    {
        // Answers a friend request from pid; result carries the acceptance code.
        myNetWork.SendTable("C2SAddFriendResult", new object[]
        {
            "pid", pid,
            "result", result,
        });
    }

    /// <summary>
    /// 发送获得朋友列表
    /// </summary>
    public void SendC2GGetFriend()
    {
        // Uses Send with a null payload instead of SendTable with an empty array.
        myNetWork.Send("C2GGetFriend", null);
    }

    /// <summary>
    /// 发送查找朋友
    /// </summary>
    /// <param name="pid"></param>
    public void SendC2SFindFriend(int pid)
    {
        myNetWork.SendTable("C2SFindFriend", new object[]
        {
            "pid", pid,
        });
    }

    /// <summary>
    /// 发送删除朋友
    /// </summary>
    /// <param name="pid"></param>
    public void SendC2SDelFriend(int pid)
    {
        myNetWork.SendTable("C2SDelFriend", new object[]
        {
            "pid", pid,
        });
    }

    /// <summary>
    /// 发送邀请朋友
    /// </summary>
    /// <param name="pid"></param>
    public void SendC2SInviteFriendRoom(int pid)
    {
        myNetWork.SendTable("C2SInviteFriendRoom", new object[]
        {
            "pid", pid,
        });
    }

    /// <summary>
    /// 发送加入房间
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="room"></param>
    /// <param name="roomlv"></param>
    public void SendC2SAddFriendRoom(int pid,int room,int roomlv)
    {
        // Joining a friend's room needs the friend, the room number and the room level together in
        // one message.
        myNetWork.SendTable("C2SAddFriendRoom", new object[]
        {
            "pid", pid,
            "room", room,
            "roomlv", roomlv,
        });
    }

    /// <summary>
    /// 创建房间
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pwd"></param>
    /// <param name="roomlv"></param>
    public void SendC2SCreateRoom(string name,string pwd, int roomlv)
    {
        // The password is sent as plain text in the payload, next to the room name and level.
        myNetWork.SendTable("C2SCreateRoom", new object[]
        {
            "name", name,
            "pwd", pwd,
			"roomlv", roomlv,
        });
    }

    //根据房间号获取房间
    public void SendC2SFindRoom(int roomid)
	{
		myNetWork.SendTable("C2SFindRoom", new object[]
		{
			"roomid", roomid,
		});
	}

    /// <summary>
    /// 进入私有房间
    /// </summary>
    /// <param name="roomid"></param>
    /// <param name="pwd"></param>
	public void SendC2SEnterPwdRoom(int roomid,string pwd)
	{
		// Enters a password room by number; the pwd string is forwarded unchanged.
		myNetWork.SendTable("C2SEnterPwdRoom", new object[]
		{
			"roomid", roomid,
			"pwd", pwd,
		});
	}

    /// <summary>
    /// 拉取私有房间列表
    /// </summary>
    /// <param name="index"></param>
	public void SendC2SGetAllPwdRoom(int index)
	{
		myNetWork.SendTable("C2SGetAllPwdRoom", new object[]
		{
			"index", index,
		});
	}

    /// <summary>
    /// 修改玩家信息
    /// </summary>
    /// <param name="attName"></param>
    /// <param name="val"></param>
	public void SendC2SModfiyInfo(string attName,string val)
	{
		// One attribute name and its new value per message; changing several fields takes several
		// calls.
		myNetWork.SendTable("C2SModfiyInfo", new object[]
		{
			"attName", attName,
			"val", val,
		});
	}

    /// <summary>
    /// 兑换金币
    /// </summary>
    public void SendC2SExchangeGold(int index)
    {
        myNetWork.SendTable("C2SExchangeGold", new object[]
        {
            "index", index,
        });
    }

    /// <summary>
    /// Uses the same paging index convention as SendC2SExchangeGold.
    /// </summary>
    public void SendC2SGetExchangeList(int index)
    {
        myNetWork.SendTable("C2SGetExchangeList", new object[]
        {
            "index", index,
        });
    }

    /// <summary>
    /// 发送表情
    /// </summary>
    /// <param name="fid"></param>
    public void SendFace(int fid)
    {
        // The parameter is sent under the key "expressionId".
        myNetWork.SendTable("C2SRoomChatExpression", new object[] {
            "expressionId", fid,
        });

    }
	#region 加载Jackpot
	public void SendJackpot(){
		// Requests jackpot records with an empty payload.
		myNetWork.SendTable("C2SGetRewardRecord", new object[0]);
		Debug.Log("请求奖池信息");
	}
	#endregion
    /// <summary>
    /// 上传头像到服务器
    /// </summary>
    public void UpdateOssImage()
    {
        StartCoroutine("UpdateHeadImage");
    }

    IEnumerator UpdateHeadImage()
    {
        // Nothing is uploaded when no Facebook head texture is set.
        if (UIManager.Instance.headIcon_fb != null)
        {
            //创建Web Form实例用于携带参数和数据体
            WWWForm form = new WWWForm();
            //向实例增加一个新的参数
            form.AddField("name", Common.localServerID + "_" + PlayerData.Instance.GameID + ".png");
            //添加数据体（图片）
            form.AddBinaryData("bytes", UIManager.Instance.headIcon_fb.EncodeToJPG());
            // The upload is named <localServerID>_<GameID>.png, e.g. "1001_52.png". This is the
            // same name DownImage builds from a player id, which lets another player's client
            // fetch it.
            Debug.Log("ConfigManager.ImagePHPUrl:" + ConfigManager.ImagePHPUrl);
            //WWW实例，POST表单提交
            WWW www = new WWW(ConfigManager.ImagePHPUrl, form);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("头像上传成功");
                // Set only on a successful upload.
                Common.isUpdateHead = true;
            }
            else
            {
                Debug.Log(www.error);
            }
            // The request is disposed after both outcomes.
            www.Dispose();
        }
    }

    /// <summary>
    /// 从服务器下载头像
    /// </summary>
    /// <param name="id"></param>
    /// <param name="headImg"></param>
    public void GetFaceBookImage(string id, UITexture headImg)
    {
        // Returns immediately; the texture is assigned later, when the coroutine finishes.
        StartCoroutine(DownImage(id, headImg));
    }

    IEnumerator DownImage(string id, UITexture headImg)
    {
        //从本地寻找图片是否已存在
        string imageName = Common.localServerID + "_" + id;
        // Cached at persistentDataPath/Images/<localServerID>_<id>.png, e.g. id "52" gives
        // Images/1001_52.png, and the server copy is ImageURL + "1001_52.png".
        string localPath = Application.persistentDataPath + "/Images/";
        string localAllPath = localPath + imageName + ".png";
        //判断图片是否存在
        if (System.IO.File.Exists(localAllPath))
        {
            WWW local = new WWW("file:///" + localAllPath);
            yield return local;
            if (string.IsNullOrEmpty(local.error))
            {
                // If the local read fails, the texture is left unchanged and no server download is
                // tried.
                headImg.mainTexture = local.texture;
            }
            local.Dispose();
        }
        else
        {
            Debug.Log("下载头像");
            Debug.Log("ConfigManager.ImageURL:" + ConfigManager.ImageURL);
            WWW server = new WWW(ConfigManager.ImageURL + imageName + ".png");
            yield return server;
            Debug.Log("Server " + ConfigManager.ImageURL + imageName + ".png");
            if (string.IsNullOrEmpty(server.error))
            {
                string savePath = localPath + imageName + ".png";
                Debug.Log(savePath);
                // The Images folder is created on the first download.
                if (System.IO.Directory.Exists(localPath) == false)
                {
                    System.IO.Directory.CreateDirectory(localPath);
                }
                // The saved bytes are reused on later calls, so a changed server image is not
                // fetched again while the cached file exists.
                System.IO.File.WriteAllBytes(savePath, server.bytes);
                headImg.mainTexture = server.texture;
                Debug.Log("下载完毕");
            }
            else
                Debug.Log("图片加载失败");
            server.Dispose();
        }
    }
}
