/*
 * Shows the daily sign-in panel and fills its reward slots. Awake takes the first ten children of
 * Reward as slots. For each of five days, slot i shows the unclaimed reward and slot 9 - i its
 * claimed form, and both get that day's gold. Opening the panel also opens the gold animation
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignInPanelManager : MonoBehaviour {
    public static SignInPanelManager instance;
    private GameObject signInPanel;
    private GameObject closeButton;
    private GameObject playNow;
    private GameObject reward;
    private GameObject[] dayRewardGameObjects;
    //存储每一天的金币
    public GameObject[] signGolds = new GameObject[5];
	// Use this for initialization
	void Awake () 
    {
        instance = this;
        signInPanel = GameObject.Find("UI Root").transform.FindChild("SignInPanel").gameObject;
        closeButton = signInPanel.transform.FindChild("SignIn/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        playNow = signInPanel.transform.FindChild("SignIn/PlayNow").gameObject;

        UIEventListener.Get(playNow).onClick += PlayNowOnClick;
        reward = signInPanel.transform.FindChild("SignIn/Reward").gameObject;
        // Reward needs at least ten children, and their order decides which slot belongs to which
        // day.
        dayRewardGameObjects = new GameObject[10];
        for(int i = 0; i < dayRewardGameObjects.Length;i++)
        {
            dayRewardGameObjects[i] = reward.transform.GetChild(i).gameObject;
        }
	}

    private void CloseButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        CloseSignInPanel();
    }
    private void PlayNowOnClick(GameObject go)
    {
        // Closes the panel like the close button, but without a sound.
        CloseSignInPanel();
    }

    public void OpenSignInPanel()
    {
        signInPanel.SetActive(true);

        GoldAnimationManager.Instance.OpenGoldAnimationPanel();
    }
    public void CloseSignInPanel()
    {
       signInPanel.SetActive(false);
    }
    //更新每天的奖励
    public void UpDateDayReward(int signedDays)
    {
        List<SignInfo> list = PlayerData.Instance.SignList;
        // Reads the first five entries of PlayerData.Instance.SignList, which must hold at least
        // five. For signedDays = 2, days 0 and 1 hide slots 0 and 1 and show slots 9 and 8, while
        // days 2 to 4 show slots 2, 3 and 4 and hide 7, 6 and 5. A value of 5 or more marks all
        // days signed, and 0 or less marks none.
        for(int i = 0; i<5;i++)
        {
            dayRewardGameObjects[i].GetComponent<DayRewardItem>().SetMoney(list[i].Gold);
            //给每天添加对应的金币
            dayRewardGameObjects[9 - i].GetComponent<DayRewardItem>().SetMoney(list[i].Gold);
            if(i< signedDays)
            {
                dayRewardGameObjects[i].SetActive(false);
                dayRewardGameObjects[9 - i].SetActive(true);
            }else
            {
                dayRewardGameObjects[i].SetActive(true);
                dayRewardGameObjects[9 - i].SetActive(false);
            }
        }
    }

    public void UpdateDayRewardContent()
    {
    }

	void Update()
    {
        
    }
}
