using System;
using UnityEngine;

/// <summary>
/// 通过设备分享邀请码（WhatsApp 或其他应用）
/// </summary>
public class ShareMessage
{
    static ShareMessage instance;
    public static ShareMessage Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShareMessage();
            }
            return instance;
        }
    }

    /// <summary>
    /// The player's invite code and the download link from the config.
    /// </summary>
    public string InviteText
    {
        get { return "Join me at the card table! Enter my invite code " + PlayerData.Instance.InviteCode + " to get 10,000 chips. " + ConfigManager.ShareURL; }
    }

    public void WhatsApp()
    {
        Application.OpenURL("whatsapp://send?text=" + Uri.EscapeDataString(InviteText));
    }

    public void OtherShare()
    {
        Application.OpenURL("mailto:?body=" + Uri.EscapeDataString(InviteText));
    }
}
