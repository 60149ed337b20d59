// Stand-in for the game server: the two listeners on 127.0.0.1. The game port takes sproto
// connections (one Session and thread each); the HTTP port is a tiny HTTP/1.1 server that also
// takes proxy-style requests ("GET http://host/path HTTP/1.1"): the config file, head image upload
// (multipart POST to ImagePHPUrl) and download (GET under ImageURL). An https URL comes as a CONNECT:
// the tunnel is TLS with a certificate for the named host, signed by a self-signed root made once a
// process and written as PEM to CertFile (the client trusts that file, WWW_TRUSTED_ROOT).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public int GamePort;
        public int HttpPort;
        /// <summary>config.txt as served; the Port line is replaced by GamePort when served.</summary>
        public string ConfigText { get; set; }
        /// <summary>The root certificate of the HTTPS side as PEM, written at Start.</summary>
        public string CertFile { get { return Path.Combine(Path.GetTempPath(), "game-server-" + HttpPort + ".pem"); } }

        readonly TcpListener game;
        readonly TcpListener http;
        readonly List<Session> sessions = new List<Session>();
        readonly Dictionary<string, byte[]> images = new Dictionary<string, byte[]>();
        static readonly RSA key = RSA.Create(2048);
        static readonly X509Certificate2 root = Root();
        static readonly Dictionary<string, X509Certificate2> certs = new Dictionary<string, X509Certificate2>();

        public Server(int gamePort, int httpPort)
        {
            ConfigText = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "config.txt"));
            game = new TcpListener(IPAddress.Loopback, gamePort);
            http = new TcpListener(IPAddress.Loopback, httpPort);
            Accounts.Reset();
            Tables.Reset();
        }

        public void Start()
        {
            game.Start();
            http.Start();
            GamePort = ((IPEndPoint)game.LocalEndpoint).Port;
            HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
            File.WriteAllText(CertFile, root.ExportCertificatePem());
            Loop(game, c =>
            {
                Session s = new Session(c);
                lock (sessions) sessions.Add(s);
                s.Run();
                lock (sessions) sessions.Remove(s);
            });
            Loop(http, c => { using (c) Http(c.GetStream(), "http"); });
        }

        public void Stop()
        {
            game.Stop();
            http.Stop();
            File.Delete(CertFile);
            lock (sessions)
            {
                foreach (Session s in sessions) s.Close();
            }
        }

        static void Loop(TcpListener listener, Action<TcpClient> serve)
        {
            Thread t = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = listener.AcceptTcpClient();
                        new Thread(() => serve(c)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }   // listener stopped
            });
            t.IsBackground = true;
            t.Start();
        }

        // One request on the stream. A CONNECT (an https URL through the proxy) is answered, then the
        // tunnel is TLS with a certificate for the named host, and its one request is served here too.
        void Http(Stream net, string scheme)
        {
            try
            {
                byte[] buf = new byte[0];
                int end;
                while ((end = IndexOf(buf, Encoding.ASCII.GetBytes("\r\n\r\n"), 0)) < 0)
                    buf = Append(buf, net);
                string[] head = Encoding.ASCII.GetString(buf, 0, end).Split("\r\n");
                string[] line = head[0].Split(' ');
                if (line[0] == "CONNECT")
                {
                    byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                    net.Write(ok, 0, ok.Length);
                    using (SslStream tls = new SslStream(net))
                    {
                        tls.AuthenticateAsServer(Cert(line[1].Split(':')[0]));
                        Http(tls, "https");
                    }
                    return;
                }
                int length = 0;
                string type = "";
                foreach (string h in head)
                {
                    if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
                    if (h.StartsWith("Content-Type:", StringComparison.OrdinalIgnoreCase)) type = h.Substring(13).Trim();
                }
                while (buf.Length < end + 4 + length)
                    buf = Append(buf, net);
                byte[] body = new byte[length];
                Array.Copy(buf, end + 4, body, 0, length);

                string path = line[1].StartsWith("http://") ? new Uri(line[1]).AbsolutePath : line[1].Split('?')[0];
                Dictionary<string, string> config = Config();
                string imageUrl = config.TryGetValue("ImageURL", out string iu) ? new Uri(iu).AbsolutePath : "/";
                string phpUrl = config.TryGetValue("ImagePHPUrl", out string pu) ? new Uri(pu).AbsolutePath : null;
                byte[] answer = null;
                if (line[0] == "GET" && path.EndsWith("/config/config.txt"))
                    answer = Encoding.UTF8.GetBytes(Regex.Replace(ConfigText, @"(?m)^Port,[^\r\n]*", "Port," + GamePort));
                else if (line[0] == "POST" && path == phpUrl)
                    answer = Upload(type, body);
                else if (line[0] == "GET" && path.StartsWith(imageUrl))
                    lock (images) images.TryGetValue(path.Substring(imageUrl.Length), out answer);
                Console.Error.WriteLine("server: " + scheme + " " + line[0] + " " + line[1] + " " + (answer != null ? 200 : 404));

                string status = answer != null ? "200 OK" : "404 Not Found";
                answer = answer ?? Encoding.ASCII.GetBytes("not found");
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                net.Write(reply, 0, reply.Length);
                net.Write(answer, 0, answer.Length);
            }
            catch (Exception e) { Console.Error.WriteLine("server: " + scheme + " failed: " + e.Message); }
        }

        static X509Certificate2 Root()
        {
            CertificateRequest req = new CertificateRequest("CN=Game server stand-in", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            return req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        }

        static X509Certificate2 Cert(string host)
        {
            lock (certs)
            {
                if (!certs.TryGetValue(host, out X509Certificate2 cert))
                {
                    CertificateRequest req = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    SubjectAlternativeNameBuilder san = new SubjectAlternativeNameBuilder();
                    san.AddDnsName(host);
                    req.CertificateExtensions.Add(san.Build());
                    using (X509Certificate2 signed = req.Create(root, root.NotBefore, root.NotAfter, BitConverter.GetBytes(certs.Count + 1)))
                        certs[host] = cert = signed.CopyWithPrivateKey(key);
                }
                return cert;
            }
        }

        Dictionary<string, string> Config()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string l in ConfigText.Split('\n'))
            {
                string[] kv = l.Split(',');
                if (kv.Length > 1) d[kv[0].Trim()] = kv[1].Trim();
            }
            return d;
        }

        // Every file part is stored under the form's "name" field (the head image's file name,
        // NetClient.UpdateHeadImage) or else under its own file name.
        byte[] Upload(string type, byte[] body)
        {
            Match m = Regex.Match(type, "boundary=\"?([^\";]+)\"?");
            if (!m.Success) return null;
            byte[] delim = Encoding.ASCII.GetBytes("--" + m.Groups[1].Value);
            Dictionary<string, string> fields = new Dictionary<string, string>();
            List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
            int at = IndexOf(body, delim, 0);
            while (at >= 0)
            {
                int start = at + delim.Length + 2;
                int next = IndexOf(body, delim, start);
                if (next < 0) break;
                int split = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                string headers = Encoding.UTF8.GetString(body, start, split - start);
                byte[] content = new byte[next - 2 - (split + 4)];
                Array.Copy(body, split + 4, content, 0, content.Length);
                string name = Regex.Match(headers, "(?<![\\w*])name=\"?([^\";\r\n]+)").Groups[1].Value;
                Match file = Regex.Match(headers, "(?<![\\w*])filename=\"?([^\";\r\n]+)");
                if (file.Success) files.Add(new KeyValuePair<string, byte[]>(file.Groups[1].Value, content));
                else fields[name] = Encoding.UTF8.GetString(content);
                at = next;
            }
            lock (images)
            {
                foreach (KeyValuePair<string, byte[]> f in files)
                    images[fields.TryGetValue("name", out string n) ? n : f.Key] = f.Value;
            }
            return Encoding.ASCII.GetBytes("ok");
        }

        static byte[] Append(byte[] buf, Stream net)
        {
            byte[] chunk = new byte[8192];
            int n = net.Read(chunk, 0, chunk.Length);
            if (n <= 0) throw new IOException("connection closed");
            byte[] r = new byte[buf.Length + n];
            Array.Copy(buf, r, buf.Length);
            Array.Copy(chunk, 0, r, buf.Length, n);
            return r;
        }

        static int IndexOf(byte[] hay, byte[] needle, int from)
        {
            for (int i = from; i <= hay.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && hay[i + j] == needle[j]) j++;
                if (j == needle.Length) return i;
            }
            return -1;
        }
    }
}
