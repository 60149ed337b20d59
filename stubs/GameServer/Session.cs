// Stand-in for the game server: one client connection. Frames are a 2-byte big-endian length and
// one sproto message; each request gets its response, pushes are requests with session 0. Pushes
// to this session made while its own request is handled are sent right after the response.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace GameServer
{
    public class Session
    {
        static readonly string C2S = Schema("c2s");
        static readonly string S2C = Schema("s2c");

        public Account Account;                 // after login
        public object TableState;               // owned by the table code

        readonly TcpClient client;
        readonly NetworkStream net;
        readonly SpRpc rpc;
        readonly object sendLock = new object();
        readonly List<KeyValuePair<string, SpObject>> held = new List<KeyValuePair<string, SpObject>>();
        bool handling;

        internal Session(TcpClient client)
        {
            this.client = client;
            net = client.GetStream();
            rpc = SpRpc.Create(C2S, "package");
            rpc.Attach(S2C);
        }

        // The schema texts are the game's own, read from NetBase.cs (embedded resource).
        static string Schema(string name)
        {
            using (StreamReader r = new StreamReader(typeof(Session).Assembly.GetManifestResourceStream("NetBase.cs")))
                return Regex.Match(r.ReadToEnd(), "string " + name + " = @\"(.*?)\";", RegexOptions.Singleline).Groups[1].Value;
        }

        internal void Run()
        {
            try
            {
                byte[] head = new byte[2];
                while (true)
                {
                    net.ReadExactly(head, 0, 2);
                    byte[] body = new byte[head[0] << 8 | head[1]];
                    net.ReadExactly(body, 0, body.Length);
                    Handle(body);
                }
            }
            catch (Exception) { }   // closed
            Close();
            Lobby.Disconnect(this);
        }

        internal void Close()
        {
            client.Close();
        }

        void Handle(byte[] body)
        {
            SpRpcResult r = null;
            SpObject answer = null;
            try
            {
                lock (sendLock)
                {
                    r = rpc.Dispatch(new SpStream(body, 0, body.Length, body.Length));
                    handling = r.Op == SpRpcOp.SPRPC_REQUEST;
                }
                if (!handling) return;
                Log("<", r.Protocol.Name);
                answer = Lobby.Handle(this, r.Protocol.Name, r.Arg ?? new SpObject(SpObject.ArgType.ARG_TABLE));
            }
            catch (Exception e) { Console.Error.WriteLine("server: " + r?.Protocol?.Name + " failed: " + e); }
            lock (sendLock)
            {
                if (handling && r.Session != 0)
                    Write(s => rpc.Response(r.Protocol.Name, answer ?? new SpObject(SpObject.ArgType.ARG_TABLE), r.Session, s), r.Protocol.Name);
                handling = false;
                foreach (KeyValuePair<string, SpObject> p in held) Send(p.Key, p.Value);
                held.Clear();
            }
        }

        /// <summary>Sends an s2c request (session 0). Thread-safe.</summary>
        public void Push(string proto, SpObject body)
        {
            lock (sendLock)
            {
                if (handling) held.Add(new KeyValuePair<string, SpObject>(proto, body));
                else Send(proto, body);
            }
        }

        void Send(string proto, SpObject body)
        {
            Log(">", proto);
            Write(s => rpc.Request(proto, body, 0, s), proto);
        }

        // The client's receive buffer holds 2048 bytes: a larger frame would make it drop the link.
        void Write(Action<SpStream> fill, string proto)
        {
            SpStream s = new SpStream();
            s.Write((short)0);
            fill(s);
            int length = s.Length - 2;
            if (s.Length > 2046)
            {
                Console.Error.WriteLine("server: " + proto + " frame too large (" + s.Length + "), not sent");
                return;
            }
            s.Buffer[0] = (byte)(length >> 8);
            s.Buffer[1] = (byte)length;
            try { net.Write(s.Buffer, 0, s.Length); }
            catch (Exception) { }   // the reader thread notices the closed link
        }

        void Log(string dir, string proto)
        {
            Console.Error.WriteLine("server: " + (Account != null ? Account.Id.ToString() : "-") + " " + dir + " " + proto);
        }
    }
}
