using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 全局变量定义
/// </summary>
public class Common
{
    /// <summary>
    /// FaceBook is 0 and Guest is 1; logintype below starts as Guest.
    /// </summary>
    public enum LoginType                               //登录方式
    {
        FaceBook = 0,                                   //FaceBook登录
        Guest = 1                                       //游客登录
    }
	public static LoginType logintype = LoginType.Guest;
	public static string version = Application.version;
	public static int code = 17;
	/// <summary>
	/// Sent as a plain int, here 10002; the values are listed in ChannelIDs below.
	/// </summary>
	public static int channelid = (int)ChannelIDs.Google;
	
	public enum PlayHeadImgType
	{
		Man = 1,
		Woman = 2,
		FaceBook = 3
	}

	/// <summary>
	/// Compared against a player's sex when picking voice clips; any value other than Man selects
	/// the Woman folder.
	/// </summary>
	public enum PlaySex
	{
		Man = 1,//男生
		Woman = 2,//女生
	}

	public enum Props
	{
		Rose = 1,
		Egg = 2,
		Beer = 3,
		FeiZao = 4,
		KouHong = 5,
		FanQie = 6,
	}
	/// <summary>
	/// 服务器ID
	/// </summary>
	public static string localServerID = "1001";
	public static string OSSHttp = "http://203.0.113.10/oss/samples/ObjectForUnity.php";
	public static string OSSGetHttp = "http://oss-bucket.example/";
	public static bool isUpdateHead = false;
	/// <summary>
	/// 下一个场景名
	/// </summary>
	public static string nextSceneName = "LoginScene";
	/// <summary>
	/// Setting背景音乐开关
	/// </summary>
	public static bool musicIsOpen = true;

    /// <summary>
    /// 每日好礼动画
    /// </summary>
    public static bool isShowAnimator = true;

	/// <summary>
	/// Setting音效开关
	/// </summary>
	public static bool soundEffectIsOpen = true;

	/// <summary>
	/// 震动控制开关
	/// </summary>
	public static bool vibrateIsOpen = true;

	/// <summary>
	/// 房间级别
	/// </summary>
	public enum GameLevel      
	{
		Primary = 1,
		Middle = 2,
		Advanced = 3,
		Personal = 4
	}
	/// <summary>
	/// Stored as the int value of GameLevel, from 1 to 4.
	/// </summary>
	public static int gameLevel = (int)GameLevel.Primary;

	/// <summary>
	/// 初级场房间基础筹码
	/// </summary>
	public static int chipsStart = 100;
	public static int chipsBase = 100;
	/// <summary>
	/// 下注筹码最大数量
	/// </summary>
	public static int chipsBaseMax = 12800;//Max
	/// <summary>
	/// 最大累计筹码数量
	/// </summary>
	public static int chipsBaseTotal = 204800;//Total

	#region 加注数量定义
	public static bool isAddChip = false;

	#endregion


	#region 头像信息使用到的
	public static bool isUserInfo = true;

	public static int userSateId = 3;

	#endregion

	/// <summary>
	/// 倒计时
	/// </summary>
	public static float countDown = 14f;

	/// <summary>
	/// 房间游戏加注基础值
	/// </summary>
	public static int maxChipsNum = 12800;//全Max
	/// <summary>
	/// 12800 is 128 times the 100 starting chip, and 204800 is 16 times 12800. The same two numbers
	/// are used in chipsBaseMax and chipsBaseTotal.
	/// </summary>
	public static int maxChipsTotal = 204800;//全Total

	/// <summary>
	/// 进入房间的最小金币数 
	/// </summary>
	public static int enterRoomChips_Primary = 1000;//初级场
	/// <summary>
	/// Entry minimums rise 50 times from primary to middle and 10 times from middle to advanced.
	/// </summary>
	public static int enterRoomChips_Middle = 50000;//中级场
	public static int enterRoomChips_Advanced = 500000;//高级场
	#region 倒计时文字显示常量英文
	/// <summary>
	/// 倒计时提示
	/// </summary>
	public static string beginWaitTips = "New round will be start in        seconds";
	/// <summary>
	/// 倒计时等待开始
	/// </summary>
	public static string waitPlayerTips = "Waiting for other players to join";
	#endregion

