/*
 * Drives one player's seat widget at the card table. Awake caches the name, gold, bet and head
 * image widgets and hides the overlays. UpdatePlayerInfo copies a PlayerInfo into the fields and
 * labels, then applies the state through UpdatePlayerState. DeleteCards turns SeatPos into a local
 * seat, checks OtherPlayerData and asks ZhaJinHuaPanelManager to remove that seat's cards. StartCD
 * starts the countdown, Update advances it, and it stops through EndCD or by running out.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PlayerInfoShow : MonoBehaviour
{
    public static PlayerInfoShow Instance;

    int seatPos;

    public int SeatPos
    {
        get
        {
            return seatPos;
        }

        set
        {
            seatPos = value;
        }
    }

    int playerID;

    public int PlayerID
    {
        get
        {
            return playerID;
        }

        set
        {
            playerID = value;
        }
    }

    UILabel playerName;

    string playerNameText;

    public string PlayerNameText
    {
        get
        {
            return playerNameText;
        }

        set
        {
            playerNameText = value;
        }
    }

    int playerState;//玩家显示状态

    public int PlayerState
    {
        get
        {
            return playerState;
        }

        set
        {
            playerState = value;
        }
    }

    UILabel playerGold;
    UILabel chipNum;

    UITexture headImg;

    public UITexture HeadImg
    {
        get
        {
            return headImg;
        }

        set
        {
            headImg = value;
        }
    }

    GameObject ready;

    GameObject countDownBg;
    bool isStartCD;
    float countDownTime;

    public GameObject packed;
    public GameObject seen;
    GameObject bankerIcon;

    void Awake()
    {
        // Each seat's Awake overwrites Instance, so it refers to whichever seat woke last.
        Instance = this;
        playerName = transform.FindChild("PlayerName").GetComponent<UILabel>();
        playerGold = transform.FindChild("ChipsCount").GetComponent<UILabel>();
        chipNum = transform.FindChild("BetBg/BetCount").GetComponent<UILabel>();

        headImg = transform.FindChild("PlayerImg").GetComponent<UITexture>();
        ready = transform.FindChild("Ready").gameObject;
        ready.SetActive(false);

        countDownBg = transform.FindChild("CountDownBG").gameObject;
        countDownBg.SetActive(false);

        packed = transform.FindChild("Packed").gameObject;
        packed.SetActive(false);
        seen = transform.FindChild("Seen").gameObject;
        seen.SetActive(false);
        bankerIcon = transform.FindChild("Banker").gameObject;
        bankerIcon.SetActive(false);
    }

    
    int clientid;



    public void UpdatePlayerInfo(PlayerInfo data )
    {
        Debug.Log("PlayerNameText=" + data.nickName);

        PlayerID = data.id;
        SeatPos = data.seatid;

        PlayerNameText = data.nickName;
        playerName.text = PlayerNameText;

        playerGold.text = data.gold.ToString();

        // An image value of exactly "1" loads the picture through NetClient by player id. Any
        // other value uses the head texture that UIManager picks by sex.
        if (data.image == "1")
        {
            NetClient.Instance.GetFaceBookImage(playerID.ToString(), headImg);
        }
        else
        {
            headImg.mainTexture = UIManager.Instance.GetHeadImg(data.sex);
        }
   
        PlayerState = data.state;

        // clientid must be set before UpdatePlayerState runs, because states 2 to 4 pass it to
        // CreateCardsForLooking.
        clientid = data.clientid;

        UpdatePlayerState(PlayerState);

    }

    public void UpdatePlayerInfo_Game_Gold(long num)
    {
        playerGold.text = num.ToString();
    }
    public void UpdatePlayerInfo_Game_Chip(long num)
    {
        chipNum.text = num.ToString();
    }

    public void ShowPacked(bool istrue)
    {
        // Returns early when the overlay already matches, so repeated calls do not delete cards or
        // stop the countdown again. Packing also hides Seen, removes this seat's cards and ends
        // the countdown; unpacking only hides the overlay.
        if (packed.activeSelf == istrue)
            return;
        
        packed.SetActive(istrue);
        if (istrue)
        {
            ShowSeen(false);
            DeleteCards();
            EndCD();
        }
    }
    public void ShowBankerIcon(bool isshow)
    {
        if (bankerIcon.activeSelf == isshow)
            return;
        bankerIcon.SetActive(isshow);
    }
    public void ShowSeen(bool istrue)
    {
        if (seen.activeSelf == istrue)
            return;

        seen.SetActive(istrue);
    }
    public void ShowReady(bool istrue)
    {
        ready.SetActive(istrue);
    }
    public void StartCD()
    {
        // Resets the elapsed time and refills the ring before showing it, so a restart always
        // begins full.
        countDownTime = 0;
        countDownBg.GetComponent<UISprite>().fillAmount = 1;
        countDownBg.SetActive(true);
        isStartCD = true;
    }
    public void EndCD()
    {
        countDownBg.SetActive(false);
        isStartCD = false;
    }

    public void UpdatePlayerShow()
    {
        Debug.Log(this.GetType().ToString() + "清除数据的玩家服务器座位是：" + SeatPos);
        ShowSeen(false);
        ShowPacked(false);
        EndCD();
        DeleteCards();
        transform.GetComponent<UISprite>().alpha = 1;
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void DeleteCards()
    {
        // Turns SeatPos into a local seat from 1 to 5: with SeatPos 2 and sateID_DIF 4, (2 - 4 +
        // 5) % 5 + 1 gives 4. The +5 keeps the remainder non-negative only while SeatPos -
        // sateID_DIF is at least -5. A local seat outside 1 to 5 gets null back from
        // GetCardsByPlayer.
        int localpos = (SeatPos - MyNetWork.sateID_DIF + 5) % 5 + 1;

        List <GameObject> list = OtherPlayerData.Instance.GetCardsByPlayer(localpos);

        // When no cards are recorded for that seat there is nothing to remove, so
        // ZhaJinHuaPanelManager is not called.
        if (list.Count < 1)
        {
            return;
        }
        Debug.Log("删除玩家位置为 " + localpos + "的手牌  ");

        ZhaJinHuaPanelManager.Instance.DeleteUserCards(localpos);
    }
    private void UpdatePlayerState(int state)
    {
        // Handles states 1 to 6, and any other value changes nothing. State 1 resets the seat
        // fully. States 2 to 4 restore full alpha and scale and call CreateCardsForLooking; 2 also
        // ends the countdown and 4 shows Seen. States 5 and 6 shrink the seat to 0.8 scale and 0.6
        // alpha, and only 5 shows Packed.
        switch(state)
        {
            case 1:
                UpdatePlayerShow();
                break;
            case 2:
                ShowSeen(false);
                ShowPacked(false);
                EndCD();
                transform.GetComponent<UISprite>().alpha = 1;
                transform.localScale = new Vector3(1, 1, 1);
                ZhaJinHuaPanelManager.Instance.CreateCardsForLooking(clientid);
                break;
            case 3:
                ShowSeen(false);
                ShowPacked(false);

                transform.GetComponent<UISprite>().alpha = 1;
                transform.localScale = new Vector3(1, 1, 1);
                ZhaJinHuaPanelManager.Instance.CreateCardsForLooking(clientid);
                break;
            case 4:
                ShowSeen(true);
                ShowPacked(false);
                transform.GetComponent<UISprite>().alpha = 1;
                transform.localScale = new Vector3(1, 1, 1);
                ZhaJinHuaPanelManager.Instance.CreateCardsForLooking(clientid);
                break;
            case 5:
                ShowSeen(false);
                ShowPacked(true);
                EndCD();
                transform.GetComponent<UISprite>().alpha = 0.6f;
                transform.localScale = new Vector3(0.8f, 0.8f, 1);
                break;
            case 6:
                ShowSeen(false);
                ShowPacked(false);
                EndCD();
                transform.GetComponent<UISprite>().alpha = 0.6f;
                transform.localScale = new Vector3(0.8f, 0.8f, 1);
                break;

        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (isStartCD)
        {
            countDownTime += Time.deltaTime;
            if (countDownTime >= Common.countDown)
            {
                isStartCD = false;
                countDownBg.SetActive(false);
                countDownTime = 0;
            }
            else
            {
                // The ring drains linearly: with Common.countDown at 10 and 2.5 seconds elapsed,
                // the fill is 1 - 2.5 / 10 = 0.75.
                countDownBg.GetComponent<UISprite>().fillAmount = 1-countDownTime/Common.countDown;
            }
        }

    }
}
