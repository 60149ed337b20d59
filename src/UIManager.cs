using UnityEngine;

/// <summary>
/// 玩家头像：主头像、FaceBook头像和按性别的默认头像，跨场景保留
/// </summary>
public class UIManager
{
    static UIManager instance;
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The Facebook picture of the signed-in user; null when there is none.
    /// </summary>
    public Texture2D headIcon_fb;

    Texture2D mianHead;
    Texture2D[] defaultHeads = new Texture2D[2];

    /// <summary>
    /// The local player's head; until one is set (or when null is set) the default head for the
    /// player's sex.
    /// </summary>
    public Texture2D MianHead
    {
        get { return mianHead != null ? mianHead : GetHeadImg(PlayerData.Instance.PlayerSex); }
        set { mianHead = value; }
    }

    /// <summary>
    /// Default head for a sex (Common.PlaySex); any value other than Woman gives the man's head.
    /// </summary>
    public Texture2D GetHeadImg(int sex)
    {
        Common.PlaySex s = sex == (int)Common.PlaySex.Woman ? Common.PlaySex.Woman : Common.PlaySex.Man;
        int i = (int)s - 1;
        if (defaultHeads[i] == null)
        {
            defaultHeads[i] = Resources.Load<Texture2D>("HeadImg/" + s);
        }
        return defaultHeads[i];
    }
}
