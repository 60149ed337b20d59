// Stand-in for the game server's tables: seats, hands, stakes, shows, private rooms, room invites
// and the jackpot. Server seats are 1..5; two stand-in opponents (bots) sit at every table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Tables
    {
        static readonly string[] Protos = { "C2SEnterRoom", "C2SExitRoom", "C2SLookCards", "C2SQuitCards",
            "C2SChaalCards", "C2SShowCards", "C2SShowCardsResult", "C2SRoomChat", "C2SChangeSeats", "C2SUseItem",
            "C2SRoomChatExpression", "C2SShowHandle", "C2SCreateRoom", "C2SFindRoom", "C2SEnterPwdRoom",
            "C2SGetAllPwdRoom", "C2SInviteFriendRoom", "C2SAddFriendRoom", "C2SGetRewardRecord" };
        static readonly Dictionary<int, Table> all = new Dictionary<int, Table>();
        static int lastId;
        // The jackpot and its winners; guarded by Records.
        internal static long Jackpot = 500000;
        internal static readonly List<SpObject> Records = new List<SpObject>();

        /// <summary>A test's fixed hand (three card codes) for an account id, dealt at its next deal.</summary>
        public static readonly Dictionary<int, int[]> Hands = new Dictionary<int, int[]>();

        internal static void Reset()
        {
            lock (all) all.Clear();
            lock (Hands) Hands.Clear();
            lock (Records)
            {
                Records.Clear();
                Jackpot = 500000;
            }
        }

        public static bool Handles(string proto)
        {
            return Array.IndexOf(Protos, proto) >= 0;
        }

        public static SpObject Handle(Session s, string proto, SpObject req)
        {
            Seat me = s.TableState as Seat;
            Table t;
            switch (proto)
            {
                case "C2SEnterRoom":
                    int tier = Math.Clamp(req["itype"].AsInt(), 1, 3);     // a free seat at an open table of the tier, else a new table
                    lock (all)     // one lookup and seat at a time, so players entering together share a table
                    {
                        t = all.Values.FirstOrDefault(x => x.Pwd == null && x.Level == tier && !x.Closed && x.Count() < 5);
                        if (t == null || !Join(s, t))
                            Join(s, New(tier, null, null));
                    }
                    return Table.Obj("result", 0);
                case "C2SChangeSeats":
                    int level = me != null ? me.Table.Level : 1;
                    Leave(s, true);
                    Join(s, New(level, null, null));
                    return Table.Obj("result", 0);
                case "C2SExitRoom":
                    if (me == null)
                        s.Push("S2CLeaveRoom", Table.Obj("id", s.Account.Id, "pos", 0));
                    Leave(s, true);
                    return Table.Obj("result", 0);
                case "C2SCreateRoom":
                    string name = req["name"].AsString() ?? "", pwd = req["pwd"].AsString() ?? "";
                    if (name.Trim() == "" || pwd.Trim() == "")
                        return Table.Obj("roomid", 0);
                    return Table.Obj("roomid", New(req["roomlv"].AsInt(), name.Length > 12 ? name.Substring(0, 12) : name, pwd).Id);
                case "C2SFindRoom":
                    t = Find(req["roomid"].AsInt(), true);
                    return t == null ? Table.Obj("roomid", 0) : Table.Obj("roomid", t.Id, "name", t.Name, "basegold", t.Base);
                case "C2SEnterPwdRoom":
                    t = Find(req["roomid"].AsInt(), true);
                    pwd = req["pwd"].AsString() ?? "";
                    int r = t == null ? -1 : pwd == "" ? -2 : pwd != t.Pwd ? -3 : Join(s, t) ? 1 : -1;
                    return Table.Obj("result", r);
                case "C2SGetAllPwdRoom":
                    return RoomPage(req["index"].AsInt());
                case "C2SInviteFriendRoom":
                    Account friend = Accounts.Get(req["pid"].AsInt());
                    if (me == null || friend == null || friend.Online == null)
                        return Table.Obj("result", 1);
                    friend.Online.Push("S2CInviteFriendRoom", Table.Obj("name", s.Account.Name, "pid", s.Account.Id,
                        "room", me.Table.Id, "roomlv", me.Table.Level, "basegold", me.Table.Base));
                    return Table.Obj("result", 0);
                case "C2SAddFriendRoom":
                    t = Find(req["room"].AsInt(), false);
                    return Table.Obj("result", t != null && Join(s, t) ? 1 : 0);
                case "C2SGetRewardRecord":
                    lock (Records)
                        return Table.Obj("rewardUserList", new SpObject(SpObject.ArgType.ARG_ARRAY, Records.ToArray()));
            }
            if (me == null)
                return Table.Obj();
            lock (me.Table)
                return me.Table.Act(me, proto, req);
        }

        public static void Leave(Session s)
        {
            Leave(s, false);
        }

        static void Leave(Session s, bool tell)
        {
            Seat me = s.TableState as Seat;
            if (me == null)
                return;
            lock (me.Table)
                me.Table.Remove(me, tell);
            if (me.Table.Closed)
                lock (all) all.Remove(me.Table.Id);
        }

        static Table New(int level, string name, string pwd)
        {
            lock (all)
            {
                Table t = new Table(++lastId, Math.Clamp(level, 1, 3), name, pwd);
                all[t.Id] = t;
                return t;
            }
        }

        static Table Find(int id, bool privateOnly)
        {
            Table t;
            lock (all)
                all.TryGetValue(id, out t);
            return t == null || (privateOnly && t.Pwd == null) ? null : t;
        }

        static bool Join(Session s, Table t)
        {
            Seat me = s.TableState as Seat;
            if (me != null && me.Table == t)
                return true;
            if (me != null)
                Leave(s, false);
            lock (t)
            {
                if (t.Closed || t.Count() == 5)
                    return false;
                t.Sit(new Seat { A = s.Account }, s);
                return true;
            }
        }

        // One page of private rooms, 30 a page as the client counts them, cut short to keep the
        // frame under the client's 2048-byte buffer.
        static SpObject RoomPage(int index)
        {
            List<Table> rooms = new List<Table>();
            lock (all)
                foreach (Table t in all.Values)
                    if (t.Pwd != null) rooms.Add(t);
            rooms.Sort((a, b) => a.Id.CompareTo(b.Id));
            List<object> page = new List<object>();
            int size = 0;
            for (int i = Math.Max(index - 1, 0) * 30; i < rooms.Count && page.Count < 30; i++)
            {
                size += 26 + Encoding.UTF8.GetByteCount(rooms[i].Name);
                if (size > 1950)
                    break;
                page.Add(Table.Obj("id", rooms[i].Id, "name", rooms[i].Name, "basegold", rooms[i].Base, "roomnum", rooms[i].Count()));
            }
            return Table.Obj("roomlist", new SpObject(SpObject.ArgType.ARG_ARRAY, page.ToArray()), "maxnum", rooms.Count);
        }
    }

    class Seat
    {
        public Table Table;
        public Account A;          // a bot's account exists only at its table
        public Session S;          // null for bots
        public bool Bot;
        public int Pos;
        public int State;          // 0 not in the hand, 3 in (blind), 4 seen, 5 packed, 6 lost a show
        public int[] Cards;
        public bool In { get { return State == 3 || State == 4; } }
    }

    class Table
    {
        static readonly string[] BotNames = { "Aarav", "Priya", "Rohan", "Meera", "Vikram", "Anita", "Kabir", "Sana", "Arjun", "Neha", "Dev", "Isha" };
        static int botIds = 900000;

        public readonly int Id, Level;
        public readonly long Base;
        public readonly string Name, Pwd;   // private rooms only
        public bool Closed;
        readonly Seat[] seats = new Seat[6];
        int phase;                          // room state: 0 between hands, 1 get ready, 2 deal, 3 play
        int round, banker, turn;
        long stake, pot;
        Seat asker, asked;                  // a side show waiting for the answer
        readonly Timer timer;
        Action next;
        DateTime due;

        public Table(int id, int level, string name, string pwd)
        {
            Id = id;
            Level = level;
            Base = level == 3 ? 10000 : level == 2 ? 1000 : 100;
            Name = name;
            Pwd = pwd;
            stake = Base;
            timer = new Timer(Tick);
            int first = -1;
            for (int i = 0; i < 2; i++)
            {
                int n = Random.Shared.Next(BotNames.Length);
                if (n == first) n = (n + 1) % BotNames.Length;
                first = n;
                Sit(new Seat { Bot = true, A = new Account { Id = Interlocked.Increment(ref botIds), Name = BotNames[n], Sex = n % 2 + 1, Gold = Base * Random.Shared.Next(50, 400) } }, null);
            }
        }

        public static SpObject Obj(params object[] kv)
        {
            return new SpObject(SpObject.ArgType.ARG_TABLE, kv);
        }

        void Log(string what)
        {
            Console.Error.WriteLine("table " + Id + ": " + what);
        }

        public int Count()
        {
            int n = 0;
            foreach (Seat p in seats) if (p != null) n++;
            return n;
        }

        int Humans()
        {
            int n = 0;
            foreach (Seat p in seats) if (p != null && !p.Bot) n++;
            return n;
        }

        int Active()
        {
            int n = 0;
            foreach (Seat p in seats) if (p != null && p.In) n++;
            return n;
        }

        // The next seat after `from` (0 = from the start) whose player is still in the hand.
        int NextIn(int from, int step = 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                int s = ((from - 1 + i * step) % 5 + 5) % 5 + 1;
                if (seats[s] != null && seats[s].In) return s;
            }
            return 0;
        }

        void All(string proto, params object[] kv)
        {
            Send(proto, Obj(kv));
        }

        void Send(string proto, SpObject body)
        {
            foreach (Seat p in seats)
                if (p != null && p.S != null) p.S.Push(proto, body);
        }

        void RoomAttr(string key, long val)
        {
            All("S2CRoomAttrChange", "key", key, "val", val);
        }

        void Attr(Seat p, string key, long val)
        {
            All("S2CAttrChange", "sAttr", key, "val", val, "pid", p.A.Id);
        }

        void SetState(Seat p, int state)
        {
            p.State = state;
            All("S2CStateChange", "id", p.A.Id, "iState", state);
        }

        SpObject Enter(Seat p)
        {
            return Obj("id", p.A.Id, "image", string.IsNullOrEmpty(p.A.FbId) ? "" : "1", "name", p.A.Name, "gold", p.A.Gold,
                "pos", p.Pos, "state", phase >= 2 ? p.State : 0, "winnum", p.A.WinNum, "losenum", p.A.LoseNum,
                "coupon", p.A.Coupon, "sex", p.A.Sex);
        }

        void Schedule(int ms, Action a)
        {
            next = a;
            due = DateTime.UtcNow.AddMilliseconds(ms);
            timer.Change(ms, Timeout.Infinite);
        }

        void Tick(object o)
        {
            lock (this)
            {
                if (next == null || Closed) return;
                int left = (int)(due - DateTime.UtcNow).TotalMilliseconds;
                if (left > 0)
                {
                    timer.Change(left, Timeout.Infinite);
                    return;
                }
                Action a = next;
                next = null;
                try { a(); }
                catch (Exception e) { Log(e.ToString()); }
            }
        }

        // Seats a player at a random free seat and sends the entering sequence.
        public void Sit(Seat p, Session s)
        {
            List<int> free = new List<int>();
            for (int i = 1; i <= 5; i++) if (seats[i] == null) free.Add(i);
            p.Pos = free[Random.Shared.Next(free.Count)];
            p.Table = this;
            p.S = s;
            if (s == null)
            {
                seats[p.Pos] = p;
                return;
            }
            Send("S2CEnterRoom", Enter(p));
            seats[p.Pos] = p;
            s.TableState = p;
            s.Push("S2CEnterRoom", Enter(p));
            foreach (Seat o in seats)
                if (o != null && o != p) s.Push("S2CEnterRoom", Enter(o));
            int shown = phase == 1 ? 0 : phase;     // a newcomer sits out a hand that is getting ready
            s.Push("S2CRoomInfo", Obj("state", shown, "round", round, "basegold", stake, "gold", pot, "banker", banker,
                "sell", phase == 3 ? turn : 0, "invite", asker != null ? (object)asker.A.Id : null,
                "invitee", asked != null ? (object)asked.A.Id : null, "roomid", Pwd != null ? (object)Id : null));
            s.Push("S2CRoomState", Obj("rState", shown));
            lock (Tables.Records)
                s.Push("S2CRewardInfo", Obj("rewardAll", Math.Min(Tables.Jackpot, int.MaxValue).ToString(), "rewardGet", 0));
            Log(p.A.Name + " sits at seat " + p.Pos);
            if (phase == 0 && next == null)
                Schedule(1000, Begin);
        }

        public void Remove(Seat p, bool tell)
        {
            Session s = p.S;
            p.S = null;
            if (phase == 3 && p.In)
                Pack(p);
            All("S2CLeaveRoom", "id", p.A.Id, "pos", p.Pos);
            if (tell)
                s.Push("S2CLeaveRoom", Obj("id", p.A.Id, "pos", p.Pos));
            seats[p.Pos] = null;
            s.TableState = null;
            Log(p.A.Name + " leaves seat " + p.Pos);
            if (Humans() == 0)
            {
                Closed = true;
                timer.Dispose();
            }
        }

        public SpObject Act(Seat p, string proto, SpObject req)
        {
            bool myTurn = phase == 3 && turn == p.Pos && asker == null && p.In;
            switch (proto)
            {
                case "C2SLookCards":
                    return Look(p);
                case "C2SQuitCards":
                    if (phase == 3) Pack(p);
                    break;
                case "C2SChaalCards":
                    if (!myTurn) return Obj("result", 1);
                    Chaal(p, req["val"].AsInt());
                    break;
                case "C2SShowCards":
                    Seat target = null;
                    foreach (Seat o in seats)
                        if (o != null && o != p && o.In && o.A.Id == req["tid"].AsInt()) target = o;
                    if (!myTurn || target == null) return Obj("result", 1);
                    Show(p, target);
                    break;
                case "C2SShowCardsResult":
                    if (asked == p) Answer(p, req["result"].AsInt() == 1);
                    break;
                case "C2SShowHandle":
                    if (!myTurn) return Obj("result", 1);
                    Log(p.A.Name + " goes all in");
                    Pay(p, p.A.Gold);
                    ShowDown(p);
                    break;
                case "C2SRoomChat":
                    string str = req["str"].AsString() ?? "";
                    All("S2CRoomChat", "val", str.Length > 200 ? str.Substring(0, 200) : str, "pos", p.Pos);
                    break;
                case "C2SRoomChatExpression":
                    All("S2CRoomChatExpression", "expressionId", req["expressionId"].AsInt(), "pos", p.Pos);
                    break;
                case "C2SUseItem":
                    int to = req["pos"].AsInt();
                    if (to < 1 || to > 5 || seats[to] == null) return Obj("result", 1);
                    All("S2CUseItem", "spos", p.Pos, "tpos", to, "itemid", req["itemid"].AsInt());
                    break;
            }
            return Obj("result", 0);
        }

        void Begin()
        {
            if (Humans() == 0)
                return;
            foreach (Seat p in seats)
            {
                if (p == null) continue;
                if (p.Bot && p.A.Gold < Base * 20)
                {
                    p.A.Gold = Base * Random.Shared.Next(50, 400);
                    Attr(p, "gold", p.A.Gold);
                }
                p.State = 3;
                p.Cards = null;
            }
            phase = 1;
            round = 0;
            pot = 0;
            stake = Base;
            All("S2CRoomState", "rState", 1);
            RoomAttr("State", 1);
            Log("get ready");
            Schedule(5000, Deal);       // the client counts down 5 seconds
        }

        void Deal()
        {
            phase = 2;
            List<int> deck = Cards.Deck();
            lock (Tables.Hands)
                foreach (Seat p in seats)
                    if (p != null && p.In && Tables.Hands.Remove(p.A.Id, out p.Cards))
                        deck.RemoveAll(c => Array.IndexOf(p.Cards, c) >= 0);
            All("S2CRoomState", "rState", 2);
            RoomAttr("Basegold", stake);
            foreach (Seat p in seats)
            {
                if (p == null || !p.In) continue;
                if (p.Cards == null)
                {
                    p.Cards = new int[] { deck[0], deck[1], deck[2] };
                    deck.RemoveRange(0, 3);
                }
                long ante = Math.Min(Base, p.A.Gold);
                p.A.Gold -= ante;
                pot += ante;
                Attr(p, "gold", p.A.Gold);
                Attr(p, "TempGold", ante);
            }
            RoomAttr("Gold", pot);
            Log("deal, pot " + pot);
            Schedule(1500 + 900 * Active(), Play);     // the client's dealing animation
        }

        void Play()
        {
            phase = 3;
            round = 1;
            banker = NextIn(banker);
            turn = NextIn(banker);
            All("S2CRoomState", "rState", 3);
            RoomAttr("Banker", banker);
            RoomAttr("Round", round);
            RoomAttr("Sell", turn);
            Turn();
        }

        void Turn()
        {
            Seat p = seats[turn];
            if (p.Bot)
                Schedule(Random.Shared.Next(800, 1200), () => BotMove(p));
            else
                Schedule(15000, () => { if (turn == p.Pos) Pack(p); });
        }

        // Passes the turn on; a new round starts when the turn passes the seat after the banker.
        void Next()
        {
            asker = asked = null;
            int to = NextIn(turn);
            bool wrap = false;
            for (int s = turn; s != to; )
            {
                s = s % 5 + 1;
                if (s == banker % 5 + 1) wrap = true;
            }
            if (wrap)
            {
                round++;
                if (round > 20)
                {
                    ShowDown(seats[to]);
                    return;
                }
                RoomAttr("Round", round);
            }
            turn = to;
            RoomAttr("Sell", turn);
            Turn();
        }

        SpObject Look(Seat p)
        {
            if (p.Cards == null)
                return Obj();
            if (phase == 3 && p.State == 3)
            {
                p.State = 4;
                SpObject body = Obj("id", p.A.Id, "iState", 4);
                foreach (Seat o in seats)
                    if (o != null && o != p && o.S != null) o.S.Push("S2CStateChange", body);
                Log(p.A.Name + " looks");
            }
            return Obj("cards1", p.Cards[0], "cards2", p.Cards[1], "cards3", p.Cards[2]);
        }

        void Pay(Seat p, long cost)
        {
            cost = Math.Min(cost, p.A.Gold);
            p.A.Gold -= cost;
            pot += cost;
            Attr(p, "TempGold", cost);
            Attr(p, "gold", p.A.Gold);
            RoomAttr("Basegold", stake);
            RoomAttr("Gold", pot);
        }

        // val 1 chaal, val 2 raise (doubles the stake, up to half the tier's bet limit); a seen
        // player pays twice the stake, as the client shows it.
        void Chaal(Seat p, int val)
        {
            if (val == 2)
                stake = Math.Min(stake * 2, Base * 64);
            Pay(p, stake * (p.State == 4 ? 2 : 1));
            Log(p.A.Name + (val == 2 ? " raises, pot " : " chaals, pot ") + pot);
            Next();
        }

        void Pack(Seat p)
        {
            if (!p.In)
                return;
            SetState(p, 5);
            Log(p.A.Name + " packs");
            if (Active() == 1)
                End(seats[NextIn(0)], null);
            else if (turn == p.Pos || asked == p)
                Next();
        }

        void Show(Seat p, Seat t)
        {
            Pay(p, stake * (p.State == 4 ? 2 : 1));
            RoomAttr("Invite", p.A.Id);
            RoomAttr("Invitee", t.A.Id);
            Log(p.A.Name + " asks " + t.A.Name + " to show");
            if (Active() == 2)
            {
                Seat w = Compare(p, t);
                End(w, w == p ? t : p);
                return;
            }
            asker = p;
            asked = t;
            if (t.Bot)
                Schedule(1000, () => Answer(t, Random.Shared.Next(10) < 7));
            else
                Schedule(10000, () => Answer(t, false));
        }

        void Answer(Seat t, bool yes)
        {
            if (asked != t)
                return;
            Seat a = asker;
            asker = asked = null;
            Log(t.A.Name + (yes ? " accepts" : " refuses"));
            if (yes)
                Compare(a, t);
            Next();
        }

        // Shows two hands; the one asked wins ties.
        Seat Compare(Seat a, Seat b)
        {
            Seat w = Cards.Score(b.Cards) >= Cards.Score(a.Cards) ? b : a;
            Seat l = w == a ? b : a;
            All("S2CShowCards", "wind", w.Pos, "fall", l.Pos);
            foreach (Seat x in new Seat[] { a, b })
            {
                Seat o = x == a ? b : a;
                if (x.S != null)
                    x.S.Push("S2COtherCards", Obj("cards1", o.Cards[0], "cards2", o.Cards[1], "cards3", o.Cards[2], "pos", o.Pos,
                        "selfCards1", x.Cards[0], "selfCards2", x.Cards[1], "selfCards3", x.Cards[2]));
            }
            SetState(l, 6);
            Log(w.A.Name + " beats " + l.A.Name);
            return w;
        }

        // All in or the last round: the hands still in are shown one against the next.
        void ShowDown(Seat p)
        {
            turn = 0;
            if (!p.In)
                p = seats[NextIn(p.Pos)];
            Seat t = seats[NextIn(p.Pos)];
            Seat w = Compare(p, t);
            if (Active() == 1)
                End(w, w == p ? t : p);
            else
                Schedule(3000, () => ShowDown(w));
        }

        // Pays the pot (a tenth goes to the jackpot; a trail or a pure sequence wins a share of it).
        void End(Seat w, Seat l)
        {
            phase = 0;
            turn = 0;
            asker = asked = null;
            All("S2CWinCards", "cards1", w.Cards[0], "cards2", w.Cards[1], "cards3", w.Cards[2],
                "lose1", l != null ? (object)l.Cards[0] : null, "lose2", l != null ? (object)l.Cards[1] : null,
                "lose3", l != null ? (object)l.Cards[2] : null);
            int kind = Cards.Score(w.Cards) >> 12;
            long reward = 0, jackpot;
            lock (Tables.Records)
            {
                Tables.Jackpot += pot / 10;
                if (kind >= 5)
                {
                    reward = Tables.Jackpot / (kind == 6 ? 10 : 20);
                    Tables.Jackpot -= reward;
                    Tables.Records.Insert(0, Obj("user", w.A.Name, "rewardgold", reward, "rewardType", kind == 6 ? 1 : 2,
                        "rewardTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm"), "cards1", w.Cards[0], "cards2", w.Cards[1], "cards3", w.Cards[2]));
                    if (Tables.Records.Count > 10)
                        Tables.Records.RemoveAt(10);
                }
                jackpot = Math.Min(Tables.Jackpot, int.MaxValue);
            }
            w.A.Gold += pot - pot / 10 + reward;
            Attr(w, "gold", w.A.Gold);
            foreach (Seat p in seats)
            {
                if (p == null || p.State == 0) continue;
                if (p == w)
                    Attr(p, "winnum", ++p.A.WinNum);
                else
                    Attr(p, "losenum", ++p.A.LoseNum);
            }
            foreach (Seat p in seats)
                if (p != null && p.S != null)
                    p.S.Push("S2CRewardInfo", Obj("rewardAll", jackpot.ToString(), "rewardGet", p == w ? reward : 0));
            Log(w.A.Name + " wins " + (pot - pot / 10) + (reward > 0 ? ", jackpot " + reward : ""));
            pot = 0;
            Schedule(4000, Begin);
        }

        void BotMove(Seat b)
        {
            if (phase != 3 || turn != b.Pos)
                return;
            int r = Random.Shared.Next(100);
            if (b.State == 3 && (round >= 5 || r < 25))
                Look(b);
            Seat prev = seats[NextIn(b.Pos, -1)];
            if (r < 10 || b.A.Gold < stake * 4)
                Pack(b);
            else if (b.State == 4 && round >= 3 && r < 40 && (Active() == 2 || prev.State == 4))
                Show(b, prev);
            else
                Chaal(b, r >= 90 ? 2 : 1);
        }
    }
}
