/*
 * Fills one leaderboard row from a Rank. The top three get a medal sprite and other ranks a text
 * label, and odd ranks turn on the row background so rows alternate.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{

    UISprite rankIcon;
    UILabel rankLabel;
    UILabel nickNameLabel;
    UILabel chipsLabel;
    GameObject itemBackgrpund;
    void Awake()
    {
        rankIcon = transform.FindChild("rankIcon").GetComponent<UISprite>();
        rankLabel = transform.FindChild("rankLabel").GetComponent<UILabel>();
        nickNameLabel = transform.FindChild("nickNameLabel").GetComponent<UILabel>();
        chipsLabel = transform.FindChild("chipsLabel").GetComponent<UILabel>();
        itemBackgrpund = transform.FindChild("itemBackground").gameObject;
    }

    public void UpdateRankItemText(Rank rankInfo)
    {
        // Any rank of 3 or less takes the sprite branch and builds names like ranking_1. Rank 7
        // instead shows the label "No.7".
        if (rankInfo.rankNum <= 3)
        {
            rankIcon.spriteName = "ranking_" + rankInfo.rankNum;
            rankIcon.gameObject.SetActive(true);
            rankLabel.gameObject.SetActive(false);
        }
        else
        {
            rankIcon.gameObject.SetActive(false);
            rankLabel.text = "No." + rankInfo.rankNum;
            rankLabel.gameObject.SetActive(true);
        }
        nickNameLabel.text = rankInfo.nickName;
        // Chips print with group separators and no decimals, for example 1234567 becomes
        // "1,234,567" under the current culture.
        chipsLabel.text = string.Format("{0:N0}", rankInfo.chips);
        // Odd ranks show the background and even ranks hide it, so rank 1 is shaded and rank 2 is
        // not.
        if(rankInfo.rankNum%2 ==1)
        {
            itemBackgrpund.SetActive(true);
        }
        else
        {
            itemBackgrpund.SetActive(false);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
