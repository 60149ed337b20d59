/*
 * One store row set up through its public fields. Awake finds the child widgets and hooks the buy
 * button, and Start copies the fields into the labels.
 */
using UnityEngine;

public class StoreItemManager : MonoBehaviour
{

    public string itemId;

    public int itemCount;
    public string itemContent;
    public int itemPrice;
    public bool isShow;

    UISprite itemSprite;
    UILabel itemCountText;
    UILabel itemContentText;
    UILabel itemPriceText;
    GameObject backGround;

    GameObject buyButton;

    void Awake()
    {
        itemSprite = transform.FindChild("ItemImg").GetComponent<UISprite>();
        itemCountText = transform.FindChild("ItemCount").GetComponent<UILabel>();
        itemContentText = transform.FindChild("ItemContent").GetComponent<UILabel>();
        itemPriceText   = transform.FindChild("ItemPrice").GetComponent<UILabel>();
        backGround = transform.FindChild("BackGround").gameObject;
        buyButton = transform.FindChild("BuyButton").gameObject;

        UIEventListener.Get(buyButton).onClick += BuyButtonClick;
    }


    void BuyButtonClick(GameObject go)
    {
    }

    void InitItem()
    {
        itemCountText.text = itemCount.ToString();
        itemContentText.text = itemContent;
        // The price gets an Rs. prefix, so 100 becomes Rs.100.
        itemPriceText.text = "Rs." + itemPrice;

        // isShow only ever turns the background on; when it is false the background keeps whatever
        // state it had.
        if (isShow)
        {
            backGround.SetActive(true);
        }

    }

    /// <summary>
    /// InitItem runs here, after Awake has found the labels it writes to.
    /// </summary>
    void Start()
    {
        InitItem();
    }

    void Update()
    {
    }
}
