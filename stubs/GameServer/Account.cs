// Stand-in for the game server: player accounts, kept in memory. Guests are found by device id,
// Facebook players by their Facebook user id; a new account starts with chips, coupons, horns and
// a few mails.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public int Id;
        public string Name;
        public int Sex;
        public long Gold;
        public int Coupon;
        public int Horn;
        public int WinNum;
        public int LoseNum;
        public string DeviceId;
        public string FbId;
        public Session Online;                          // null when offline
        public List<int> Friends = new List<int>();    // friend account ids

        public string InviteCode;
        public bool InviteUsed;                         // redeemed someone's code
        public int NameCnt;
        public int SexCnt;
        public int Alms;                                // relief claims used
        public int SignDays;                            // days signed in a row (1..5)
        public DateTime SignDate;                       // last sign-in day
        public int OnlineIndex = 1;                     // next online reward (1..3, 4 = none left)
        public DateTime OnlineRewardAt;                 // when it can be claimed
        public DateTime TaskDay;                        // day the daily task was claimed
        public int[] TaskBase = new int[3];             // counter values at the last claim of each task
        public List<Mail> Mails = new List<Mail>();
        public List<int[]> Exchanges = new List<int[]>();           // time, type, chips, coupons
        public Dictionary<string, int> Orders = new Dictionary<string, int>();   // order id -> product

        public class Mail
        {
            public int Id;
            public int Type;                            // 1 system, 2 personal
            public string Time;
            public string From;
            public string Title;
            public string Text;
            public bool Read;
        }
    }

    public static class Accounts
    {
        public static readonly object Lock = new object();

        static readonly List<Account> all = new List<Account>();
        static int mailIds;

        public static Account Get(int id)
        {
            lock (Lock) return all.Find(a => a.Id == id);
        }

        /// <summary>Every account (callers hold Lock).</summary>
        public static List<Account> All { get { return all; } }

        internal static void Reset()
        {
            lock (Lock) all.Clear();
        }

        /// <summary>The guest account of a device, made on first login.</summary>
        public static Account ForDevice(string deviceId)
        {
            lock (Lock)
            {
                Account a = all.Find(x => x.DeviceId == deviceId);
                if (a == null)
                {
                    a = Create("", 1);
                    a.DeviceId = deviceId;
                    a.Name = "Guest" + a.Id;
                }
                return a;
            }
        }

        /// <summary>The account of a Facebook user, made on first login with the name and sex sent.</summary>
        public static Account ForFacebook(string fbId, string name, int sex)
        {
            lock (Lock)
            {
                Account a = all.Find(x => x.FbId == fbId);
                if (a == null)
                {
                    a = Create(name, sex == 2 ? 2 : 1);
                    a.FbId = fbId;
                }
                return a;
            }
        }

        static Account Create(string name, int sex)
        {
            Account a = new Account { Id = 10001 + all.Count, Name = name, Sex = sex, Gold = 20000, Coupon = 20, Horn = 5 };
            a.InviteCode = "IV" + a.Id;
            AddMail(a, 1, "System", "Welcome", "Welcome to the tables! You start with 50,000 chips. Good luck.");
            AddMail(a, 1, "System", "Free chips", "Sign in every day and stay online to collect free chips.");
            AddMail(a, 1, "System", "Invite friends", "Share your invite code: a friend who redeems it gets 10,000 chips.");
            AddMail(a, 2, "Support", "Hello", "Hi! Write to us from Settings > Support if you need any help.");
            all.Add(a);
            return a;
        }

        static void AddMail(Account a, int type, string from, string title, string text)
        {
            a.Mails.Add(new Account.Mail { Id = ++mailIds, Type = type, From = from, Title = title, Text = text, Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
        }
    }
}
