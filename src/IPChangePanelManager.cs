/*
 * Points the client at a server at run time, using either a typed address and port or one of two
 * preset endpoints. Every connect path closes any existing MyNetWork socket, stores a new
 * MyNetWork on NetClient.Instance and reports the outcome through ShowInfo. ShowInfo shows a label
 * for two seconds. Instance is assigned in Start rather than Awake, so it stays null to other
 * scripts until this object's Start has run.
 */
using UnityEngine;

public class IPChangePanelManager : MonoBehaviour {
    public static IPChangePanelManager Instance;
    public GameObject panel;
    public UIInput ipInput;
    public UIInput portInput;
    public GameObject okButton;
    public GameObject showLanel;
    public UILabel label;
    public GameObject localServerButton;
    public GameObject elrerelButton;

    /// <summary>
    /// These are the endpoints for the two quick-connect buttons. The ports are kept as strings and
    /// parsed with int.Parse when used.
    /// </summary>
    private string localServer = "192.168.3.235";
    private string localPort = "8889";
    private string elrerelServer = "192.168.3.240";
    private string elrerelPort = "8888";
	// Use this for initialization
	void Start () {
        Instance = this;
        UIEventListener.Get(okButton).onClick += OkButtonClick;
        UIEventListener.Get(localServerButton).onClick += LocalButtonClick;
        UIEventListener.Get(elrerelButton).onClick += ElreRelButtonClick;
	}
    void OkButtonClick(GameObject go)
    {
        // An empty or non-numeric port fails before the old connection is touched.
        int port;
        if (!int.TryParse(portInput.value, out port))
        {
            ShowInfo("连接失败");
            return;
        }
        if (NetClient.Instance.myNetWork != null)
        {
            NetClient.Instance.myNetWork.CloseSocket();
        }
        // The new instance is stored before its state is checked, so it replaces the old one
        // whether or not IsConnected reports success.
        NetClient.Instance.myNetWork = new MyNetWork(ipInput.value, port);
        if (NetClient.Instance.myNetWork.IsConnected())
        {
            ShowInfo("连接成功");
        }else{
            ShowInfo("连接失败");
        }
    }
    void ElreRelButtonClick(GameObject go)
    {
        if (NetClient.Instance.myNetWork != null)
        {
            NetClient.Instance.myNetWork.CloseSocket();
        }
        // This path and the local one differ only in which preset pair they pass.
        NetClient.Instance.myNetWork = new MyNetWork(elrerelServer, int.Parse(elrerelPort));
        if (NetClient.Instance.myNetWork.IsConnected())
        {
            ShowInfo("连接成功");
        }
        else
        {
            ShowInfo("连接失败");
        }
    }
    void LocalButtonClick(GameObject go)
    {
        if (NetClient.Instance.myNetWork != null)
        {
            NetClient.Instance.myNetWork.CloseSocket();
        }
        NetClient.Instance.myNetWork = new MyNetWork(localServer, int.Parse(localPort));
        if (NetClient.Instance.myNetWork.IsConnected())
        {
            ShowInfo("连接成功");
        }
        else
        {
            ShowInfo("连接失败");
        }
    }
    /// <summary>
    /// Shows or hides the panel and leaves the current connection untouched.
    /// </summary>
    public void PanelManager(bool isShow)
    {
        panel.SetActive(isShow);
    }
    private void ShowInfo(string val)
    {
        showLanel.SetActive(true);
        label.text = val;
        // The label hides itself after two seconds through CloseShowInfo. Each new message sets
        // the text again and queues another hide.
        Invoke("CloseShowInfo", 2);
    }
    void CloseShowInfo()
    {
        showLanel.SetActive(false);
    }
}
