// Stand-in for the outside declaration servers ObvoRa posts to, on the "Url" appSetting (or the first argument;
// loopback only), keeping what it accepts in the "Folder" appSetting (or the second argument):
//   sipsi/api/login, sipsi/api/declarations  the French SIPSI API as SipsiDeclarationSender calls it: the login answers
//       a bearer token (one hour) for the SipsiLogin/SipsiPassword appSettings; a declaration is checked for the fields
//       the service requires and, if complete, gets a code and is kept as sipsi/{code}.json; otherwise 400 with the errors
//   stats/sipsi_log  the vendor's SIPSI statistics log: each report (it must carry a SIPSICode) is added to sipsi_log.txt
//   zko/formular.aspx, zko/Download.aspx  the Austrian ZKO3 posting-notice web form as AustriaDeclarationSender fills it:
//       a session cookie, the __WEBTRANSACTIONCALL/__EVENTVALIDATION tokens of the last page, page 1 (company, manager,
//       vehicle rows added with "nowy", period), page 2 (driver), page 3 (confirmation), then Send; a page with missing or
//       wrong fields comes back with the form's error list; a sent notice is kept as austria/{id}.pdf and .txt
// ObvoRa's settings pointing here: SipsiServiceUrlConfiguration {Url}sipsi/api/, appSettings SipsiStatisticsUrl
// {Url}stats/sipsi_log and AustriaDeclarationServiceUrl {Url}zko/. Runs until Ctrl+C or the end of standard input.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObvoRa.Stubs.DeclarationServices
{
    /// <summary>
    /// Requests are read by one background thread and answered one at a time under a single lock,
    /// routed by method and by path relative to the listener's base path; an exception is logged to
    /// standard error and answered with 500. Login tokens and form sessions exist only in these
    /// in-memory dictionaries. A form session advances from step 1 to 5: each POST must return the
    /// two tokens Page issued last, a valid press of the next button merges that page's fields and
    /// moves one step, and Send on step 4 writes the text and Pdf output. CheckSipsi and Pdf are
    /// static and public, usable without a listener.
    /// </summary>
    public class DeclarationServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _folder, _basePath, _login, _password;
        readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
        readonly Dictionary<string, FormSession> _sessions = new Dictionary<string, FormSession>();
        readonly object _lock = new object();

        public DeclarationServer(string url, string folder, string login, string password)
        {
            var uri = new Uri(url.EndsWith("/") ? url : url + "/");
            if (!uri.IsLoopback) throw new ArgumentException("Only a loopback address is allowed: " + url);
            _folder = folder; _login = login; _password = password; _basePath = uri.AbsolutePath;
            Directory.CreateDirectory(Path.Combine(folder, "sipsi"));
            Directory.CreateDirectory(Path.Combine(folder, "austria"));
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
                try { lock (_lock) Answer(c); }
                catch (Exception e) { Console.Error.WriteLine(e); try { Send(c, 500, "text/plain", e.Message); } catch { } }
            }
        }

        void Answer(HttpListenerContext c)
        {
            var path = c.Request.Url.AbsolutePath;
            path = path.StartsWith(_basePath) ? path.Substring(_basePath.Length) : path.TrimStart('/');
            var body = c.Request.HasEntityBody ? new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd() : "";
            Console.WriteLine("{0} {1}", c.Request.HttpMethod, c.Request.Url.PathAndQuery);
            if (c.Request.HttpMethod == "POST" && path == "sipsi/api/login") SipsiLogin(c, body);
            else if (c.Request.HttpMethod == "POST" && path == "sipsi/api/declarations") SipsiDeclaration(c, body);
            else if (c.Request.HttpMethod == "POST" && path == "stats/sipsi_log") StatisticsLog(c, body);
            else if (path == "zko/formular.aspx") Form(c, body);
            else if (path == "zko/Download.aspx") Download(c);
            else Send(c, 404, "text/plain", "");
        }

        // ---- SIPSI ----
        void SipsiLogin(HttpListenerContext c, string body)
        {
            var j = JObject.Parse(body);
            if ((string)j["login"] != _login || (string)j["password"] != _password) { Send(c, 401, "application/json", "{\"error\":\"invalid login\"}"); return; }
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = DateTime.Now.AddHours(1);
            Send(c, 200, "application/json", JsonConvert.SerializeObject(new { token }));
        }

        void SipsiDeclaration(HttpListenerContext c, string body)
        {
            var auth = c.Request.Headers["Authorization"] ?? "";
            DateTime expires;
            if (!auth.StartsWith("Bearer ") || !_tokens.TryGetValue(auth.Substring(7), out expires) || expires < DateTime.Now) { Send(c, 401, "application/json", "{\"error\":\"invalid token\"}"); return; }
            var j = JObject.Parse(body);
            var errors = CheckSipsi(j);
            if (errors.Count > 0) { Send(c, 400, "application/json", JsonConvert.SerializeObject(new { errors })); return; }
            var code = string.Format("DPS{0:yyyy}{1:000000}", DateTime.Now, Directory.GetFiles(Path.Combine(_folder, "sipsi"), "*.json").Length + 1);
            File.WriteAllText(Path.Combine(_folder, "sipsi", code + ".json"), j.ToString(Formatting.Indented));
            Send(c, 200, "application/json", JsonConvert.SerializeObject(new { code }));
        }

        static readonly string[] CostModes = { "PRIS_EN_CHARGE", "AVANCES", "VERSEMENT", "AUTRE" };

        public static List<string> CheckSipsi(JObject j)
        {
            var e = new List<string>();
            Action<JToken, string> req = (t, p) => { if (string.IsNullOrWhiteSpace((string)t.SelectToken(p))) e.Add(p + ": required"); };
            Func<JToken, string, DateTime?> date = (t, p) =>
            {
                DateTime d;
                if (DateTime.TryParseExact((string)t.SelectToken(p) ?? "", "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) && d.Year > 1900) return d;
                e.Add(p + ": not a date"); return null;
            };
            Action<JToken, string> country = (t, p) => { var v = (string)t.SelectToken(p); if (v == null || v.Length != 2) e.Add(p + ": not a country code"); };
            foreach (var p in new[] { "CFONom", "CFOPrenom", "DirigeantDAE.NomOuRaisonSociale", "DirigeantDAE.DAERCSIRET", "DirigeantDAE.Courriel", "DirigeantDAE.DAECoordonneesDAE.CPSAdresse",
                "DirigeantDAE.DAECoordonneesDAE.CPSCodePostale", "DirigeantDAE.DAECoordonneesDAE.CPSVille", "DirigeantDAE.IdentificationDirigeantDAE.NomPatronymique",
                "DirigeantDAE.IdentificationDirigeantDAE.Prenom", "MandataireDAE.RaisonSociale", "MandataireDAE.Courriel", "MandataireDAE.Telephone",
                "MandataireDAE.CoordonneesMandataire.CPSAdresse", "MandataireDAE.CoordonneesMandataire.CPSCodePostale", "MandataireDAE.CoordonneesMandataire.CPSVille" }) req(j, p);
            country(j, "DirigeantDAE.DAECoordonneesDAE.CPSCodePays");
            country(j, "DirigeantDAE.IdentificationDirigeantDAE.CodeNationalite");
            date(j, "DirigeantDAE.IdentificationDirigeantDAE.DateNaissance");
            var lieu = (string)j.SelectToken("MandataireDAE.LieuControle");
            if (lieu != "SERVEUR" && lieu != "REPRESENTANT") e.Add("MandataireDAE.LieuControle: SERVEUR or REPRESENTANT");
            foreach (var p in new[] { "FraisAdhesionDAE.ModeTarificationFormuleFraisAdhesion", "FraisCouvertDAE.ModeTarificationFormuleFraisCouvert", "FraisVoyageDAE.ModeTarificationFormuleFraisVoyage" })
            {
                var mode = (string)j.SelectToken("FraisDeceDAE." + p);
                if (!CostModes.Contains(mode)) e.Add("FraisDeceDAE." + p + ": one of " + string.Join(", ", CostModes));
                var amount = (double?)j.SelectToken("FraisDeceDAE." + p.Split('.')[0] + ".MontantBrutFormule") ?? 0;
                if (mode == "VERSEMENT" && amount <= 0) e.Add("FraisDeceDAE." + p.Split('.')[0] + ".MontantBrutFormule: an amount is required for VERSEMENT");
            }
            var from = date(j, "PeriodeDeDetachementDAE.DateDebutMission");
            var to = date(j, "PeriodeDeDetachementDAE.DateFinMission");
            if (from > to) e.Add("PeriodeDeDetachementDAE: DateFinMission before DateDebutMission");
            var employees = j["SalarieDetachesDAE"] as JArray;
            if (employees == null || employees.Count == 0) e.Add("SalarieDetachesDAE: at least one employee");
            else foreach (var s in employees)
            {
                foreach (var p in new[] { "NomPatronymique", "Prenom", "DRCHDCategorieSalarie", "DRCHLieuNaissance", "AdreseDomicileSalarie.CPSAdresse", "AdreseDomicileSalarie.CPSVille" }) req(s, p);
                foreach (var p in new[] { "DRCHCodeNationaliteSalarie", "DRCHCodePaysNaissance", "DRCHCodePaysSalarie", "AdreseDomicileSalarie.CPSCodePays" }) country(s, p);
                date(s, "DateNaissance");
                var start = date(s, "DateDebutMission");
                var legalFrom = date(s, "DateDeDebutLegale");
                var legalTo = date(s, "DateDeFinLegale");
                if (legalFrom < from || legalTo > to || legalFrom > legalTo) e.Add("SalarieDetachesDAE: posting dates outside the period");
                if (start > legalFrom) e.Add("SalarieDetachesDAE.DateDebutMission: employment starts after the posting");
                var sex = (string)s["DRCHGenreSalarie"];
                if (sex != "MASCULIN" && sex != "FEMININ") e.Add("SalarieDetachesDAE.DRCHGenreSalarie: MASCULIN or FEMININ");
                if (((double?)s["DRCHDemiHeureMension"] ?? 0) <= 0) e.Add("SalarieDetachesDAE.DRCHDemiHeureMension: an hourly rate is required");
            }
            return e;
        }

        void StatisticsLog(HttpListenerContext c, string body)
        {
            var j = JObject.Parse(body);
            if (string.IsNullOrEmpty((string)j["SIPSICode"])) { Send(c, 400, "text/plain", "SIPSICode required"); return; }
            File.AppendAllText(Path.Combine(_folder, "sipsi_log.txt"), string.Format("{0:s};{1};{2};{3};{4};{5};{6}\n", DateTime.Now, j["LicenseNumber"], j["KeyNumber"], j["STUsername"],
                j["SIPSICode"], j["SIPSIRemove"], ((string)j["SIPSIFormJson"] ?? "").Length));
            Send(c, 200, "application/json", "{}");
        }

        // ---- Austrian ZKO3 form ----
        class FormSession
        {
            public int Step = 1, Rows = 1;
            public string Transaction, Validation, Id;
            public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
        }

        const string P1 = "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite1$", P2 = "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite2$BlockMain$BlockMain$",
            D = P2 + "BlockRpt$list$_1$BlockRptGrp$", P3 = "Xml$zkot_3$Steps$Seitenfolge1$Inner$Seite3$", Next = "Xml$zkot_3$Steps$Seitenfolge1$ctl00$next$input",
            Exit = "Xml$zkot_3$Steps$Seitenfolge1$ctl00$exit$input", AddRow = P1 + "Block4$Block4$grpKFZ$buttons$_1$input";

        void Form(HttpListenerContext c, string body)
        {
            var cookie = c.Request.Cookies["ASP.NET_SessionId"];
            FormSession s;
            if (c.Request.HttpMethod == "GET")
            {
                if (string.IsNullOrEmpty(c.Request.QueryString["pid"])) { Send(c, 404, "text/plain", ""); return; }
                var id = Guid.NewGuid().ToString("N");
                _sessions[id] = s = new FormSession();
                c.Response.AppendCookie(new Cookie("ASP.NET_SessionId", id, "/"));
                Page(c, s, null);
                return;
            }
            if (cookie == null || !_sessions.TryGetValue(cookie.Value, out s)) { Send(c, 400, "text/html", "<html><body>Sesja wygasła.</body></html>"); return; }
            var f = ParseForm(body);
            if (Get(f, "__WEBTRANSACTIONCALL") != s.Transaction || Get(f, "__EVENTVALIDATION") != s.Validation) { Send(c, 400, "text/html", "<html><body>Nieprawidłowe wywołanie.</body></html>"); return; }
            List<string> errors = null;
            if (s.Step == 1 && f.ContainsKey(AddRow)) s.Rows++;
            else if (s.Step < 4 && f.ContainsKey(Next))
            {
                errors = s.Step == 1 ? CheckPage1(f, s.Rows) : s.Step == 2 ? CheckPage2(f, s.Fields) : CheckPage3(f);
                if (errors.Count == 0) { foreach (var kv in f.Where(kv => !kv.Key.StartsWith("__"))) s.Fields[kv.Key] = kv.Value; s.Step++; }
            }
            else if (s.Step == 4 && f.ContainsKey(Exit))
            {
                s.Id = Guid.NewGuid().ToString("N");
                s.Step = 5;
                var lines = s.Fields.Where(kv => kv.Key != Next && kv.Value != "").Select(kv => kv.Key.Substring(kv.Key.LastIndexOf('$', kv.Key.Length - 7) + 1).Replace("$input", "") + ": " + kv.Value).ToList();
                lines.Insert(0, "ZKO3 - Meldung einer Entsendung, Nr " + s.Id + ", " + DateTime.Now.ToString("dd.MM.yyyy HH:mm"));
                File.WriteAllLines(Path.Combine(_folder, "austria", s.Id + ".txt"), lines);
                File.WriteAllBytes(Path.Combine(_folder, "austria", s.Id + ".pdf"), Pdf(lines));
            }
            Page(c, s, errors);
        }

        static List<string> CheckPage1(Dictionary<string, string> f, int rows)
        {
            var e = new List<string>();
            Required(f, e, P1 + "Block1$Block1$", "b1_Name", "b1_EMailAdresse", "b1_UID", "b1_PLZ", "b1_Ort", "b1_Adresse", "b1_TelNr");
            Required(f, e, P1 + "Block2$Block2$", "b2_Name", "b2_Vornamen", "b2_Adresse", "b2_PLZ", "b2_Ort");
            Choice(f, e, P1 + "Block1$Block1$b1_Land$input", 31);
            Choice(f, e, P1 + "Block2$Block2$b2_Land$input", 255);
            if (Get(f, P1 + "Block3$Block3$GruppeFlieszend1$ddlAnsprechperson$input") == "2")
                Required(f, e, P1 + "Block3$Block3$", "b2_Name", "b2_Vornamen", "b2_Adresse", "b2_PLZ", "b2_Ort", "b2_TelNr");
            for (var i = 1; i <= rows; i++) Required(f, e, P1 + "Block4$Block4$grpKFZ$list$_" + i + "$", "tbKFZKZ", "tbKFZLK");
            if (f.Keys.Any(k => k.StartsWith(P1 + "Block4$Block4$grpKFZ$list$_") && int.Parse(k.Split('$')[10].TrimStart('_')) > rows)) e.Add("Pojazd: brak takiego wiersza");
            var from = Date(f, e, P1 + "Block5$BlockZR$b6_BeginnDat$input");
            var to = Date(f, e, P1 + "Block5$BlockZR$b6_EndeDat$input");
            if (from > to) e.Add("Okres: koniec przed początkiem");
            return e;
        }

        static List<string> CheckPage2(Dictionary<string, string> f, Dictionary<string, string> page1)
        {
            var e = new List<string>();
            Required(f, e, D, "b4_Name", "b4_Vorname", "b4_SVTraeger", "b4_Adresse", "b4_PLZ", "b4_Ort", "b4_ArtTaetigkeit");
            Choice(f, e, D + "b4_Staatsbuergerschaft$input", 255);
            Choice(f, e, D + "b4_Land$input", 255);
            Choice(f, e, D + "b4p2_Zeitraum$input", 5);
            Date(f, e, D + "b4_Geburtsdatum$input");
            var start = Date(f, e, D + "b8_BeginnArbeitsverhaeltnisDatum$input");
            DateTime end;
            if (DateTime.TryParseExact(Get(page1, P1 + "Block5$BlockZR$b6_EndeDat$input"), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out end) && start > end) e.Add("Początek zatrudnienia po okresie oddelegowania");
            decimal pay;
            if (!decimal.TryParse(Get(f, D + "b4p2_Hoehe$input"), NumberStyles.Number, CultureInfo.GetCultureInfo("de-AT"), out pay) || pay <= 0) e.Add("Wynagrodzenie");
            foreach (var g in new[] { "grpBe", "grpAuf" })
                if (Get(f, D + (g == "grpBe" ? "be_Beilagen$input" : "auf_Beilagen$input")) == "0")
                {
                    Required(f, e, D + g + "$grp$", "Behoerde", "Geschaeftszahl");
                    Date(f, e, D + g + "$grp$Ausstellungsdatum$input");
                }
            return e;
        }

        static List<string> CheckPage3(Dictionary<string, string> f)
        {
            var e = new List<string>();
            if (Get(f, P3 + "GruppeFlieszend9$cbBestaetigung$input$0") != "0") e.Add("Potwierdzenie prawdziwości danych");
            return e;
        }

        static void Required(Dictionary<string, string> f, List<string> e, string prefix, params string[] names)
        {
            foreach (var n in names) if (string.IsNullOrWhiteSpace(Get(f, prefix + n + "$input"))) e.Add(n);
        }

        static void Choice(Dictionary<string, string> f, List<string> e, string key, int max)
        {
            int v;
            if (!int.TryParse(Get(f, key), out v) || v < 1 || v > max) e.Add(key.Split('$')[key.Split('$').Length - 2]);
        }

        static DateTime? Date(Dictionary<string, string> f, List<string> e, string key)
        {
            DateTime d;
            if (DateTime.TryParseExact(Get(f, key), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            e.Add(key.Split('$')[key.Split('$').Length - 2]);
            return null;
        }

        static string Get(Dictionary<string, string> f, string key) { string v; return f.TryGetValue(key, out v) ? v : ""; }

        static Dictionary<string, string> ParseForm(string body)
        {
            var r = new Dictionary<string, string>();
            foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = pair.IndexOf('=');
                Func<string, string> dec = x => Uri.UnescapeDataString(x.Replace('+', ' '));
                r[dec(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : dec(pair.Substring(i + 1));
            }
            return r;
        }

        void Page(HttpListenerContext c, FormSession s, List<string> errors)
        {
            s.Transaction = Guid.NewGuid().ToString("N");
            s.Validation = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            var h = new StringBuilder("<!DOCTYPE html><html lang=\"pl\"><head><meta charset=\"utf-8\"><title>ZKO3</title></head><body><form method=\"post\" action=\"formular.aspx\">\n");
            h.AppendFormat("<input type=\"hidden\" name=\"__WEBTRANSACTIONCALL\" id=\"__WEBTRANSACTIONCALL\" value=\"{0}\" />\n", s.Transaction);
            h.AppendFormat("<input type=\"hidden\" name=\"__EVENTVALIDATION\" id=\"__EVENTVALIDATION\" value=\"{0}\" />\n", s.Validation);
            if (errors != null && errors.Count > 0)
                h.Append("<div class=\"vie-error\"><h2>Nie podano następujących danych lub są one niepoprawne:</h2><ul class=\"vie-error-list\">")
                 .Append(string.Concat(errors.Select(x => "<li><a href=\"#" + x + "\">" + x + "</a></li>"))).Append("</ul></div><div id=\"Eingabeinfoblock1\"></div>\n");
            if (s.Step == 1)
            {
                h.Append("<h1>Strona 1: pracodawca, pojazdy, okres</h1>\n");
                for (var i = 1; i <= s.Rows; i++) h.AppendFormat("<input name=\"{0}Block4$Block4$grpKFZ$list$_{1}$tbKFZKZ$input\" />\n", P1, i);
                h.AppendFormat("<input type=\"submit\" name=\"{0}\" value=\"nowy\" />\n", AddRow);
            }
            else if (s.Step < 4) h.AppendFormat("<h1>Strona {0}</h1>\n", s.Step);
            else if (s.Step == 4) h.AppendFormat("<h1>Podsumowanie</h1><input type=\"submit\" name=\"{0}\" value=\"Send\" />\n", Exit);
            else h.AppendFormat("<h1>Zgłoszenie wysłane</h1><a href=\"Download.aspx?id={0}&amp;format=pdf\" target=\"MagWien_formularserver_Download\">ZKO3 PDF</a>\n", s.Id);
            if (s.Step < 4) h.AppendFormat("<input type=\"submit\" name=\"{0}\" value=\"dalej\" />\n", Next);
            h.Append("</form></body></html>");
            Send(c, 200, "text/html; charset=utf-8", h.ToString());
        }

        void Download(HttpListenerContext c)
        {
            var id = c.Request.QueryString["id"] ?? "";
            var file = Path.Combine(_folder, "austria", id + ".pdf");
            if (id.Length != 32 || !id.All(Uri.IsHexDigit) || !File.Exists(file)) { Send(c, 404, "text/plain", ""); return; }
            Send(c, 200, "application/pdf", File.ReadAllBytes(file));
        }

        // A one-page PDF of the lines (Helvetica; letters outside Latin-1 lose their marks).
        public static byte[] Pdf(IList<string> lines)
        {
            Func<string, string> esc = t => new string(t.Replace('ł', 'l').Replace('Ł', 'L').Normalize(NormalizationForm.FormD)
                .Where(ch => ch < 256 && CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var text = "BT /F1 9 Tf 40 800 Td 12 TL " + string.Concat(lines.Take(64).Select(l => "(" + esc(l) + ") Tj T* ")) + "ET";
            var objects = new[] { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>", "<< /Length " + Encoding.GetEncoding(1252).GetByteCount(text) + " >>\nstream\n" + text + "\nendstream" };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            var enc = Encoding.GetEncoding(1252);
            for (var i = 0; i < objects.Length; i++) { offsets.Add(enc.GetByteCount(pdf.ToString())); pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]); }
            var xref = enc.GetByteCount(pdf.ToString());
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            foreach (var o in offsets) pdf.AppendFormat("{0:0000000000} 00000 n \n", o);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            return enc.GetBytes(pdf.ToString());
        }

        static void Send(HttpListenerContext c, int status, string type, string body) => Send(c, status, type, Encoding.UTF8.GetBytes(body));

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
            var folder = Path.GetFullPath(args.Length > 1 ? args[1] : settings["Folder"]);
            using (new DeclarationServer(url, folder, settings["SipsiLogin"], settings["SipsiPassword"]))
            {
                Console.WriteLine("Declaration stand-in listening on {0}, keeping declarations in {1}", url, folder);
                while (Console.In.ReadLine() != null) { }
            }
            return 0;
        }
    }
}
