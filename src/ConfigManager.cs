/*
 * Downloads a remote comma-separated config text at startup and publishes its values as static
 * fields for the networking code. Awake sets the fallback ServerIP and Port, keeps the object
 * across scenes and starts LoadConfigTxt. That coroutine schedules NetWorkTips for 10 seconds
 * later, which shows or clears a network error tip on the start scene depending on whether parsing
 * has succeeded by then. On success each "key,value" line fills serverList. Eight named keys are
 * then copied into the statics, and StartSceneManager.StartLoading is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ConfigManager : MonoBehaviour
{
    public static ConfigManager Intance;
    public static string ServerIP;
    public static string Port;
    public static string ImageURL;
    public static string ImagePHPUrl;
    public static string ServerID;
    public static string ShareURL;
    public static int apkvcode;//版本号码
    public static int iosvcode;

    private string pathip = "https://oss-bucket.example/config/config.txt";

	private bool isShowTips = true;
	//存储txt文件传来的数据
	public static Dictionary<string,string> serverList = new Dictionary<string, string>();

	void Awake()
	{
		Intance = this;
		// Fallback endpoint, used until a downloaded config overrides it.
		ServerIP = "192.168.3.235";
        Port = "8889";
		isShowTips = true;
        MonoBehaviour.DontDestroyOnLoad(gameObject);
        StartCoroutine("LoadConfigTxt");
	}

	void NetWorkTips()
	{
        // Tips go only to StartSceneManager, so the method does nothing in any other scene.
        if (SceneManager.GetActiveScene().name != "StartScene")
        {
            return;
        }
		// isShowTips is cleared once the download succeeds, so the delayed call then clears the
		// tip instead of showing the error.
		if(isShowTips)
		{
			StartSceneManager.Instance.UpdateShowTips(LanguageData.LanguageWorked["NetWorkError"],true);
		}
		else
		{
			StartSceneManager.Instance.UpdateShowTips(string.Empty,false);
		}
	}

	void Start()
	{
		// With no network at Start the error tip appears at once, without waiting for the
		// 10-second Invoke.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			NetWorkTips();
		}
	}

	//加载配置文件config.txt
	IEnumerator LoadConfigTxt()
	{
		string webText = string.Empty;
		WWW oHttp_Web_Req = new WWW(pathip);
        Debug.Log("下载text文件");
        // Scheduled before the yield, so it fires 10 seconds later whatever the download outcome.
        Invoke("NetWorkTips", 10f);
        yield return oHttp_Web_Req;
		if (string.IsNullOrEmpty(oHttp_Web_Req.error) && oHttp_Web_Req != null)
        {
			isShowTips = false;
			webText = oHttp_Web_Req.text;
			// Lines are split on '\n' only. Trim on each field removes a trailing '\r', e.g.
			// "Port,8889\r" gives key "Port" and value "8889".
			string[] webTextData = webText.Split('\n');
			int dataLength = webTextData.Length;
			if(webTextData!=null && dataLength > 0)
			{
				serverList.Clear();
				for(int i = 0;i<dataLength;i++)
				{
					if(string.IsNullOrEmpty(webTextData[i]))
					{
						continue;
					}
					string[] LineData = webTextData[i].Split(',');
					// Lines with fewer than two fields or a blank key or value are skipped, and
					// fields after the second are ignored. A repeated key makes Dictionary.Add
					// throw, which ends the coroutine.
					if(LineData.Length > 1 && LineData[0].Trim() != string.Empty && LineData[1].Trim() != string.Empty)
					{
						serverList.Add(LineData[0].Trim(),LineData[1].Trim());
					}
				}
			}
        }
		else
			NetWorkTips();
		
		// Each of the eight keys below must be present and both version codes must be integers;
		// otherwise the indexer or int.Parse throws and StartLoading is not reached.
		if(serverList.Count > 0 )
		{
			foreach(var item in serverList)
			{
				Debug.Log(item.Key+":"+item.Value);
			}
		ServerIP = serverList["Serverip"];
            Port = serverList["Port"];
            ImageURL = serverList["ImageURL"];
            ImagePHPUrl = serverList["ImagePHPUrl"];
            ServerID = serverList["ServerID"];
            ShareURL = serverList["ShareURL"];
            apkvcode = int.Parse(serverList["apkvcode"]);
            iosvcode = int.Parse(serverList["iosvcode"]);
			// Called only after the statics are set; NetClient.CreateNetWork reads ServerIP and
			// Port from them.
			StartSceneManager.Instance.StartLoading();
		}

    }
}
