// Stand-in for the TMS (transport management system) that ObvoRa.ExportService exports to. Listens on the "Url"
// appSetting (or the first argument; loopback only) and takes JSON documents as the export service posts them:
// POST /minimalpayments/add|update|delete (TmsForeignCountryMinimalPayment, RecordToDelete) and
// POST /delegations/add|update|delete (TmsDelegation, RecordToDelete). Each document is checked, kept per company and
// id, and written to <kind>.json in the "Folder" appSetting (or the second argument); GET /minimalpayments and
// GET /delegations list what is kept. Every POST is answered with an OperationResult: Result is the id (or the
// number of deleted documents), or -1 with the errors when the document is refused: an add of an id already kept,
// an update or delete of an id not kept ("Brak dokumentu ..."), or an invalid document. Runs until Ctrl+C or the end
// of standard input.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using ObvoRa.IntegrationDataModel.Model;

namespace ObvoRa.Stubs.TmsService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Url"];
            var folder = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["Folder"];
            using (new TmsServer(url, folder))
            {
                Console.WriteLine("TMS stand-in listening on " + url + ", documents in " + Path.GetFullPath(folder));
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }
    }

    public class TmsServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _folder;
        private readonly Dictionary<string, Dictionary<string, string>> _documents = new Dictionary<string, Dictionary<string, string>>();

        public TmsServer(string url, string folder)
        {
            var prefix = url.EndsWith("/") ? url : url + "/";
            var host = new Uri(prefix).Host;
            if (host != "localhost" && !(IPAddress.TryParse(host, out var address) && IPAddress.IsLoopback(address)))
                throw new ArgumentException("The TMS stand-in listens on loopback only: " + url);
            _folder = folder;
            Directory.CreateDirectory(folder);
            foreach (var kind in new[] { "minimalpayments", "delegations" })
            {
                var file = Path.Combine(folder, kind + ".json");
                _documents[kind] = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true, Name = "TMS " + prefix }.Start();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { if (_listener.IsListening) continue; return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var status = 200;
            string answer;
            try
            {
                var parts = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant().Split('/');
                Dictionary<string, string> documents;
                if (parts.Length < 1 || !_documents.TryGetValue(parts[0], out documents))
                {
                    status = 404;
                    answer = "";
                }
                else if (context.Request.HttpMethod == "GET" && parts.Length == 1)
                {
                    lock (_documents) answer = "[" + string.Join(",", documents.Values) + "]";
                }
                else if (context.Request.HttpMethod == "POST" && parts.Length == 2 && new[] { "add", "update", "delete" }.Contains(parts[1]))
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    Console.WriteLine("POST " + context.Request.Url.AbsolutePath + " " + body);
                    answer = JsonConvert.SerializeObject(Receive(parts[0], parts[1], body));
                }
                else
                {
                    status = 405;
                    answer = "";
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                status = 500;
                answer = "";
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private OperationResult Receive(string kind, string action, string body)
        {
            var result = new OperationResult();
            BaseModel document;
            long id;
            try
            {
                if (action == "delete")
                {
                    var record = JsonConvert.DeserializeObject<RecordToDelete>(body);
                    document = record;
                    id = record?.IdToDelete ?? 0;
                }
                else if (kind == "delegations")
                {
                    var delegation = JsonConvert.DeserializeObject<TmsDelegation>(body);
                    document = delegation;
                    id = delegation?.DelegationId ?? 0;
                    if (delegation != null && delegation.DriverId <= 0) result.Errors.Add(new OperationError { Field = "DriverId", Message = "Nieprawidłowy identyfikator kierowcy" });
                    if (delegation != null && delegation.FinishDate <= delegation.StartDate) result.Errors.Add(new OperationError { Field = "FinishDate", Message = "Data końca delegacji musi być większa od daty początku" });
                }
                else
                {
                    var payment = JsonConvert.DeserializeObject<TmsForeignCountryMinimalPayment>(body);
                    document = payment;
                    id = payment?.ForeignCountryMinimalPaymentId ?? 0;
                    if (payment != null && payment.DriverId <= 0) result.Errors.Add(new OperationError { Field = "DriverId", Message = "Nieprawidłowy identyfikator kierowcy" });
                    if (payment != null && string.IsNullOrEmpty(payment.ForeignCountry)) result.Errors.Add(new OperationError { Field = "ForeignCountry", Message = "Brak kraju płacy minimalnej" });
                    if (payment != null && payment.MonthLastDay < payment.MonthFirstDay) result.Errors.Add(new OperationError { Field = "MonthLastDay", Message = "Nieprawidłowy okres płacy minimalnej" });
                    if (payment != null && payment.AmountToPay < 0) result.Errors.Add(new OperationError { Field = "AmountToPay", Message = "Kwota do zapłaty nie może być ujemna" });
                }
            }
            catch (JsonException e)
            {
                result.Errors.Add(new OperationError { Message = "Nieprawidłowy dokument: " + e.Message });
                result.Result = -1;
                return result;
            }

            if (document == null || string.IsNullOrEmpty(document.CompanyUniqueIdentifier))
                result.Errors.Add(new OperationError { Field = "CompanyUniqueIdentifier", Message = "Brak identyfikatora firmy" });
            if (id <= 0)
                result.Errors.Add(new OperationError { Message = "Nieprawidłowy identyfikator dokumentu" });
            if (result.Errors.Any())
            {
                result.Result = -1;
                return result;
            }

            var key = document.CompanyUniqueIdentifier + "/" + id;
            lock (_documents)
            {
                var documents = _documents[kind];
                if (action == "add" && documents.ContainsKey(key))
                    result.Errors.Add(new OperationError { Message = $"Dokument o id = {id} już istnieje" });
                else if (action != "add" && !documents.ContainsKey(key))
                    result.Errors.Add(new OperationError { Message = $"Brak dokumentu o id = {id}" });
                if (result.Errors.Any())
                {
                    result.Result = -1;
                    return result;
                }

                if (action == "delete")
                    documents.Remove(key);
                else
                    documents[key] = body;
                File.WriteAllText(Path.Combine(_folder, kind + ".json"), JsonConvert.SerializeObject(documents, Formatting.Indented));
                result.Result = action == "delete" ? 1 : id;
            }
            return result;
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
