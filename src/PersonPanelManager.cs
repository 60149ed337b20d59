/*
 * Fills and runs the player profile panel and its three pop-ups: rename, gender choice and
 * confirm. OpenPersonPanel hides the pop-ups, copies PlayerData into the labels and seeds the
 * pending nickname and gender from it. Renaming and gender changes take the same path. An OK
 * button stores the pending value, sets tipsType and a message and opens the confirm box. The
 * confirm box's OK button then sends the request that matches tipsType. Editing is open only while
 * isGuestLogin is true. UpdatPlayerNickName and UpdatPlayerSex copy the pending values into
 * PlayerData.
 */
using System;
using UnityEngine;

public class PersonPanelManager : MonoBehaviour {
    public static PersonPanelManager instance;
    GameObject personPanel;
    GameObject closeButton;
    UITexture head;
    /// <summary>
    /// This field hides the inherited Object.name, so inside this class name means this label, not
    /// the GameObject's name.
    /// </summary>
    UILabel name;
    UILabel id;
    UILabel gold; 
    UILabel redeem;
    GameObject gender_Woman;
    GameObject gender_Man;
    UILabel items;
    UILabel vipLv;//vip等级
    GameObject vipButton;//快速充值按钮
    UILabel charm;
    GameObject changeDetails;//修改呢称和性别   
    GameObject logOut;
    GameObject gender;

    /// <summary>
    /// 更改呢称和性别的界面
    /// </summary>
    GameObject changeNameBox;
    GameObject changeSexBox;
    GameObject chageTipsBox;

    UIInput inputNameLabel;
    GameObject nameCancelButton;
    GameObject nameOKButton;

    UIToggle manToggle;
    UIToggle womanToggle;
    GameObject sexCancelButton;
    GameObject sexOKButton;

    UILabel tipsLabel;
    GameObject tipsCancelButton;
    GameObject tipsOKButton;

    /// <summary>
    /// Pending values for the confirm step. They are seeded from PlayerData in Awake and
    /// OpenPersonPanel and overwritten by the name and gender OK buttons.
    /// </summary>
    string newNickName;
    int newGender;

    /// <summary>
    /// 0 文字，1 呢称，2 性别
    /// </summary>
    int tipsType = 0;
   

