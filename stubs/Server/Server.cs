// Stand-in for the game's servers: answers every request the game makes from its data folder, on loopback only, and logs each one.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
    /// <summary>One request received: the path the game built and its query and form fields.</summary>
    public sealed class Request
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Fields;
        public string Name { get { return Path.Substring(Path.LastIndexOf('/') + 1); } }
        public override string ToString()
        {
            return Method + " " + Path + " " + string.Join("&", Fields.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value)));
        }
    }

    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string data;
        readonly List<Request> requests = new List<Request>();
        public string Url { get; private set; }

        /// <summary>Every request so far, in order.</summary>
        public Request[] Requests { get { lock (requests) return requests.ToArray(); } }

        /// <summary>Starts listening on 127.0.0.1 (port 0: a free one); the data folder defaults to data/ beside the program.</summary>
        public Server(int port = 0, string data = null)
        {
            this.data = data ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            for (int tries = 0; ; tries++)
            {
                var p = port != 0 ? port : FreePort();
                Url = "http://127.0.0.1:" + p;
                listener.Prefixes.Clear();
                listener.Prefixes.Add(Url + "/");
                try { listener.Start(); break; }
                catch (HttpListenerException) { if (port != 0 || tries > 5) throw; }
            }
            new Thread(Loop) { IsBackground = true }.Start();
        }

        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Console.WriteLine("[server] " + e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var req = context.Request;
            var fields = new Dictionary<string, string>();
            Add(fields, req.QueryString);
            if (req.HasEntityBody)
                using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                    Add(fields, HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8));
            var request = new Request { Method = req.HttpMethod, Path = req.Url.AbsolutePath, Fields = fields };
            lock (requests) requests.Add(request);
            Console.WriteLine("[server] " + request);
            File.AppendAllText(Path.Combine(data, "requests.log"), request + Environment.NewLine);

            var body = Body(request);
            var res = context.Response;
            if (body == null) res.StatusCode = 404;
            var bytes = Encoding.UTF8.GetBytes(body ?? "not found");
            res.ContentType = "text/plain; charset=utf-8";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        static void Add(Dictionary<string, string> fields, NameValueCollection values)
        {
            foreach (string key in values) if (key != null) fields[key] = values[key];
        }

        string Read(string name)
        {
            var path = Path.Combine(data, name);
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8).Trim() : null;
        }

        /// <summary>What the game gets for a path, by its last part.</summary>
        string Body(Request request)
        {
            switch (request.Name)
            {
                case "init_and.php": return SettingsXml();
                case "installcheck.php":
                case "appli_log.php": return "OK";
                case "jsoncheck.php": return Read("jsoncheck.txt");
                case "adcheck.php": return Read("adcheck.txt");
                case "actpackage.php": return Read("actpackage.html");
                case "str.php": return Read("share.txt");
                case "hint.php": return Read("hint.html");
                case "count.php": return "OK";
                case "stagedata.php": return Read("stagedata.txt");
                case "hinttext.php": return Read(Path.Combine("hints", request.Fields["stage"] + ".txt"));
            }
            if (request.Path.Contains("/json/") && request.Name.EndsWith(".json")) return Read(Path.Combine("json", request.Name));
            return null;
        }

        /// <summary>settings.txt (key=value lines) as an XML document of one element a key.</summary>
        string SettingsXml()
        {
            var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<settings>\n");
            foreach (var line in (Read("settings.txt") ?? "").Split('\n'))
            {
                var i = line.IndexOf('=');
                if (i <= 0) continue;
                xml.AppendFormat("  <{0}>{1}</{0}>\n", line.Substring(0, i).Trim(), System.Security.SecurityElement.Escape(line.Substring(i + 1).Trim()));
            }
            return xml.Append("</settings>\n").ToString();
        }

        public void Dispose() { listener.Close(); }

        static void Main(string[] args)
        {
            using (var server = new Server(args.Length > 0 ? int.Parse(args[0]) : 8931, args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("[server] listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
