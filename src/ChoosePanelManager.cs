/*
 * Lets the player pick a table level. Each of the three level buttons compares PlayerData.GoldNum
 * with that level's entry amount in Common. On success it stores the level in Common.gameLevel,
 * sets Common.nextSceneName to "GameScene" and loads "LoadingScene". OpenChoosePanel refreshes the
 * head image, chip count and name before showing the panel, and the add button closes it and opens
 * the store. Each button plays its sound before any check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChoosePanelManager : MonoBehaviour {
    public static ChoosePanelManager Instance;
    
    GameObject choosePanel;

    UITexture playerHeadImg;
    UILabel playerChipsCount;
    UILabel playerName;

    GameObject addButton;
    GameObject backButton;
    GameObject primaryButton;
    UILabel primaryLimit;
    GameObject middleButton;
    UILabel middleLimit;
    GameObject advancedButton;
    UILabel advancedLimit;

    void Awake()
    {
        Instance = this;
        choosePanel = GameObject.Find("UI Root").transform.FindChild("ChoosePanel").gameObject;

        playerHeadImg = choosePanel.transform.FindChild("UserImg").GetComponent<UITexture>();
        playerName = choosePanel.transform.FindChild("UserName").GetComponent<UILabel>();
        playerChipsCount = choosePanel.transform.FindChild("ChipsCount").GetComponent<UILabel>();

        addButton = choosePanel.transform.FindChild("AddButton").gameObject;
        UIEventListener.Get(addButton).onClick += AddButtonClick;

        backButton = choosePanel.transform.FindChild("BackButton").gameObject;
        UIEventListener.Get(backButton).onClick += BackButtonClick;

        primaryButton = choosePanel.transform.FindChild("PrimaryTableButton").gameObject;
        UIEventListener.Get(primaryButton).onClick += PrimaryButtonClick;
        primaryLimit = primaryButton.transform.FindChild("LimitText").GetComponent<UILabel>();

        middleButton = choosePanel.transform.FindChild("MiddleTableButton").gameObject;
        UIEventListener.Get(middleButton).onClick += MiddleButtonClick;
        middleLimit = middleButton.transform.FindChild("LimitText").GetComponent<UILabel>();

        advancedButton = choosePanel.transform.FindChild("AdvancedTableButton").gameObject;
        UIEventListener.Get(advancedButton).onClick += AdvancedButtonClick;
        advancedLimit = advancedButton.transform.FindChild("LimitText").GetComponent<UILabel>();
    }

    void AdvancedButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Only a lower bound is checked here, and a GoldNum equal to the entry amount passes. A
        // player who qualifies for advanced also passes the primary and middle checks.
        if (PlayerData.Instance.GoldNum < Common.enterRoomChips_Advanced)
        {
            // Too few chips only logs a message: the panel stays open and the player sees no tip.
            Debug.Log("金币不足，无法进入高级场");
            return;
        }
        // The level is stored as the enum's int value, the same form CreatOrJoinRoomPanel writes
        // when joining.
        Common.gameLevel = (int)Common.GameLevel.Advanced;
        StartLoadingScene();
    }

    void MiddleButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (PlayerData.Instance.GoldNum < Common.enterRoomChips_Middle)
        {
            Debug.Log("金币不足，无法进入中级场");
            return;
        }
        Common.gameLevel = (int)Common.GameLevel.Middle;
        StartLoadingScene();
    }

    void PrimaryButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if (PlayerData.Instance.GoldNum < Common.enterRoomChips_Primary)
        {
            Debug.Log("金币不足，无法进入初级场");
            return;
        }
        Common.gameLevel = (int)Common.GameLevel.Primary;
        StartLoadingScene();
    }

    void StartLoadingScene()
    {
        // The target name is left in Common.nextSceneName and the loading scene is loaded by name,
        // the same pair CreatOrJoinRoomPanel sets when joining a room.
        Common.nextSceneName = "GameScene";
        SceneManager.LoadScene("LoadingScene");
    }

    void BackButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        CloseChoosePanel();
    }

    void AddButtonClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        CloseChoosePanel();
        // The choose panel is hidden before the store is opened with argument 2.
        StorePanelManager.Instance.OpenStorePanel(2);
    }

    void ShowLimitContent()
    {
    }

    public void OpenChoosePanel()
    {
        // The labels are filled just before the panel is shown, so they match PlayerData at each
        // opening rather than at Awake.
        InitUserInfo();
        ShowLimitContent();
        choosePanel.SetActive(true);
    }

    void CloseChoosePanel()
    {
        choosePanel.SetActive(false);
    }

    void InitUserInfo()
    {
        SetPlayerHeadImg();
        SetChipsCount();
        SetPlayerName();
    }

    public void SetPlayerHeadImg()
    {
        // The three Set methods are public, so each field can be refreshed on its own while the
        // panel is open.
        playerHeadImg.mainTexture = UIManager.Instance.MianHead;
    }

    public void SetChipsCount()
    {
        playerChipsCount.text = PlayerData.Instance.GoldNum.ToString();
    }

    public void SetPlayerName()
    {
        playerName.text = PlayerData.Instance.NickName;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
