/*
 * A singleton that sends farm actions to the server as "C2GOperate" messages. Each message has a
 * "key" naming the action and a "val" string built in braces; friend land and password reset use
 * their own messages. Several action methods also record the action in currentOperation, and the
 * field actions record the field in currentFieldId, leaving the last action in public fields for
 * other code to read. Every send goes through NetClient.Instance.myNetWork, so the connection must
 * exist first.
 */
using UnityEngine;

/// <summary>
/// 网络数据请求类
/// </summary>
public class Net_Farm
{
	/// <summary>
	/// Holds the key of the last recorded action. SetNewDay, SentFieldGetFriendFarm and the
	/// password methods leave it unchanged.
	/// </summary>
	public string currentOperation = string.Empty;//当前操作
	/// <summary>
	/// Updated only by the four field actions (kaiken, zengzhong, chanchu, caizhai); it stays "0"
	/// until one of them runs.
	/// </summary>
	public string currentFieldId = "0";//当前土地id
    public string crystalCount = "0";
    /// <summary>
    /// 兑换水晶
    /// </summary>
    /// <param name="gold"></param>
    public void Set(string gold)
    {
        UnityEngine.Debug.Log("val---" + gold);
        this.currentOperation = "Exchange";
        // This val takes the form {'gold','N'}, e.g. "500" becomes "{'gold','500'}", unlike the
        // {id} form of the other actions.
        gold = "{'gold','" + gold + "'}";
        NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
                    "key", "Exchange",
                    "val", gold,
				});
    }

	#region 单例
	/// <summary>
	/// The private constructor forces callers to use GetInstance.
	/// </summary>
	private Net_Farm()
	{

	}
	static Net_Farm _instance = null;

	public static Net_Farm GetInstance()
	{
		// Created lazily on the first call and reused on every later one.
		if(_instance == null)
		{
			_instance = new Net_Farm();
		}
		return _instance;
	}
	#endregion

	#region 服务器数据请求
	/// <summary>
	/// 通知服务器要开垦哪块地
	/// </summary>
	/// <param name="id">地id</param>
	/// <param name="type"></param>
	public void SetFieldKaiken(string id,string type)
	{
		this.currentOperation = "kaiken";
		this.currentFieldId = id;
		Debug.Log("通知服务器要增种哪块地---id:"+id+" 类型："+type);
		// The id and type are joined without quoting, e.g. id "3" and type "1" give "{3,1}".
		NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
					"key", "kaiken",
					"val", "{"+id+","+type+"}",
				});
	}

	//增种
	public void SetFieldZengzhong(string id)
	{
		this.currentOperation = "zengzhong";
		this.currentFieldId = id;
		Debug.Log("通知服务器要增种哪块地---id:"+id);
		// val wraps only the field id, e.g. "7" becomes "{7}"; chanchu and caizhai build it the
		// same way.
		NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
					"key", "zengzhong",
					"val", "{"+id+"}",
				});
	}

	//铲除
	public void Setchanchu(string id)
	{
		this.currentOperation = "chanchu";
		this.currentFieldId = id;
		Debug.Log("通知服务器要铲除");
		NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
					"key", "chanchu",
					"val", "{"+id+"}",
				});
	}

	/// <summary>
	/// 通知服务器要采集哪块地
	/// </summary>
	/// <param name="id">地id</param>
	public void SetFieldCaiji(string id)
	{
		this.currentOperation = "caizhai";
		this.currentFieldId = id;
		Debug.Log("通知服务器要采集哪块地");
		NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
					"key", "caizhai",
					"val", "{"+id+"}",
				});
	}

	//发送新的一天的消息
	public void SetNewDay()
	{
		// Sends a fixed "{0}" value and does not touch currentOperation or currentFieldId.
		NetClient.Instance.myNetWork.SendTable("C2GOperate",
				new object[]
				{
					"key", "NewDay",
					"val", "{0}",
				});
	}
    /// <summary>
    /// 好友牧场
    /// </summary>
    /// <param name="id"></param>
    public void SentFieldGetFriendFarm(int id)
    {
        // Uses its own message with an integer id rather than a C2GOperate key.
        NetClient.Instance.myNetWork.SendTable("C2GEnterFriendLand", new object[]
        {
            "id", id,
         });
    }

    /// <summary>
    /// 收获好朋友集装箱
    /// </summary>
    public void SendGetFriendHarvest(string id)
    {
        NetClient.Instance.myNetWork.SendTable("C2GOperate",
            new object[] {
                "key", "GetFriGroup",
                "val", "{"+id+"}",
            });
        // Recorded after sending, whereas the field actions record before they send.
        this.currentOperation = "GetFriGroup";
    }

    /// <summary>
    /// 购买消魔怪
    /// </summary>
    public void SentBuyXiaomoguai()
    {
        NetClient.Instance.myNetWork.SendTable("C2GOperate",
            new object[]
            {
                "key", "BuyMoGuai",
                "val", "{0}",
            });
        this.currentOperation = "BuyMoGuai";
    }

    /// <summary>
    /// 偷取好友魔法粉
    /// </summary>
    public void SentStealMofafen(string friendID)
    {
        NetClient.Instance.myNetWork.SendTable("C2GOperate",
            new object[]
            {
                "key", "GetFriMofen",
                "val", "{" + friendID + "}",
            });
        this.currentOperation = "GetFriMofen";
    }

    #endregion

    #region 重置密码
    /// <summary>
    /// 向服务器发送用户名以获取电话用于重置密码
    /// </summary>
    /// <param name="userName"></param>
    public void GetPhoneNumberByUserName(string userName)
    {
        // Sends only the user name under "user".
        NetClient.Instance.myNetWork.SendTable("C2GGetPhoneByUser",
            new object[]
            {
                "user", userName,
            }
            );
    }

    public void ResetPasswordWhenForget(string user,string pwd,string phone,string name,string wechat)
    {
        // All five strings go in one message, unchanged and in the order given.
        NetClient.Instance.myNetWork.SendTable("C2GModifyPwd", new object[]
        {
            "user", user,
            "pwd", pwd,
            "phone", phone,
            "name", name,
            "wechat", wechat,
        });
    }

	#endregion
}
