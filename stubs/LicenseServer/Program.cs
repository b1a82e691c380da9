// Stand-in for the vendor's licensing URL (BannedKeysModel posts {KeyId, ApplicationVersion} there when a banned key
// is seen). Listens on the "Url" appSetting (or the first argument; loopback only), records every request (time, method,
// path, body) in the "Log" file (or the second argument) and always refuses: 403 with {"licensed":false}. It grants,
// activates or unbans nothing. Runs until Ctrl+C or the end of standard input.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ObvoRa.Stubs.LicenseServer
{
    public class LicenseServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _log;

        public LicenseServer(string url, string log)
        {
            var uri = new Uri(url.EndsWith("/") ? url : url + "/");
            if (!uri.IsLoopback) throw new ArgumentException("Only a loopback address is allowed: " + url);
            _log = log;
            _listener.Prefixes.Add(uri.ToString());
            _listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext c;
                try { c = _listener.GetContext(); } catch { return; }
                try
                {
                    var body = c.Request.HasEntityBody ? new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd() : "";
                    lock (this) File.AppendAllText(_log, string.Format("{0:s} {1} {2} {3}\n", DateTime.Now, c.Request.HttpMethod, c.Request.Url.PathAndQuery, body.Replace("\n", " ")));
                    var answer = Encoding.UTF8.GetBytes("{\"licensed\":false}");
                    c.Response.StatusCode = 403;
                    c.Response.ContentType = "application/json";
                    c.Response.ContentLength64 = answer.Length;
                    c.Response.OutputStream.Write(answer, 0, answer.Length);
                    c.Response.Close();
                }
                catch (Exception e) { Console.Error.WriteLine(e.Message); }
            }
        }

        public void Dispose() => _listener.Close();
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var s = ConfigurationManager.AppSettings;
            var url = args.Length > 0 ? args[0] : s["Url"];
            var log = Path.GetFullPath(args.Length > 1 ? args[1] : s["Log"]);
            using (new LicenseServer(url, log))
            {
                Console.WriteLine("Licensing stand-in listening on {0} (always refuses), recording to {1}", url, log);
                while (Console.In.ReadLine() != null) { }
            }
            return 0;
        }
    }
}
