/*
 * One panel serves two modes. OpenCreatRoom shows the create box, OpenJoinRoom shows the password
 * box for a chosen room, and ConfirmButtonOnClick acts according to which box is active. Both
 * paths map a base stake of 100, 1000 or 10000 to an entry range from Common and refuse the player
 * if GoldNum falls outside it. Creating sends a create request with the name, password and level.
 * Joining stores the password, sets Common.isChangeRoom to 4 and loads the loading scene toward
 * "GameScene". Setup runs in Start, so instance is null until Start has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreatOrJoinRoomPanel : MonoBehaviour {
    public static CreatOrJoinRoomPanel instance;

    GameObject creatOrJoinRoomPanel;
    UIInput nameLabel;
    UIPopupList bootLabel;
    UIInput passwardLabel;
    GameObject confirmButton;
    GameObject cancelButton;
    GameObject inputPasswardBox;
    UILabel enterRoomNameLabel;
    GameObject creatRoomBox;
    UIInput inputPasswardlabel;
    /// <summary>
    /// Zero means no room has been chosen. The join branch refuses while it is 0, and only
    /// OpenJoinRoom sets it.
    /// </summary>
    int roomid;
    /// <summary>
    /// The chosen room's base stake, given to OpenJoinRoom and read by the join branch to pick the
    /// entry range.
    /// </summary>
    int baseChips;
    // Use this for initialization
    void Start()
    {
        instance = this;
        
        creatOrJoinRoomPanel = GameObject.Find("UI Root").transform.FindChild("CreatOrJoinRoomPanel").gameObject;

        confirmButton = creatOrJoinRoomPanel.transform.FindChild("Confirm").gameObject;
        UIEventListener.Get(confirmButton).onClick+=ConfirmButtonOnClick;

        cancelButton = creatOrJoinRoomPanel.transform.FindChild("Cancel").gameObject;
        UIEventListener.Get(cancelButton).onClick +=CancelButtonOnClick;

        creatRoomBox = creatOrJoinRoomPanel.transform.FindChild("CreatRoom").gameObject;
        inputPasswardBox = creatOrJoinRoomPanel.transform.FindChild("InputPassward").gameObject;

        inputPasswardlabel = inputPasswardBox.transform.FindChild("PasswordLabel").GetComponent<UIInput>();
        enterRoomNameLabel = inputPasswardBox.transform.FindChild("Label").GetComponent<UILabel>();

        nameLabel = creatRoomBox.transform.FindChild("RoomNameLabel").GetComponent<UIInput>();
        bootLabel = creatRoomBox.transform.FindChild("BootAmountLabel").GetComponent<UIPopupList>();
        passwardLabel = creatRoomBox.transform.FindChild("PasswordLabel").GetComponent<UIInput>();
        roomid = 0;
    }

    void ConfirmButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonConfirm");
        // Whichever box the Open methods left active decides the action; the create box is checked
        // first.
        if (creatRoomBox.activeSelf)
        {
            string name = nameLabel.value;
            string boot = bootLabel.value;
            string password = passwardLabel.value;
            int roomType = 1;
            int enterChips = 100;
            long maxChips;
            // The popup value is compared as text, so only exactly "100", "1000" or "10000" is
            // accepted. Any other value returns with no message.
            switch (boot)
            {
                case "100":
                    roomType = 1;
                    enterChips = Common.enterRoomChips_Primary;
                    maxChips = Common.enterRoomChips_Middle;
                    break;
                case "1000":
                    roomType = 2;
                    enterChips = Common.enterRoomChips_Middle;
                    maxChips = Common.enterRoomChips_Advanced;
                    break;
                case "10000":
                    roomType = 3;
                    enterChips = Common.enterRoomChips_Advanced;
                    maxChips = long.MaxValue;
                    break;
                default:
                    return;
            }
            // The range includes the minimum and excludes the maximum. With "1000", GoldNum must
            // be at least enterRoomChips_Middle and below enterRoomChips_Advanced; exactly
            // enterRoomChips_Advanced is refused. The top level's cap is long.MaxValue.
            if (PlayerData.Instance.GoldNum < enterChips || PlayerData.Instance.GoldNum >= maxChips)
            {
                TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't creat the room", true);
                return;
            }
            // Name and password must both be non-blank; the values sent are the untrimmed ones.
            if (name.Trim() != string.Empty && password.Trim() != string.Empty)
            {
                // Common.roompwd and gameLevel are written before the create request is sent.
                Common.roompwd = password;
                Common.gameLevel = roomType;
                NetClient.Instance.SendC2SCreateRoom(name, password, roomType);
            }
            else
            {
                TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"], LanguageData.LanguageWorked["CREATEROOM_content_null"], true);
            }
        }
        else if(inputPasswardBox.activeSelf)
        {
            string psd = inputPasswardlabel.value;
            // Needs a non-blank password and a room chosen through OpenJoinRoom. With a password
            // but roomid 0, nothing happens and no message shows.
            if (psd.Trim() != string.Empty && roomid != 0)
            {
                int requiredMinChips;
                long requiredMaxChips;
                // Unlike the create branch, gameLevel is written inside the switch, so it changes
                // even when the chip check below refuses the join.
                switch (baseChips)
                {
                    case 100:
                        requiredMinChips = Common.enterRoomChips_Primary;
                        Common.gameLevel = (int)Common.GameLevel.Primary;
                        requiredMaxChips = Common.enterRoomChips_Middle;
                        break;
                    case 1000:
                        requiredMinChips = Common.enterRoomChips_Middle;
                        Common.gameLevel = (int)Common.GameLevel.Middle;
                        requiredMaxChips = Common.enterRoomChips_Advanced;
                        break;
                    case 10000:
                        requiredMinChips = Common.enterRoomChips_Advanced;
                        Common.gameLevel = (int)Common.GameLevel.Advanced;
                        requiredMaxChips = long.MaxValue;
                        break;
                    default:
                        return;
                }
                if (PlayerData.Instance.GoldNum < requiredMinChips || PlayerData.Instance.GoldNum >= requiredMaxChips)
                {
                    TipsPanelManager.Instance.OpenTipsPanel("Tips", "Your chips don't meet the requirements, can't enter the room", true);
                    return;
                }
                Common.roompwd = psd;
                // These Common fields, plus Common.roomid set in OpenJoinRoom, are all the join
                // carries into the scene change; no request is sent here.
                Common.isChangeRoom = 4;
                Common.nextSceneName = "GameScene";
                SceneManager.LoadScene("LoadingScene");
            }
            else if(psd.Trim() == string.Empty)
            {
                TipsPanelManager.Instance.OpenTipsPanel(LanguageData.LanguageWorked["CREATEROOM_title"], LanguageData.LanguageWorked["CREATEROOM_content_null"], true);
            }
        }
    }

    void CancelButtonOnClick(GameObject go)
    {
        AudioSourceManager.Instance.PlayEffectSound("CommonBack");
        // Cancel clears the three text inputs but keeps roomid and baseChips from the last
        // OpenJoinRoom.
        ClearInput();
        creatOrJoinRoomPanel.SetActive(false);
    }

    /// <summary>
    /// 清理下输入内容
    /// </summary>
    public void ClearInput()
    {
        // Only text inputs are cleared; the boot popup keeps its last choice.
        nameLabel.value = string.Empty;
        passwardLabel.value = string.Empty;
        inputPasswardlabel.value = string.Empty;
    }

    public  void OpenCreatRoom()
    {
        // Opening while the panel is already shown only swaps the visible box.
        if (!creatOrJoinRoomPanel.activeSelf)
        {
            creatOrJoinRoomPanel.SetActive(true);
        }
        creatRoomBox.SetActive(true);
        inputPasswardBox.SetActive(false);
    }

    public  void OpenJoinRoom(string RoomID, string RoomName,int baseGold)
    {
        if (!creatOrJoinRoomPanel.activeSelf)
        {
            creatOrJoinRoomPanel.SetActive(true);
        }
        creatRoomBox.SetActive(false);
        enterRoomNameLabel.text = RoomName;
        // int.Parse throws on a room id that is not a number. The create box has already been
        // hidden by then, and the password box is not shown.
        roomid = int.Parse(RoomID);
        // Common.roomid is set as soon as a room is chosen, before any password is entered or
        // checked.
        Common.roomid = roomid;
        inputPasswardBox.SetActive(true);
        baseChips = baseGold;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
