// Stand-in for the Unity engine: WWW and WWWForm. Real HTTP through one HttpClient (GET, or a
// multipart POST for a form), asynchronous; file:// URLs are read from disk. The client takes
// its proxy from HttpClient.DefaultProxy (the http_proxy and https_proxy settings) at each request.
// WWW_TRUSTED_ROOT, read at the first request, names a PEM file of the roots that https certificates
// must then chain to (the server stand-in's), in place of the system's; validation stays on.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        class CurrentProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri destination) { return HttpClient.DefaultProxy.GetProxy(destination); }
            public bool IsBypassed(Uri host) { return HttpClient.DefaultProxy.IsBypassed(host); }
        }

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { Proxy = new CurrentProxy(), UseProxy = true, SslOptions = { CertificateChainPolicy = TrustedRoot() } });

        // Revocation stays unchecked, as by default.
        static X509ChainPolicy TrustedRoot()
        {
            string file = Environment.GetEnvironmentVariable("WWW_TRUSTED_ROOT");
            if (string.IsNullOrEmpty(file)) return null;
            X509ChainPolicy policy = new X509ChainPolicy { TrustMode = X509ChainTrustMode.CustomRootTrust, RevocationMode = X509RevocationMode.NoCheck };
            policy.CustomTrustStore.ImportFromPemFile(file);
            return policy;
        }

        volatile bool done;
        string err;
        byte[] data = new byte[0];
        Texture2D tex;

        public bool isDone { get { return done; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                string s = System.Text.Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public Texture2D texture
        {
            get
            {
                if (tex == null) tex = new Texture2D(2, 2) { data = data };
                return tex;
            }
        }

        // What a request holds is let go; a texture already handed out stays.
        public void Dispose() { data = new byte[0]; tex = null; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        string path = Uri.UnescapeDataString(url.Substring(7));
                        if (!OperatingSystem.IsWindows()) path = "/" + path.TrimStart('/');
                        data = await System.IO.File.ReadAllBytesAsync(path);
                    }
                    else
                    {
                        using HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.Content());
                        data = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { err = e.Message; }
                done = true;
            });
        }
    }

    public class WWWForm
    {
        readonly List<Action<MultipartFormDataContent>> parts = new List<Action<MultipartFormDataContent>>();

        public void AddField(string fieldName, string value) { parts.Add(m => m.Add(new StringContent(value), fieldName)); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = "file.dat", string mimeType = "application/octet-stream")
        {
            parts.Add(m =>
            {
                var c = new ByteArrayContent(contents);
                c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
                m.Add(c, fieldName, fileName);
            });
        }

        internal HttpContent Content()
        {
            var m = new MultipartFormDataContent();
            foreach (var p in parts) p(m);
            return m;
        }
    }
}