	/// <summary>
	/// 最大轮数
	/// </summary>
	public static int maxRounds = 20;
	public static int blindMaxRounds = 4;
	/// <summary>
	/// 牌的座位信息
	/// </summary>
	public static Dictionary<int,Vector3> cardPosition = new Dictionary<int, Vector3>
	{
		{1,new Vector3(190f,90f,0f)},
		{2,new Vector3(215f,-80f,0f)},
		{3,new Vector3(-30f,-170,0)},
		{4,new Vector3(-230f,-80,0f)},
		{5,new Vector3(-210f,90f,0f)}
	};
	/// <summary>
	/// 加注筹码座位信息
	/// </summary>
	public static Dictionary<int,Vector3> chipsPosition = new Dictionary<int, Vector3>
	{
		{1,new Vector3(301,38,0)},
		{2,new Vector3(323,-124,0)},
		{3,new Vector3(-25,-180,0)},
		{4,new Vector3(-306,-124,0)},
		{5,new Vector3(-293,46,0)}
	};

	/// <summary>
	/// Keyed by seat 1 to 5, the same keys as cardPosition and chipsPosition, so a seat needs an
	/// entry in all three.
	/// </summary>
	public static Dictionary<int,Vector3> imgPosition = new Dictionary<int, Vector3>
	{
		{1,new Vector3(299,104,0)},
		{2,new Vector3(320,-58,0)},
		{3,new Vector3(0,-72,0)},
		{4,new Vector3(-309,-58,0)},
		{5,new Vector3(-292,104,0)}
	};

	/// <summary>
	/// 是否领取过筹码
	/// </summary>
	public static bool isPlayed = false;
	/// <summary>
	/// 是否应该受到退使房间其他玩家信息的影响
	/// </summary>
	public static bool isAddPlayer = true;

	/// <summary>
	/// 服务器连接信息
	/// </summary>
	public static string ip = "203.0.113.20";
	/// <summary>
	/// NetClient opens its socket with ConfigManager.ServerIP and Port, not with ip and port here.
	/// </summary>
	public static int port = 8888;
	/// <summary>
	/// 【服务器】公告
	/// </summary>
	public static string noticeTitle = string.Empty;
	public static string noticeContent = string.Empty;

	/// <summary>
	/// 是否可以领取
	/// </summary>
	public static bool canGetReward = false;
	/// <summary>
	/// 每日好礼领取次数
	/// </summary>
	public static int getRewardCount = 0;
	/// <summary>
	/// 下次领取倒计时
	/// </summary>
	public static int getRewardTimeNext = 0;//单位秒

	/// <summary>
	/// 包切换次数
	/// </summary>
	public static int isChangeRoom = 0;

    /// <summary>
    /// 是否从房间内返回登录（因为没有心跳包）
    /// </summary>
    public static bool isBackLoginScene = false;
    /// <summary>
    /// 房间内退出是否清除相关数据
    /// </summary>
    public static bool isCloseClientInRoom = false;

	/// <summary>
	/// 换房间用到的变量
	/// </summary>
	public static int clickFriendType = 0; 
	public static int roomid = 0;
	public static string roompwd = string.Empty;


    /// <summary>
    /// 创建私有房间错误Flag
    /// </summary>
    public static int createRoomWrong = 0;

	#region 渠道唯一标示ID
	/// <summary>
	/// 渠道类型：
	/// 10001 主包
	/// 10002 谷歌渠道包
	/// 10003 FaceBook渠道包
	/// </summary>
	public enum ChannelIDs 
	{
		Main = 10001,
		Google = 10002,
		Facebook = 10003
	}
	#endregion

}
