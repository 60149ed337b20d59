// Stand-in for the game server: the lobby protocols (login, sign-in, tasks, rewards, invite codes,
// mail, rank, friends, profile, coupons, store orders, horn and notices). The table protocols go
// to Tables. Answers carry the fields the client reads (MyNetWork.OnResponseHandle).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public static class Lobby
    {
        static readonly int[] SignGold = { 1000, 2000, 3000, 4000, 5000 };     // days 1..5
        static readonly int[] OnlineMinutes = { 0, 1, 3, 5 };                 // reward index 1..3
        static readonly int[] TaskMax = { 1, 3, 2 };                          // log in today, play 3 hands, win 2 hands
        static readonly int[] TaskGold = { 500, 1000, 2000 };
        // Store products (StorePanelManager): chips, except 20001 which gives horns.
        static readonly Dictionary<int, int> Products = new Dictionary<int, int>
        {
            { 10001, 10000 }, { 10002, 30000 }, { 10003, 60000 }, { 10004, 150000 },
            { 10005, 350000 }, { 10006, 800000 }, { 10007, 2000000 }, { 20001, 10 },
        };
        const int MaxFriends = 15;          // keeps the friend list frame small
        static int orders;

        public static SpObject Handle(Session s, string proto, SpObject req)
        {
            if (Tables.Handles(proto)) return Tables.Handle(s, proto, req);
            lock (Accounts.Lock) return Own(s, proto, req);
        }

        public static void Disconnect(Session s)
        {
            Tables.Leave(s);
            lock (Accounts.Lock)
            {
                if (s.Account != null && s.Account.Online == s) s.Account.Online = null;
            }
        }

        static SpObject Own(Session s, string proto, SpObject req)
        {
            switch (proto)
            {
                case "handshake": return T("msg", "welcome");
                case "heartbeat": return Result(0);
                case "C2GLogin":
                    if (string.IsNullOrEmpty(req["user"].AsString())) return Result(2);
                    Login(s, Accounts.ForFacebook(req["user"].AsString(), req["name"].AsString() ?? req["user"].AsString(), req["sex"].AsInt()));
                    return Result(1);
                case "C2GIMEILogin":
                    Login(s, Accounts.ForDevice(req["imei"].AsString() ?? ""));
                    return Result(1);
            }
            Account a = s.Account;
            if (a == null) return T();
            switch (proto)
            {
                case "C2GGetTaskInfo":
                {
                    List<SpObject> l = new List<SpObject>();
                    for (int i = 0; i < TaskMax.Length; i++) l.Add(T("iMaxNum", TaskMax[i], "Num", TaskNum(a, i), "Gold", TaskGold[i]));
                    return T("tasklist", Arr(l));
                }
                case "C2STaskReward":
                {
                    int i = req["taskid"].AsInt() - 1;      // the task's place in the list, from 1
                    if (i < 0 || i >= TaskMax.Length || TaskNum(a, i) < TaskMax[i]) return Result(1);
                    if (i == 0) a.TaskDay = DateTime.Today;
                    else a.TaskBase[i] = Counter(a, i);
                    AddGold(a, TaskGold[i]);
                    Attr(a, "taskhint", TaskHint(a));
                    return Result(0);
                }
                case "C2GGetRoomPlayerNum":
                    return T("num1", Accounts.All.Count(x => x.Online != null), "num2", 0, "num3", 0);
                case "C2GSendNotify":
                    if (a.Horn <= 0) return Result(1);
                    a.Horn--;
                    Attr(a, "horn", a.Horn);
                    foreach (Account o in Accounts.All.Where(x => x.Online != null))
                        o.Online.Push("S2CNotify", T("val", req["str"].AsString(), "name", a.Name));
                    return Result(0);
                case "C2GGetSignInfo":
                {
                    List<SpObject> l = new List<SpObject>();
                    for (int d = 0; d < SignGold.Length; d++) l.Add(T("iDay", d + 1, "Gold", SignGold[d]));
                    bool signed = a.SignDate == DateTime.Today;
                    return T("Signlist", Arr(l), "CurDayNum", signed ? a.SignDays : Streak(a), "CurDay", signed ? 1 : 0);
                }
                case "C2SDaySignReward":
                    if (a.SignDate == DateTime.Today) return Result(1);
                    a.SignDays = Streak(a) + 1;
                    a.SignDate = DateTime.Today;
                    AddGold(a, SignGold[a.SignDays - 1]);
                    return Result(0);
                case "C2SGetAlmsReward":
                    // 0..3 is success and the number of claims used; anything else fails.
                    if (a.Gold >= 1000 || a.Alms >= 3) return Result(-1);
                    a.Alms++;
                    AddGold(a, 2000);
                    Attr(a, "alms", a.Alms);
                    return Result(a.Alms);
                case "C2SGetOnlineReward":
                    if (a.OnlineIndex > 3 || DateTime.Now < a.OnlineRewardAt) return Result(1);
                    AddGold(a, a.OnlineIndex * 1000);       // 1000, 2000, 3000 as the lobby shows
                    a.OnlineIndex++;
                    OnlineTimer(a);
                    return Result(0);
                case "C2SGetinviteCodeReward":
                {
                    string code = (req["code"].AsString() ?? "").Trim();
                    Account o = Accounts.All.Find(x => x.InviteCode == code);
                    if (o == null || o == a || a.InviteUsed) return Result(1);
                    a.InviteUsed = true;
                    AddGold(a, 10000);
                    return Result(0);
                }
                case "C2SAddFriend":
                {
                    Account o = Accounts.Get(req["pid"].AsInt());
                    if (o == null || o == a || o.Online == null) return Result(1);     // 1: not online
                    if (!a.Friends.Contains(o.Id)) o.Online.Push("S2CAddFriend", T("name", a.Name, "pid", a.Id));
                    return Result(0);
                }
                case "C2SAddFriendResult":
                {
                    Account o = Accounts.Get(req["pid"].AsInt());
                    if (o == null || o == a) return Result(1);
                    if (req["result"].AsInt() == 1 && !a.Friends.Contains(o.Id))    // 1 yes, 2 no
                    {
                        if (a.Friends.Count >= MaxFriends || o.Friends.Count >= MaxFriends) return Result(4);
                        a.Friends.Add(o.Id);
                        o.Friends.Add(a.Id);
                    }
                    return Result(0);
                }
                case "C2GGetFriend":
                {
                    List<SpObject> l = new List<SpObject>();
                    foreach (int id in a.Friends)
                    {
                        Account o = Accounts.Get(id);
                        l.Add(T("id", o.Id, "user", o.FbId ?? "", "name", o.Name, "gold", o.Gold, "losenum", o.LoseNum,
                            "winnum", o.WinNum, "coupon", o.Coupon, "isonline", o.Online != null ? 1 : 0));
                    }
                    return T("Friendlist", Arr(l));
                }
                case "C2SFindFriend":
                {
                    // The id field carries the status: 2 no such player, 3 own id, 4 friend list full, 1 not online.
                    Account o = Accounts.Get(req["pid"].AsInt());
                    if (o == null) return T("id", 2);
                    if (o == a) return T("id", 3);
                    if (a.Friends.Count >= MaxFriends && !a.Friends.Contains(o.Id)) return T("id", 4);
                    if (o.Online == null) return T("id", 1);
                    return T("id", o.Id, "user", o.FbId ?? "", "name", o.Name, "gold", o.Gold, "losenum", o.LoseNum,
                        "winnum", o.WinNum, "coupon", o.Coupon);
                }
                case "C2SDelFriend":
                {
                    int pid = req["pid"].AsInt();
                    if (!a.Friends.Remove(pid)) return Result(1);
                    Accounts.Get(pid)?.Friends.Remove(a.Id);
                    return Result(0);
                }
                case "C2SModfiyInfo":
                {
                    // 10 sex changed, 1 sex already changed; 20 name changed (the first change is
                    // free, later ones cost 50,000 chips), 2 not enough chips.
                    string val = req["val"].AsString() ?? "";
                    string att = req["attName"].AsString();
                    if (att == "sex")
                    {
                        if (a.SexCnt >= 1) return Result(1);
                        a.Sex = val.Trim() == "2" ? 2 : 1;
                        a.SexCnt++;
                        Attr(a, "sexCnt", a.SexCnt);
                        return Result(10);
                    }
                    if (att != "name" || val.Trim() == "") return Result(0);
                    if (a.NameCnt >= 1)
                    {
                        if (a.Gold < 50000) return Result(2);
                        AddGold(a, -50000);
                    }
                    a.Name = val;
                    a.NameCnt++;
                    Attr(a, "nameCnt", a.NameCnt);
                    return Result(20);
                }
                case "C2SExchangeGold":
                {
                    // RedeemItem: option 1 is 10 coupons for 10,000 chips, option 2 100 for 150,000.
                    int i = req["index"].AsInt();
                    int cost = i == 1 ? 10 : i == 2 ? 100 : 0;
                    int chips = i == 1 ? 10000 : 150000;
                    if (cost == 0 || a.Coupon < cost) return Result(1);
                    a.Coupon -= cost;
                    Attr(a, "coupon", a.Coupon);
                    AddGold(a, chips);
                    a.Exchanges.Add(new[] { (int)DateTimeOffset.Now.ToUnixTimeSeconds(), i, chips, cost });
                    return Result(0);
                }
                case "C2SGetExchangeList":
                {
                    // Pages of 30 from 1, newest first (RedeemHistoryScrollView).
                    int page = Math.Max(1, req["index"].AsInt());
                    List<SpObject> l = new List<SpObject>();
                    for (int k = (page - 1) * 30; k < Math.Min(page * 30, a.Exchanges.Count); k++)
                    {
                        int[] e = a.Exchanges[a.Exchanges.Count - 1 - k];
                        l.Add(T("time", e[0], "type", e[1], "val", e[2], "coupon", e[3]));
                    }
                    return T("listinfo", Arr(l), "maxnum", a.Exchanges.Count);
                }
                case "C2SGetRankInfo":
                {
                    List<SpObject> l = new List<SpObject>();
                    foreach (Account o in Accounts.All.OrderByDescending(x => x.Gold).Take(20))
                        l.Add(T("iNo", l.Count + 1, "name", o.Name, "val", o.Gold));
                    return T("iType", req["iType"].AsInt(), "rankinfo", Arr(l));
                }
                case "C2GGetMail":
                {
                    // Pages of 20 from 1, newest first (EmailScrollViewControl); type 1 system, 2 personal.
                    int page = Math.Max(1, req["index"].AsInt());
                    int type = req["type"].AsInt();
                    List<Account.Mail> m = a.Mails.FindAll(x => x.Type == type);
                    m.Reverse();
                    List<SpObject> l = new List<SpObject>();
                    for (int k = (page - 1) * 20; k < Math.Min(page * 20, m.Count); k++)
                        l.Add(T("id", m[k].Id, "time", m[k].Time, "title", m[k].Title, "state", m[k].Read ? 1 : 0));
                    return T("maillist", Arr(l), "maxnum", m.Count);
                }
                case "C2GOpenMail":
                {
                    Account.Mail m = a.Mails.Find(x => x.Id == req["mailid"].AsInt());
                    if (m == null) return T("id", 0);
                    m.Read = true;
                    return T("id", m.Id, "txt", m.Text, "time", m.Time, "name", m.From, "title", m.Title);
                }
                case "C2GSendSupport":
                    return Result(0);
                case "C2GGmCommand":
                {
                    // 1: S2CGameNotify (popup) with the data, 2: S2CSysNotify (notice board), to everyone online.
                    int c = req["command"].AsInt();
                    string data = req["data"].AsString() ?? "";
                    if (c != 1 && c != 2) return Result(1);
                    foreach (Account o in Accounts.All.Where(x => x.Online != null))
                    {
                        if (c == 1) o.Online.Push("S2CGameNotify", T("str", data, "title", "Notice"));
                        else o.Online.Push("S2CSysNotify", T("val", data));
                    }
                    return Result(0);
                }
                case "C2SGetOrder":
                {
                    int product = req["index"].AsInt();
                    if (!Products.ContainsKey(product)) return T();
                    string order = "OD" + (++orders);
                    a.Orders[order] = product;
                    return T("order", order, "gpayid", product.ToString());
                }
                case "C2SPaySuccess":
                {
                    // 1 paid, 0 unknown order.
                    string order = req["order"].AsString() ?? "";
                    if (!a.Orders.TryGetValue(order, out int p)) return Result(0);
                    a.Orders.Remove(order);
                    if (p == 20001)
                    {
                        a.Horn += Products[p];
                        Attr(a, "horn", a.Horn);
                    }
                    else AddGold(a, Products[p]);
                    return Result(1);
                }
                case "C2SPayFail":
                    a.Orders.Remove(req["order"].AsString() ?? "");
                    return Result(0);
            }
            return T();
        }

        // G2CRoleinfo answers a login (the client then loads MainScene); the online reward
        // countdown and a notice follow.
        static void Login(Session s, Account a)
        {
            if (s.Account != null && s.Account != a && s.Account.Online == s) s.Account.Online = null;
            s.Account = a;
            a.Online = s;
            s.Push("G2CRoleinfo", T("id", a.Id, "name", a.Name, "gold", a.Gold, "diamond", 0, "vip", 0, "lv", 1,
                "horn", a.Horn, "taskhint", TaskHint(a), "coupon", a.Coupon, "alms", a.Alms, "winnum", a.WinNum,
                "losenum", a.LoseNum, "inviteCode", a.InviteCode, "sex", a.Sex, "sexCnt", a.SexCnt, "nameCnt", a.NameCnt));
            OnlineTimer(a);
            s.Push("S2CSysNotify", T("val", "Welcome, " + a.Name + "! Sign in every day and stay online for free chips."));
        }

        // Starts the countdown of the next online reward (time in minutes).
        static void OnlineTimer(Account a)
        {
            if (a.OnlineIndex > 3) return;
            a.OnlineRewardAt = DateTime.Now.AddMinutes(OnlineMinutes[a.OnlineIndex]);
            a.Online.Push("S2COnlineRewardTime", T("index", a.OnlineIndex, "time", OnlineMinutes[a.OnlineIndex]));
        }

        // Days signed in a row before today; after day 5, or a missed day, it starts again.
        static int Streak(Account a)
        {
            return a.SignDate == DateTime.Today.AddDays(-1) && a.SignDays < SignGold.Length ? a.SignDays : 0;
        }

        static int Counter(Account a, int task)
        {
            return task == 1 ? a.WinNum + a.LoseNum : a.WinNum;
        }

        // Progress since the task was last claimed; the daily one is done until claimed today.
        static int TaskNum(Account a, int task)
        {
            int n = task == 0 ? (a.TaskDay == DateTime.Today ? 0 : 1) : Counter(a, task) - a.TaskBase[task];
            return Math.Min(n, TaskMax[task]);
        }

        static int TaskHint(Account a)
        {
            for (int i = 0; i < TaskMax.Length; i++)
                if (TaskNum(a, i) >= TaskMax[i]) return 1;
            return 0;
        }

        static void AddGold(Account a, long chips)
        {
            a.Gold += chips;
            Attr(a, "gold", a.Gold);
        }

        static void Attr(Account a, string key, long val)
        {
            a.Online?.Push("S2CAttrChange", T("sAttr", key, "val", val, "pid", a.Id));
        }

        static SpObject T(params object[] kv)
        {
            return new SpObject(SpObject.ArgType.ARG_TABLE, kv);
        }

        static SpObject Result(int r)
        {
            return T("result", r);
        }

        static SpObject Arr(List<SpObject> items)
        {
            return new SpObject(SpObject.ArgType.ARG_ARRAY, items.ToArray());
        }
    }
}
