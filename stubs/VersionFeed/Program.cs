// Stand-in for the vendor's news feed that the version check reads (RssFeedReader, AvailableVersionsModel). Listens on
// the "Url" appSetting (or the first argument; loopback only) and answers feed.xml with an RSS 2.0 channel built from the
// "Versions" file (or the second argument), read again on every request, one release a line: date;version;description.
// Items are ordered newest version first, titled "Aktualizacja {version}" with the description in content:encoded.
// ObvoRa's appSetting NewsFeedUrl points here ({Url}feed.xml). Runs until Ctrl+C or the end of standard input.
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ObvoRa.Stubs.VersionFeed
{
    public class FeedServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _file, _basePath;

        public FeedServer(string url, string file)
        {
            var uri = new Uri(url.EndsWith("/") ? url : url + "/");
            if (!uri.IsLoopback) throw new ArgumentException("Only a loopback address is allowed: " + url);
            _file = file;
            _basePath = uri.AbsolutePath;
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
                    var found = c.Request.Url.AbsolutePath == _basePath + "feed.xml";
                    var body = found ? Encoding.UTF8.GetBytes(Feed()) : new byte[0];
                    c.Response.StatusCode = found ? 200 : 404;
                    c.Response.ContentType = "application/rss+xml; charset=utf-8";
                    c.Response.ContentLength64 = body.Length;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
                catch (Exception e) { Console.Error.WriteLine(e.Message); try { c.Response.StatusCode = 500; c.Response.Close(); } catch { } }
            }
        }

        public string Feed()
        {
            var items = File.ReadAllLines(_file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(new[] { ';' }, 3))
                .Select(p => new { Date = DateTime.ParseExact(p[0].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture), Version = Version.Parse(p[1].Trim()), Text = p.Length > 2 ? p[2].Trim() : "" })
                .OrderByDescending(i => i.Version);
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\" xmlns:content=\"http://purl.org/rss/1.0/modules/content/\">\n<channel>\n<title>ObvoRa</title>\n");
            foreach (var i in items)
                sb.AppendFormat(CultureInfo.InvariantCulture, "<item>\n<title>Aktualizacja {0}</title>\n<pubDate>{1:r}</pubDate>\n<content:encoded><![CDATA[{2}]]></content:encoded>\n</item>\n",
                    i.Version, i.Date, i.Text.Replace("]]>", "]]&gt;"));
            return sb.Append("</channel>\n</rss>\n").ToString();
        }

        public void Dispose() => _listener.Close();
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            var url = args.Length > 0 ? args[0] : settings["Url"];
            var file = Path.GetFullPath(args.Length > 1 ? args[1] : settings["Versions"]);
            using (new FeedServer(url, file))
            {
                Console.WriteLine("Version feed stand-in listening on {0}, announcing {1}", url, file);
                while (Console.In.ReadLine() != null) { }
            }
            return 0;
        }
    }
}
