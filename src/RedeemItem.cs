/*
 * One coupon exchange row. UpdateItemContent fills fixed texts for list positions 0 and 1 and
 * stores a one-based item number, which the button sends through NetClient.
 */
using UnityEngine;

public class RedeemItem : MonoBehaviour
{

    GameObject backGround;
    UILabel itemCount;
    UILabel itemContent;
    UILabel itemPrice;
    GameObject redeemButton;

    int itemNum;
    void Awake()
    {
        backGround = transform.Find("BackGround").gameObject;
        itemCount = transform.Find("ItemCount").GetComponent<UILabel>();
        itemContent = transform.Find("ItemContent").GetComponent<UILabel>();
        itemPrice = transform.Find("ItemPrice").GetComponent<UILabel>();
        redeemButton = transform.Find("BuyButton").gameObject;
        UIEventListener.Get(redeemButton).onClick += RedeemButtonOnClick;
    }

    public void UpdateItemContent(int i)
    {
        // itemNum is always i + 1, even for positions past 1 whose labels are left unchanged; i =
        // 1 gives 2 and the 150,000 chip texts. Before any call it is 0.
        itemNum = i+1;
        if(i == 0)
        {
            itemCount.text = "10,000";
            itemContent.text = "Exchange 10,000 chips";
            itemPrice.text = "10";
        }
        else if(i == 1)
        {
            itemCount.text = "150,000";
            itemContent.text = "Exchange 150,000 chips";
            itemPrice.text = "100";
        }
    }

    void RedeemButtonOnClick(GameObject go)
    {
        NetClient.Instance.SendC2SExchangeGold(itemNum);
    }
    void Start()
    {

    }

    void Update()
    {
    }
}
