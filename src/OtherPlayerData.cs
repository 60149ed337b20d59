/*
 * Shared, lazily created store of per-seat table state. It holds five card lists for seats 1 to 5,
 * head image values for seats 2, 4 and 5, two int arrays and a seat-to-state dictionary. Cards are
 * added and cleared per seat, read back as the live list through GetCardsByPlayer, and summarised
 * by HaveCardsNum and GetHaveCardsPlayer. Seat numbers outside 1 to 5 are ignored by add and
 * clear, and GetCardsByPlayer returns null for them.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtherPlayerData  {

    static OtherPlayerData instance;
    public static OtherPlayerData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new OtherPlayerData();
            }

            return instance;
        }
    }

    int headImg_2;
    int headImg_4;
    int headImg_5;

    /// <summary>
    /// The five seats are separate lists rather than an array, so each switch below names every
    /// seat. Changing the seat count means editing every switch and both summary methods.
    /// </summary>
    List<GameObject> playerCards_1 = new List<GameObject>();
    List<GameObject> playerCards_2 = new List<GameObject>();
    List<GameObject> playerCards_3 = new List<GameObject>();
    List<GameObject> playerCards_4 = new List<GameObject>();
    List<GameObject> playerCards_5 = new List<GameObject>();

    /// <summary>
    /// The setter swaps in a different list object, and from then on AddCardsFromPos(3) and
    /// GetCardsByPlayer(3) work on the new list.
    /// </summary>
    public List<GameObject> PlayerCards_3
    {
        get { return playerCards_3; }
        set { playerCards_3 = value; }
    }

    /// <summary>
    /// 记录当前玩家的状态（游戏外才记录）0：已离开,1:未准备,2:已准备  位置是本地座位3  1为东边，2为南边 3为西边 4为朝上，
    /// </summary>
    public  int[] playerState = new int[5];


    public int HeadImg_2
    {
        get
        {
            return headImg_2;
        }

        set
        {
            headImg_2 = value;
        }
    }

    public int HeadImg_4
    {
        get
        {
            return headImg_4;
        }

        set
        {
            headImg_4 = value;
        }
    }

    public int HeadImg_5
    {
        get
        {
            return headImg_5;
        }

        set
        {
            headImg_5 = value;
        }
    }

    public void AddCardsFromPos(int pos, GameObject card)
    {
        Debug.Log("给座位为：" + pos + " 的玩家添加手牌");
        switch (pos)
        {
            case 1:
                playerCards_1.Add(card);
                break;
            case 2:
                playerCards_2.Add(card);
                break;
            case 3:
                playerCards_3.Add(card);
                break;
            case 4:
                playerCards_4.Add(card);
                break;
            case 5:
                playerCards_5.Add(card);
                break;
            default:
                break;
        }
    }

    public void ClearCardsFromPos(int pos)
    {
        Debug.Log("清理玩家位置为：" + pos +"的手牌");
        switch (pos)
        {
            case 1:
                playerCards_1.Clear();
                break;
            case 2:
                playerCards_2.Clear();
                break;
            case 3:
                playerCards_3.Clear();
                break;
            case 4:
                playerCards_4.Clear();
                break;
            case 5:
                playerCards_5.Clear();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the stored list itself, so a caller that adds to or clears it changes this store
    /// directly.
    /// </summary>
    public List<GameObject> GetCardsByPlayer(int pos)
    {
        switch (pos)
        {
            case 1:
                return playerCards_1;
            case 2:
                return playerCards_2;
            case 3:
                return playerCards_3;
            case 4:
                return playerCards_4;
            case 5:
                return playerCards_5;
            default:
                return null;
        }
    }

    public void ClearAllCards()
    {
        playerCards_1.Clear();
        playerCards_2.Clear();
        playerCards_3.Clear();
        playerCards_4.Clear();
        playerCards_5.Clear();
    }

    /// <summary>
    /// 已经进行发牌了的人有几位
    /// </summary>
    /// <returns></returns>
    public int HaveCardsNum()
    {
        int count = 0;
        // Counts the seats holding at least one card. With three cards on seats 2 and 4 only, the
        // counts 0,3,0,3,0 give 2.
        int[] all = { playerCards_1.Count, playerCards_2.Count, playerCards_3.Count, playerCards_4.Count, playerCards_5.Count };
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] > 0)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 最后牌停在那个人身上
    /// </summary>
    /// <returns></returns>
    public int GetHaveCardsPlayer()
    {
        // Keeps the last non-empty seat in scan order, so the highest-numbered seat with cards
        // wins. With cards on seats 2 and 4 the result is 4, and with no cards at all it stays 0.
        int lastPos = 0;
        int[] all = { playerCards_1.Count, playerCards_2.Count, playerCards_3.Count, playerCards_4.Count, playerCards_5.Count };
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] > 0)
            {
                lastPos = i + 1;
            }
        }
        return lastPos;
    }

    /// <summary>
    /// Starts as three zeros. The setter replaces the whole array, so it may then have any length.
    /// </summary>
    int[] showPlayerCardsList = new int[3];
    public int[] ShowPlayerCardsList
    {
        get { return showPlayerCardsList; }
        set { showPlayerCardsList = value; }
    }


    public Dictionary<int, int> playerStateEnterRoom = new Dictionary<int, int>();
}
