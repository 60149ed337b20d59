/*
 * Fills and shows the table info panel: boot amount, chaal limit, pot limit and maximum rounds.
 * Each value is derived from Common's base values and scaled by the current Common.gameLevel.
 * Awake finds the labels by path under UI Root and must run before OpenInfoPanel; the OK button
 * closes the panel.
 */
using UnityEngine;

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
        int boot;
        int chaalMax;
        int potMax;
        int rounds;
        // Primary uses the base values as they are, Middle multiplies them by 10 and Advanced by
        // 100. For example, if chipsBase were 50, the boot shown would be 50, 500 or 5000.
        if (Common.gameLevel == (int)Common.GameLevel.Primary)
        {
            boot = Common.chipsBase;
            chaalMax = Common.chipsBaseMax;
            potMax = Common.chipsBaseTotal;
            // The round limit is blindMaxRounds at every level.
            rounds = Common.blindMaxRounds;
        }
        else if (Common.gameLevel == (int)Common.GameLevel.Middle)
        {
            boot = Common.chipsBase * 10;
            chaalMax = Common.chipsBaseMax * 10;
            potMax = Common.chipsBaseTotal * 10;
            rounds = Common.blindMaxRounds;
        }
        else if (Common.gameLevel == (int)Common.GameLevel.Advanced)
        {
            boot = Common.chipsBase * 100;
            chaalMax = Common.chipsBaseMax * 100;
            potMax = Common.chipsBaseTotal * 100;
            rounds = Common.blindMaxRounds;
        }
        else
        {
            boot = Common.chipsBase;
            chaalMax = Common.chipsBaseMax;
            potMax = Common.chipsBaseTotal;
            rounds = Common.blindMaxRounds;
        }
        UpdateInfoShow(boot, chaalMax, potMax, rounds);
    }

    private void CloseInfoPanel()
    {
        infoPanel.SetActive(false);
    }

    private void UpdateInfoShow(int boot, int chaalMax, int potMax, int rounds)
    {
        bootAmount.text = boot.ToString();
        chaalLimit.text = chaalMax.ToString();
        PotLimit.text = potMax.ToString();
        maxRounds.text = rounds.ToString();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
