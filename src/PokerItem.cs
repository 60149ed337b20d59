using UnityEngine;

/// <summary>
/// Shows one card, face down by default. Child order is fixed: 0 is the rank sprite, and 1 and 2
/// are the suit icons.
/// </summary>
public class PokerItem : MonoBehaviour
{
    UISprite poker;
    UISprite pokerIcon_Num;
    UISprite pokerIcon_m;
    UISprite pokerIcon_l;
    void Awake()
    {
        poker = transform.GetComponent<UISprite>();
        pokerIcon_Num = transform.GetChild(0).GetComponent<UISprite>();
        pokerIcon_m = transform.GetChild(1).GetComponent<UISprite>();
        pokerIcon_l = transform.GetChild(2).GetComponent<UISprite>();
        ClearPoker();
    }

    public void ClearPoker()
    {
        poker.spriteName = "card_d";

        pokerIcon_Num.transform.gameObject.SetActive(false);
        pokerIcon_m.transform.gameObject.SetActive(false);
        pokerIcon_l.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// rank picks the rank sprite and suit the suit. Suits 1 and 3 use the black rank set and any
    /// other suit uses the red set. For example, rank=5, suit=2 gives "card_r_5".
    /// </summary>
    public void SeePoker(int rank, int suit)
    {
        poker.spriteName = "card_u";

        // Turns all three icons on together when the card is revealed, since ClearPoker hides them
        // all.
        if(!pokerIcon_Num.transform.gameObject.activeSelf)
        {
            pokerIcon_Num.transform.gameObject.SetActive(true);
            pokerIcon_m.transform.gameObject.SetActive(true);
            pokerIcon_l.transform.gameObject.SetActive(true);
        }

        if(suit == 1||suit == 3)
        {
            pokerIcon_Num.spriteName = "card_b_" + rank;
        }
        else
        {
            pokerIcon_Num.spriteName = "card_r_" + rank;
        }
        pokerIcon_m.spriteName = "card_" + suit;
        pokerIcon_l.spriteName = "card_" + suit;
    }

    void Update ()
    {
	
	}
}
