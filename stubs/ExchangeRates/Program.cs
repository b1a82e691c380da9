// Stand-in for the NBP (static.nbp.pl/dane/kursy/xml/) and ECB (www.ecb.europa.eu/stats/eurofxref/) exchange-rate
// files as ObvoRa's NbpExchangeRateDownloader and EcbExchangeRateDownloader read them. Listens on the "Url" appSetting
// (or the first argument; loopback only) and answers from the table in the "Rates" file (or the second argument), read
// again on every request, one rate a line: Source;Date(yyyy-MM-dd);Table;Code;Name;Converter;Rate (invariant decimal);
// Source NBP (Table A or B, PLN for Converter units) or ECB (Table empty, units of Code for 1 EUR). Routes:
//   nbp/dir.txt, nbp/dir{yyyy}.txt   names of the NBP tables of the current year / of that year, one a line
//   nbp/{t}{nnn}z{yyMMdd}.xml        table t (a, b) of that date, nnn its number in the year (ISO-8859-2, as NBP)
//   ecb/eurofxref-hist.xml, ecb/eurofxref-hist-90d.xml   every ECB day / the days of the last 90 days, newest first
//   rate?source=NBP&table=A&date=yyyy-MM-dd&code=EUR     one rate as text (404 when the table holds none)
// ObvoRa's settings that point here: NbpExchangeRatesFolderUrlConfiguration {Url}nbp/dir{0}.txt,
// NbpExchangeRateUrlConfiguration {Url}nbp/, EcbExchangeRatesFileUrlConfiguration {Url}ecb/eurofxref-hist.xml,
// EcbRecentExchangeRatesFileUrlConfiguration {Url}ecb/eurofxref-hist-90d.xml. Runs until Ctrl+C or end of input.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ObvoRa.Stubs.ExchangeRates
{
    public class Rate
    {
        public string Source, Table, Code, Name;
        public DateTime Date;
        public int Converter;
        public decimal Value;
    }

    public class RatesServer : IDisposable
    {
        static readonly CultureInfo Pl = CultureInfo.GetCultureInfo("pl-PL");
        readonly HttpListener _listener = new HttpListener();
        readonly string _file, _basePath;

        public RatesServer(string url, string file)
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
                try { Answer(c); }
                catch (Exception e) { Console.Error.WriteLine(e.Message); try { Send(c, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { } }
            }
        }

        public List<Rate> Load() => File.ReadAllLines(_file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split(';')).Select(p => new Rate
        {
            Source = p[0].Trim().ToUpperInvariant(), Date = DateTime.ParseExact(p[1].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture),
            Table = p[2].Trim().ToUpperInvariant(), Code = p[3].Trim().ToUpperInvariant(), Name = p[4].Trim(),
            Converter = int.Parse(p[5].Trim(), CultureInfo.InvariantCulture), Value = decimal.Parse(p[6].Trim(), CultureInfo.InvariantCulture)
        }).ToList();

        // The NBP tables of one year by file name: table letter, the table's number in the year, "z" and the date.
        static Dictionary<string, List<Rate>> NbpFiles(List<Rate> rates, int year) => rates.Where(r => r.Source == "NBP" && r.Date.Year == year)
            .GroupBy(r => r.Table).SelectMany(t => t.GroupBy(r => r.Date).OrderBy(d => d.Key)
                .Select((d, i) => new { Name = string.Format(CultureInfo.InvariantCulture, "{0}{1:000}z{2:yyMMdd}", t.Key.ToLowerInvariant(), i + 1, d.Key), Rates = d.ToList() }))
            .OrderBy(f => f.Rates[0].Date).ThenBy(f => f.Name).ToDictionary(f => f.Name, f => f.Rates);

        void Answer(HttpListenerContext c)
        {
            var path = c.Request.Url.AbsolutePath;
            path = path.StartsWith(_basePath) ? path.Substring(_basePath.Length) : path.TrimStart('/');
            var rates = Load();
            Match m;
            if ((m = Regex.Match(path, @"^nbp/dir(\d{4})?\.txt$")).Success)
            {
                var year = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : DateTime.Now.Year;
                Send(c, 200, "text/plain", Encoding.ASCII.GetBytes(string.Concat(NbpFiles(rates, year).Keys.Select(k => k + "\r\n"))));
            }
            else if ((m = Regex.Match(path, @"^nbp/(([ab])(\d{3})z(\d{6}))\.xml$", RegexOptions.IgnoreCase)).Success)
            {
                var date = DateTime.ParseExact(m.Groups[4].Value, "yyMMdd", CultureInfo.InvariantCulture);
                List<Rate> table;
                if (!NbpFiles(rates, date.Year).TryGetValue(m.Groups[1].Value.ToLowerInvariant(), out table)) { Send(c, 404, "text/plain", new byte[0]); return; }
                var t = m.Groups[2].Value.ToUpperInvariant();
                var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"ISO-8859-2\"?>\r\n");
                sb.AppendFormat("<tabela_kursow typ=\"{0}\" uid=\"{1:yy}{2}{3}\">\r\n", t, date, t.ToLowerInvariant(), m.Groups[3].Value);
                sb.AppendFormat("   <numer_tabeli>{0}/{1}/NBP/{2:yyyy}</numer_tabeli>\r\n   <data_publikacji>{2:yyyy-MM-dd}</data_publikacji>\r\n", m.Groups[3].Value, t, date);
                foreach (var r in table)
                    sb.AppendFormat("   <pozycja>\r\n      <nazwa_waluty>{0}</nazwa_waluty>\r\n      <przelicznik>{1}</przelicznik>\r\n      <kod_waluty>{2}</kod_waluty>\r\n      <kurs_sredni>{3}</kurs_sredni>\r\n   </pozycja>\r\n",
                        SecurityElement.Escape(r.Name), r.Converter, r.Code, r.Value.ToString(Pl));
                sb.Append("</tabela_kursow>\r\n");
                Send(c, 200, "text/xml", Encoding.GetEncoding("iso-8859-2").GetBytes(sb.ToString()));
            }
            else if ((m = Regex.Match(path, @"^ecb/eurofxref-hist(-90d)?\.xml$")).Success)
            {
                var from = m.Groups[1].Success ? DateTime.Today.AddDays(-90) : DateTime.MinValue;
                var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<gesmes:Envelope xmlns:gesmes=\"http://www.gesmes.org/xml/2002-08-01\" xmlns=\"http://www.ecb.int/vocabulary/2002-08-01/eurofxref\">\n");
                sb.Append("\t<gesmes:subject>Reference rates</gesmes:subject>\n\t<gesmes:Sender>\n\t\t<gesmes:name>European Central Bank</gesmes:name>\n\t</gesmes:Sender>\n\t<Cube>\n");
                foreach (var day in rates.Where(r => r.Source == "ECB" && r.Date >= from).GroupBy(r => r.Date).OrderByDescending(d => d.Key))
                {
                    sb.AppendFormat("\t\t<Cube time=\"{0:yyyy-MM-dd}\">\n", day.Key);
                    foreach (var r in day) sb.AppendFormat(CultureInfo.InvariantCulture, "\t\t\t<Cube currency=\"{0}\" rate=\"{1}\"/>\n", r.Code, r.Value);
                    sb.Append("\t\t</Cube>\n");
                }
                sb.Append("\t</Cube>\n</gesmes:Envelope>\n");
                Send(c, 200, "text/xml", Encoding.UTF8.GetBytes(sb.ToString()));
            }
            else if (path == "rate")
            {
                var q = c.Request.QueryString;
                DateTime date;
                var found = DateTime.TryParseExact(q["date"] ?? "", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                    ? rates.FirstOrDefault(r => r.Source == (q["source"] ?? "NBP").ToUpperInvariant() && r.Date == date && r.Code == (q["code"] ?? "").ToUpperInvariant()
                        && (r.Source == "ECB" || r.Table == (q["table"] ?? "A").ToUpperInvariant())) : null;
                Send(c, found == null ? 404 : 200, "text/plain", found == null ? new byte[0] : Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", found.Converter, found.Code, found.Value)));
            }
            else Send(c, 404, "text/plain", new byte[0]);
        }

        static void Send(HttpListenerContext c, int status, string type, byte[] body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            var url = args.Length > 0 ? args[0] : settings["Url"];
            var file = Path.GetFullPath(args.Length > 1 ? args[1] : settings["Rates"]);
            using (new RatesServer(url, file))
            {
                Console.WriteLine("Exchange-rate stand-in listening on {0}, serving {1}", url, file);
                while (Console.In.ReadLine() != null) { }
            }
            return 0;
        }
    }
}
