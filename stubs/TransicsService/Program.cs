// Stand-in for the Transics TX-TANGO SOAP service (SOAP 1.1, document/literal, XmlSerializer) as the Transics data
// collector calls it: Get_Drivers, Get_DriverTachoReadoutFiles and Get_VehicleTachoReadoutFiles. Listens on the
// "Url" appSetting (or the first argument; loopback only) and serves the folder of the "Folder" appSetting (or the
// second argument): drivers/ and vehicles/ hold the readout files, whose Id is their place in the order of last write
// time (then name), so a file added later gets a higher Id; drivers.txt holds one driver a line as
// TransicsId;Name;Surname;CardNumber;ValidityDate(yyyy-MM-dd, may be empty). Every call checks the Login against the
// SystemNr, Dispatcher and Password appSettings (or those given to Start); a wrong login gets an Error in the result
// and no data. Runs until Ctrl+C or the end of standard input.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using ObvoRa.TransicsDataCollectorService.TransicsService;

namespace ObvoRa.Stubs.TransicsService
{
    [ServiceContract(Namespace = "http://transics.org", Name = "ServiceSoap")]
    public interface IReadoutService
    {
        [OperationContract(Action = "http://transics.org/Get_Drivers"), XmlSerializerFormat]
        GetPersonResult Get_Drivers(Login Login, PersonSelection DriverSelection);
        [OperationContract(Action = "http://transics.org/Get_DriverTachoReadoutFiles"), XmlSerializerFormat]
        TachoReadoutResult Get_DriverTachoReadoutFiles(Login Login, DriverTachoReadoutSelection DriverTachoReadoutSelection);
        [OperationContract(Action = "http://transics.org/Get_VehicleTachoReadoutFiles"), XmlSerializerFormat]
        TachoReadoutResult Get_VehicleTachoReadoutFiles(Login Login, VehicleTachoReadoutSelection VehicleTachoReadoutSelection);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class ReadoutService : IReadoutService
    {
        private readonly string _folder, _systemNr, _dispatcher, _password;

        public ReadoutService(string folder, string systemNr, string dispatcher, string password)
        {
            _folder = folder;
            _systemNr = systemNr;
            _dispatcher = dispatcher;
            _password = password;
        }

        public GetPersonResult Get_Drivers(Login Login, PersonSelection DriverSelection)
        {
            var result = new GetPersonResult();
            if (!CheckLogin(Login, result))
                return result;
            var path = Path.Combine(_folder, "drivers.txt");
            result.Drivers = (File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                .Select(l => l.Split(';')).Where(p => p.Length >= 4 && p[0].Trim().Length > 0)
                .Select(p => new Person
                {
                    TransicsId = p[0].Trim(), Name = p[1].Trim(), Surname = p[2].Trim(), CardNumber = p[3].Trim(),
                    ValidityDate = p.Length > 4 && p[4].Trim().Length > 0 ? DateTime.ParseExact(p[4].Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture) : (DateTime?)null
                }).ToArray();
            Console.WriteLine("Get_Drivers: {0} drivers", result.Drivers.Length);
            return result;
        }

        public TachoReadoutResult Get_DriverTachoReadoutFiles(Login Login, DriverTachoReadoutSelection DriverTachoReadoutSelection)
        {
            var selection = DriverTachoReadoutSelection ?? new DriverTachoReadoutSelection();
            return GetFiles(Login, "drivers", selection.AfterId, selection.DateFrom, selection.DateTo);
        }

        public TachoReadoutResult Get_VehicleTachoReadoutFiles(Login Login, VehicleTachoReadoutSelection VehicleTachoReadoutSelection)
        {
            var selection = VehicleTachoReadoutSelection ?? new VehicleTachoReadoutSelection();
            return GetFiles(Login, "vehicles", selection.AfterId, selection.DateFrom, selection.DateTo);
        }

        private TachoReadoutResult GetFiles(Login login, string kind, long? afterId, DateTime? dateFrom, DateTime? dateTo)
        {
            var result = new TachoReadoutResult();
            if (!CheckLogin(login, result))
                return result;
            var dir = new DirectoryInfo(Path.Combine(_folder, kind));
            var files = dir.Exists ? dir.GetFiles().OrderBy(f => f.LastWriteTimeUtc).ThenBy(f => f.Name, StringComparer.Ordinal).ToList() : new List<FileInfo>();
            result.Files = files.Select((f, i) => new { File = f, Id = i + 1L })
                .Where(x => afterId == null || x.Id > afterId)
                .Where(x => (dateFrom == null || x.File.LastWriteTime >= dateFrom) && (dateTo == null || x.File.LastWriteTime <= dateTo))
                .Select(x => new TachoFile { Id = x.Id, FileName = x.File.Name, ReadoutDate = x.File.LastWriteTime, Data = File.ReadAllBytes(x.File.FullName) })
                .ToArray();
            Console.WriteLine("{0}: {1} files after Id {2}", kind, result.Files.Length, afterId);
            return result;
        }

        private bool CheckLogin(Login login, ExecutionResult result)
        {
            if (login != null && login.SystemNr.ToString(CultureInfo.InvariantCulture) == _systemNr
                && login.Dispatcher == _dispatcher && login.Password == _password)
                return true;
            Console.WriteLine("Login refused: {0}", login?.Dispatcher);
            result.Errors = new[] { new Error { Code = "LOGIN_FAILED", Message = "Invalid login: system number, dispatcher or password is wrong." } };
            return false;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Opens the stand-in (a test can call this directly); Close the host to stop it.
        /// </summary>
        public static ServiceHost Start(string url, string folder, string systemNr, string dispatcher, string password)
        {
            var uri = new Uri(url);
            if (!uri.IsLoopback)
                throw new ArgumentException("The Transics stand-in listens on loopback only: " + url);
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            var host = new ServiceHost(new ReadoutService(Path.GetFullPath(folder), systemNr, dispatcher, password));
            host.AddServiceEndpoint(typeof(IReadoutService), binding, uri);
            host.Open();
            return host;
        }

        public static int Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            var url = args.Length > 0 ? args[0] : settings["Url"];
            var folder = args.Length > 1 ? args[1] : settings["Folder"];
            var host = Start(url, folder, settings["SystemNr"], settings["Dispatcher"], settings["Password"]);
            Console.WriteLine("Transics stand-in listening on {0}, serving {1}", url, Path.GetFullPath(folder));
            // Runs until Ctrl+C or the end of standard input.
            while (Console.In.ReadLine() != null) { }
            host.Close();
            return 0;
        }
    }
}
