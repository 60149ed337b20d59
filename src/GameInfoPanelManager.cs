using UnityEngine;

/// <summary>
/// Shows the stake limits for the current table, scaled from Common's base values by game level.
/// </summary>
public class GameInfoPanelManager : MonoBehaviour {
    public static GameInfoPanelManager Instance;

    private GameObject infoPanel;

    private UILabel bootAmount;
    private UILabel chaalLimit;
    private UILabel PotLimit;
    private UILabel maxRounds;

    private GameObject okButton;

    void Awake()
    {
        Instance = this;

        infoPanel = GameObject.Find("UI Root").transform.FindChild("InfoPanel").gameObject;
        bootAmount = infoPanel.transform.FindChild("DiZhu").GetComponent<UILabel>();
        chaalLimit = infoPanel.transform.FindChild("ZuiDaGenZhu").GetComponent<UILabel>();
        PotLimit = infoPanel.transform.FindChild("ZuiDuoZongZhu").GetComponent<UILabel>();
        maxRounds = infoPanel.transform.FindChild("ZuiDaQuanShu").GetComponent<UILabel>();

        okButton = infoPanel.transform.FindChild("OKButton").gameObject;
        UIEventListener.Get(okButton).onClick += OkButtonOnClick;
    }

    private void OkButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        CloseInfoPanel();
    }
    public void OpenInfoPanel()
    {
        infoPanel.SetActive(true);
        int num_1;
        int num_2;
        int num_3;
        int num_4;
        // Levels 2 and 3 multiply the chip values by 10 and 100, so a base of 5 shows 5, 50 and
        // 500.
        if (Common.gameLevel == 1)
        {
            num_1 = Common.chipsBase;
            num_2 = Common.chipsBaseMax;
            num_3 = Common.chipsBaseTotal;
            // The round limit is the same at every level; only chip amounts are scaled.
            num_4 = Common.blindMaxRounds;
        }
        else if (Common.gameLevel == 2)
        {
            num_1 = Common.chipsBase * 10;
            num_2 = Common.chipsBaseMax * 10;
            num_3 = Common.chipsBaseTotal * 10;
            num_4 = Common.blindMaxRounds;
        }
        else if (Common.gameLevel == 3)
        {
            num_1 = Common.chipsBase * 100;
            num_2 = Common.chipsBaseMax * 100;
            num_3 = Common.chipsBaseTotal * 100;
            num_4 = Common.blindMaxRounds;
        }
        else
        {
            num_1 = Common.chipsBase;
            num_2 = Common.chipsBaseMax;
            num_3 = Common.chipsBaseTotal;
            num_4 = Common.blindMaxRounds;
        }
        UpdateInfoShow(num_1, num_2, num_3, num_4);
    }

    private void CloseInfoPanel()
    {
        infoPanel.SetActive(false);
    }

    private void UpdateInfoShow(int num_1, int num_2, int num_3, int num_4)
    {
        bootAmount.text = num_1.ToString();
        chaalLimit.text = num_2.ToString();
        PotLimit.text = num_3.ToString();
        maxRounds.text = num_4.ToString();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