    UILabel facebookState;
    /// <summary>
    /// Set only by UpdatePersonMessage: true for guest login and false for Facebook. Any other
    /// login type leaves the previous value, which starts false.
    /// </summary>
    bool isGuestLogin;
    void Awake(){
        instance = this;
        personPanel = GameObject.Find("UI Root").transform.FindChild("PersonPanel").gameObject;
        closeButton = personPanel.transform.FindChild("Person/CloseButton").gameObject;
        UIEventListener.Get(closeButton).onClick += CloseButtonOnClick;
        changeDetails = personPanel.transform.FindChild("Person/ChangeDetails").gameObject;
        UIEventListener.Get(changeDetails).onClick += ChangeDetailsOnClick;
        logOut= personPanel.transform.FindChild("Person/LogOut").gameObject;
        UIEventListener.Get(logOut).onClick += LogOutOnClick;
        head = personPanel.transform.FindChild("Person/Head").GetComponent<UITexture>();
        name = personPanel.transform.FindChild("Person/Name/Label").GetComponent<UILabel>();
        gold = personPanel.transform.FindChild("Person/Gold/GoldLabel").GetComponent<UILabel>();
        redeem = personPanel.transform.FindChild("Person/Redeem/Label").GetComponent<UILabel>();
        gender_Woman = personPanel.transform.FindChild("Person/Gender/BackGround/Change").gameObject;
        gender_Man= personPanel.transform.FindChild("Person/Gender/BackGround/ChangeMan").gameObject;
        items = personPanel.transform.FindChild("Person/Items/Label").GetComponent<UILabel>();
        id = personPanel.transform.FindChild("Person/ID/IDContent").GetComponent<UILabel>();
        vipLv = personPanel.transform.FindChild("Person/VipLabel").GetComponent<UILabel>();
        vipButton = personPanel.transform.FindChild("Person/privilegeButton").gameObject;
        UIEventListener.Get(vipButton).onClick += VipButtonClick;
        charm = personPanel.transform.FindChild("Person/Charm").GetComponentInChildren<UILabel>();
        facebookState = logOut.transform.FindChild("Label").GetComponent<UILabel>();
        gender = personPanel.transform.FindChild("Person/Gender/BackGround").gameObject;
        UIEventListener.Get(gender).onClick += ChangeGenderOnClick;//改变性别
        changeNameBox = personPanel.transform.FindChild("ChangeNameBox").gameObject;
        // The pop-ups start hidden so the panel opens on the profile view.
        changeNameBox.SetActive(false); 
        changeSexBox = personPanel.transform.FindChild("ChangeSexBox").gameObject;
        changeSexBox.SetActive(false); 
        chageTipsBox = personPanel.transform.FindChild("ChangeTipsBox").gameObject;
        chageTipsBox.SetActive(false); 

        //更改呢称的组件
        inputNameLabel = changeNameBox.transform.FindChild("InputNameLabel").GetComponent<UIInput>();
        nameCancelButton = changeNameBox.transform.FindChild("CanelButton").gameObject;
        UIEventListener.Get(nameCancelButton).onClick += NameCancelButtonOnClick;
        nameOKButton = changeNameBox.transform.FindChild("SureButton").gameObject;
        UIEventListener.Get(nameOKButton).onClick += NameOKButtonOnClick;

        //更改性别的组件
        manToggle = changeSexBox.transform.FindChild("ManToggle").GetComponent<UIToggle>();
        womanToggle = changeSexBox.transform.FindChild("WomanToggle").GetComponent<UIToggle>();
        sexCancelButton =changeSexBox.transform.FindChild("CanelButton").gameObject;
        UIEventListener.Get(sexCancelButton).onClick += SexCancelButtonOnClick;
        sexOKButton = changeSexBox.transform.FindChild("SureButton").gameObject;
        UIEventListener.Get(sexOKButton).onClick += SexOKButtonOnClick;

        //更改呢称，性别的提示
        tipsLabel = chageTipsBox.transform.FindChild("TitleLabel").GetComponent<UILabel>();
        tipsCancelButton = chageTipsBox.transform.FindChild("CanelButton").gameObject;
        UIEventListener.Get(tipsCancelButton).onClick += TipsCancelButtonOnClick;
        tipsOKButton = chageTipsBox.transform.FindChild("SureButton").gameObject;
        UIEventListener.Get(tipsOKButton).onClick += TipsOKButtonOnClick;

        tipsType = 0;
        newNickName = PlayerData.Instance.NickName;
        newGender = PlayerData.Instance.PlayerSex;

    }
    //点击打开商店界面
    void VipButtonClick(GameObject go){
        ClosePersonPanel();
        StorePanelManager.Instance.OpenStorePanel(2);
    }
    void CloseButtonOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonClose");
        HallPanel_NewPanelManager.Instance.SetPlayerHeadImg();
        ClosePersonPanel();
    }
    void ChangeDetailsOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Only guests get the rename box; other login types get a localized notice instead.
        if(isGuestLogin){
           changeNameBox.SetActive(true);
           changeSexBox.SetActive(false);
        }else{
           TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["Tips"],LanguageData.LanguageWorked["CHANGE_cannot"],true);
        }
    }
    void ChangeGenderOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        if(isGuestLogin){
            // Pre-selects the toggle that matches the stored sex. Any other stored value leaves
            // both toggles as they were.
            if(PlayerData.Instance.PlayerSex == (int)Common.PlaySex.Man){
                 manToggle.Set(true);
                 womanToggle.Set(false);
            }else if(PlayerData.Instance.PlayerSex == (int)Common.PlaySex.Woman){
                 manToggle.Set(false);
                 womanToggle.Set(true);
            } 
            changeSexBox.SetActive(true);
            changeNameBox.SetActive(false);
        }else{
            TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["Tips"],LanguageData.LanguageWorked["CHANGE_cannot"],true);
        }  
    }
    ///更改呢称
    void NameCancelButtonOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        changeNameBox.SetActive(false);
        // Clearing the input makes a reopened rename box start empty.
        inputNameLabel.value = string.Empty;
    }
    void NameOKButtonOnClick(GameObject go){ 
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // NameCnt below 1 means the first change. An empty or blank name turns OK into a plain
        // dismiss, on the first change and on later ones.
        if(PlayerData.Instance.NameCnt<1){
          if(inputNameLabel.value.Trim() == string.Empty){
               tipsType = 0;
              tipsLabel.text =  "Nickname cannot be empty";
           }else{
               tipsType = 1;
               tipsLabel.text = LanguageData.LanguageWorked["CHANGENAME_content"];           
           }
        }else if(inputNameLabel.value.Trim() == string.Empty){
            tipsType = 0;
            tipsLabel.text =  "Nickname cannot be empty";
        }else{
            // Later renames send the same request as the first (case 1) and differ only in the
            // confirm text.
            tipsType = 3;
            tipsLabel.text = LanguageData.LanguageWorked["CHANGENAME_content_more"];          
        }
        // Stored untrimmed and even when blank; with tipsType 0 a blank name is never sent.
        newNickName = inputNameLabel.value;
        changeNameBox.SetActive(false);
        chageTipsBox.SetActive(true);
    }
    void TipsCancelButtonOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Cancelling keeps tipsType and the pending values. The next OK button on either pop-up
        // overwrites them before the confirm box opens again.
        tipsLabel.text = string.Empty;
        chageTipsBox.SetActive(false);
    }
    void TipsOKButtonOnClick (GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Example: a first rename to a non-blank name sets tipsType 1, so this sends "name" with
        // newNickName. PlayerData itself changes only through UpdatPlayerNickName.
        switch(tipsType){
            case 0:
                  tipsLabel.text = string.Empty;
            break;
            case 1:
                NetClient.Instance.SendC2SModfiyInfo("name",newNickName);
            break;
            case 2:
                NetClient.Instance.SendC2SModfiyInfo("sex",newGender.ToString());
            break;
            case 3:
                NetClient.Instance.SendC2SModfiyInfo("name",newNickName);
            break;
            default:
            break;
        }
        chageTipsBox.SetActive(false);
    }
    void SexCancelButtonOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        changeSexBox.SetActive(false); 
    }
    //性别
    void SexOKButtonOnClick(GameObject go){
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Only the first gender change goes through. Once SexCnt reaches 1, tipsType 0 makes the
        // confirm box a notice that sends nothing.
        if(PlayerData.Instance.SexCnt<1){
            if(manToggle.value == true && womanToggle.value == false){
                newGender = (int)Common.PlaySex.Man;
            }else if(manToggle.value == false && womanToggle.value == true){
                newGender= (int)Common.PlaySex.Woman;
            }else{
                 // Both toggles on, or neither, falls back to Man.
                 newGender = (int)Common.PlaySex.Man;
            }
           tipsType = 2;
           tipsLabel.text = LanguageData.LanguageWorked["CHANGEGENDER_content"];
          }else{
            tipsType = 0;
            tipsLabel.text = LanguageData.LanguageWorked["CHANGEGENDER_content_more"];
         }
        changeSexBox.SetActive(false);
        chageTipsBox.SetActive(true);

    }
    void LogOutOnClick(GameObject go){
        // Facebook sessions are signed out before the scene switch. The next scene name is stored
        // in Common, then the loading scene is loaded.
        if(Common.logintype == Common.LoginType.FaceBook){
            FaceBookData.Instance.LoginOut();
        }
        Common.nextSceneName = "LoginScene";
        UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
    }
    public void OpenPersonPanel(){  
        changeNameBox.SetActive(false);
        changeSexBox.SetActive(false);
        chageTipsBox.SetActive(false);
        UpdatePersonMessage();
        personPanel.SetActive(true);
        // Pending values are reset on each opening, so an edit left unconfirmed on an earlier
        // visit is dropped.
        newNickName = PlayerData.Instance.NickName;
        newGender = PlayerData.Instance.PlayerSex;
    }
    void ClosePersonPanel () {
        personPanel.SetActive(false);    
    }
    void UpdatePersonMessage(){
        UpdateNickName();
        id.text = PlayerData.Instance.GameID.ToString();
        gold.text = PlayerData.Instance.GoldNum.ToString();
        // Horn count shown as a multiplier: for example, 5 shows x5.
        items.text = "x" + PlayerData.Instance.HornNum.ToString();
        redeem.text = PlayerData.Instance.Coupon.ToString();
        vipLv.text = "VIP" + PlayerData.Instance.VipLevel;
        charm.text = PlayerData.Instance.CharmValue.ToString();
        if(Common.logintype == Common.LoginType.FaceBook){
            facebookState.text = "LoginOut";
            isGuestLogin = false;
        }else if(Common.logintype == Common.LoginType.Guest){
            facebookState.text = "Login";
            isGuestLogin = true;
        }
        // Runs after isGuestLogin is set above, because UpdateGenderSprite reads it to pick the
        // head.
        UpdateGenderSprite();
    }
    public void UpdateGenderSprite(){
        UpdateSexImg();
        if(isGuestLogin){
            // Guests get a head chosen by sex; other logins keep whatever MianHead already holds.
            UIManager.Instance.MianHead = UIManager.Instance.GetHeadImg(PlayerData.Instance.PlayerSex);
        }
        head.mainTexture = UIManager.Instance.MianHead;
    }
    public void UpdateNickName(){
        name.text = PlayerData.Instance.NickName;
        // Also pushes the nickname to the hall panel so both views show the same name.
        HallPanel_NewPanelManager.Instance.SetPlayerNickName();
    }
    public void UpdateSexImg(){
        if(PlayerData.Instance.PlayerSex == (int)Common.PlaySex.Man){
            // Any value other than Man shows the woman icon.
            gender_Man.SetActive(true);
            gender_Woman.SetActive(false);
        }else {
            gender_Man.SetActive(false);
            gender_Woman.SetActive(true);
        }
    }
    public void UpdatPlayerNickName(){
        PlayerData.Instance.NickName = newNickName; 
    }
    public void UpdatPlayerSex(){
        PlayerData.Instance.PlayerSex = newGender; 
    }
}
