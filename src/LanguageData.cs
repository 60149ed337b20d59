/*
 * Holds the UI text tables. AddLanguageStingToDictionary fills an English table and a second
 * table, both keyed by text ids. ChangeLanguage then points the static LanguageWorked at one of
 * them, and other code reads that dictionary. The working order is fill first, then choose.
 * Because LanguageWorked holds a reference rather than a copy, a later refill shows through
 * without another ChangeLanguage call. The single instance is created on first access to Instance
 * and never replaced.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class LanguageData
{

    /// <summary>
    /// 存储语言的字典
    /// </summary>
    public static Dictionary<string, string> LanguageWorked = new Dictionary<string, string>();

    /// <summary>
    /// Both tables are filled only by AddLanguageStingToDictionary. The second holds just the
    /// settings, hall and congrats keys, so every other key exists only while English is selected.
    /// </summary>
    Dictionary<string, string> Language_English = new Dictionary<string, string>();
    Dictionary<string, string> Language_YinDi = new Dictionary<string, string>();

    /// <summary>
    /// 外表访问语言的变量
    /// </summary>
    static LanguageData instance;
    /// <summary>
    /// Creates the shared instance on the first get, and every later get returns that same object.
    /// </summary>
    public static LanguageData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LanguageData();
            }
            return instance;
        }
    }

    /// <summary>
    /// 根据选择的语言切换ui界面上的文字语言
    /// </summary>
    public void ChangeLanguage(LanguageType tyep = LanguageType.English)
    {
        // Assigns the chosen dictionary object itself to LanguageWorked, so both names share one
        // object from then on. Any value other than English or Indian leaves LanguageWorked
        // unchanged, and calling with no argument selects English.
        if (tyep == LanguageType.English)
        {
            LanguageWorked = Language_English;
        }
        else if (tyep == LanguageType.Indian)
        {
            LanguageWorked = Language_YinDi;
        }
    }
    /// <summary>
    /// 把语言放进存放UI文字语言的字典里
    /// </summary>
    public void AddLanguageStingToDictionary()
    {
        // The three Clear calls let this method run more than once, because Dictionary.Add throws
        // ArgumentException when a key is already present; for the same reason each key may appear
        // only once per table. If LanguageWorked already points at one of the two tables, clearing
        // it empties that table too, and the refill below restores it. If it still holds its own
        // initial dictionary, that one stays empty until ChangeLanguage is called.
        LanguageWorked.Clear();
        Language_English.Clear();
        Language_YinDi.Clear();

        #region 英文
        Language_English.Add("SETTING_titel", "SETTING");
        Language_English.Add("SETTING_select", "Select Language");
        Language_English.Add("SETTING_options", "Game Options");
        Language_English.Add("SETTING_music", "Music");
        Language_English.Add("SETTING_sound", "Sound Effects");
        Language_English.Add("SETTING_vibrate", "Vibrate");
        // The [b] prefix is NGUI label markup that renders the text in bold. The matching keys of
        // the second table keep the same prefix.
        Language_English.Add("SETTING_logout", "[b]Logout");
        Language_English.Add("SETTING_login", "[b]Login");
        Language_English.Add("SETTING_support", "[b]Support");
        Language_English.Add("SETTING_rate", "[b]Rate us");
        Language_English.Add("SETTING_policy", "[b]Policy");

        //SendMessage tips
        Language_English.Add("FRIEND_SENDMSG", "FriendTips");
        Language_English.Add("FRIEND_NOOPEN", "Tips");
        //FriendAddTips
        Language_English.Add("FriendAdd_title", "Remind");
        //WalkThroughTips
        Language_English.Add("FRIENDINVITE_title", "InviteTips");
        // Several keys share the same text, such as the various Warning titles; only keys must be
        // unique within a table, not values.
        Language_English.Add("FRIENDINVITE_title_error", "Warning");
        //UserInfoPanel Change NickName And Gender
        Language_English.Add("CHANGENAME_title", "Change Nickname");
        Language_English.Add("CHANGEGENDER_title", "Change gender");
        //CreatOrJoinRoomPanel
        Language_English.Add("CREATEROOM_title", "Warning");
        //对FloatMessagePanel里的三种错误提示进行多语言区分
        Language_English.Add("Tips", "Tips");
        Language_English.Add("Warning", "Warning");
        //HALL入场最低筹码下多语言的需求
        Language_English.Add("HALL_primary", "More Than 1000 chips");

        Language_English.Add("HALL_middle", "More Than 50000 chips");

        Language_English.Add("HALL_advanced", "More than 10 Lakh chips");
        //Congrats Panel
        Language_English.Add("CONGRATS_titel", "CONGRATS");
        Language_English.Add("CONGRATS_content_Y", "You have redeemed your invite code. You get 10,000 chips.");
        Language_English.Add("CONGRATS_content_E", "The Code was used. Please input a new code!");
        //GameTipsPanel
        Language_English.Add("GameTips_exit_N", "Can't licensing now, please wait a moment");
        Language_English.Add("GameTips_change_N", "Can't change the table now, please wait a moment");
        //UpdataTipsPanel
        Language_English.Add("UpdateTips_title", "UpdateTips");
        Language_English.Add("UpdateTips_content", "Your version is too low, please download the latest version of the client, in order to get a better game experience.");
        Language_English.Add("UpdateTips_button", "Update");
        //GameBroadcast
        Language_English.Add("NoticeStarting", "Please enter massage here");
        Language_English.Add("NoticeAlwaysSys", "Wish you all happy playing!");
        //Network
        Language_English.Add("NetWorkError", "The present state of your network is bad, please close the client check your network");
        //Int LuckHupanel  AllInPanel showpanel chipsLessTips
        Language_English.Add("ChipsLessTips", "Chips is not enough, can not show CARDS");
       

        Language_English.Add("FriendTips", "Sorry, friends don't online can't send messages");
        Language_English.Add("FRIEND_NOOPEN_Content", "The function has not yet opened, please wait for the next version");
        Language_English.Add("FriendAdd_Content", " want to add your friends to the game, whether to agree?");

       

        Language_English.Add("FRIENDINVITE_content", " want to invite you into the game room to play games with him, whether to agree?");
        Language_English.Add("FRIENDINVITE_content_error", "Sorry, the room is full, unable to enter!");


        Language_English.Add("ENTERROOM_NOCHIPS", "Your chips don't meet the requirements, can't enter the game.");
        Language_English.Add("FINDFRIEND_ERROR", "You find friend does not exist.");
        Language_English.Add("FINDFRIEND_OFFLINE", "Your search friends are not online.");
        Language_English.Add("FINDFRIEND_FULL", "Your friend has reached the upper limit.");

        // There are three name-change texts: a prompt for the free change, a prompt for a repeat
        // change that quotes a 50,000 chip cost, and a not-enough-chips message. The cost here is
        // display text only, and nothing in this class enforces it.
        Language_English.Add("CHANGENAME_content", "You only have one free chance to change nickname, are you sure to change?");
        Language_English.Add("CHANGENAME_content_more", "You have changed nickname once before. You will need to spend 50,000 chips per time to change it again. Are you sure to change?");
        Language_English.Add("CHANGENAME_content_error", "You don't have enough chips.");

        Language_English.Add("CHANGEGENDER_content", "Can be changed once.");
        Language_English.Add("CHANGEGENDER_content_more", "Gender can not be changed anymore.");
        Language_English.Add("CHANGE_cannot", "Only Guest can do this.");

        // Each create-room outcome has its own key: empty input, wrong password, room not found,
        // room full, creation failed, and entering a missing room.
        Language_English.Add("CREATEROOM_content_null", "Input can't be empty");
        Language_English.Add("CREATEROOM_content_pwdW", "Password Error");
        Language_English.Add("CREATEROOM_content_findN", "The room you are looking for does not exist");
        Language_English.Add("CREATEROOM_content_findF", "The room is full");
        Language_English.Add("CREATEROOM_content_creatW", "Failed to create room");
        Language_English.Add("CREATEROOM_content_enterW", "The room does not exist");



        #endregion

        #region 印地语

        // This region reuses the English key spellings exactly, including SETTING_titel, because a
        // dictionary lookup must match the key character for character.
        Language_YinDi.Add("SETTING_titel", "yindiyu");
        Language_YinDi.Add("SETTING_select", "yindiyu");
        Language_YinDi.Add("SETTING_options", "yindiyu");
        Language_YinDi.Add("SETTING_music", "yindiyu");
        Language_YinDi.Add("SETTING_sound", "yindiyu");
        Language_YinDi.Add("SETTING_vibrate", "yindiyu");
        Language_YinDi.Add("SETTING_logout", "[b]yindiyu");
        Language_YinDi.Add("SETTING_login", "[b]yindiyu");
        Language_YinDi.Add("SETTING_support", "[b]yindiyu");
        Language_YinDi.Add("SETTING_rate", "[b]yindiyu");
        Language_YinDi.Add("SETTING_policy", "[b]yindiyu");
        //HALL入场最低筹码下多语言的需求
        Language_YinDi.Add("HALL_primary", "yindiyu");

        Language_YinDi.Add("HALL_middle", "yindiyu");

        Language_YinDi.Add("HALL_advanced", "yindiyu");
        //Congrats Panel
        Language_YinDi.Add("CONGRATS_titel", "yindiyu");
        Language_YinDi.Add("CONGRATS_content_Y", "yindiyu");
        Language_YinDi.Add("CONGRATS_content_E", "yindiyu");
        #endregion
    }
}
