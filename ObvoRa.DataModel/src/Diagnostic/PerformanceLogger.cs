/*
 * Measures how long user operations take and appends one semicolon-separated row per finished
 * operation to a CSV file named by user and day. StartTask stores a pending entry keyed by the
 * task kind, and EndTask completes it with end time, duration, company and merged details, writes
 * it and removes it, so EndTask must follow StartTask for the same task kind. Only one pending
 * entry per task kind exists, and a second StartTask before EndTask replaces the first. Both calls
 * do nothing when the licensed feature is off, the pending map is guarded by a lock, and write
 * errors are logged rather than thrown.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.FileStoreDirectory;

namespace ObvoRa.DataModel.Diagnostic
{
    public class PerformanceLogger : IPerformanceLogger
    {
        /// <summary>
        /// Keys for pending entries; each member has a Polish label in ConvertTaskToString.
        /// </summary>
        public enum Tasks
        {
            ImportDddFiles,
            ProcessDddFiles,
            SaveDddFiles,
            SaveChart,
            EditChart,
            ReadChart,
            ScanChart,
            CreateTrip,
            CreateGroupTrip,
            EditTrip,
            CalculateTimesheet,
            SaveTimesheet,
            AddNewContract,
            AddAnnex,
            EditContract,
            GenerateReport,
            CheckReport,
            Logout,
            Login,
            UpdateDatabase,
            BackupDatabase
        }

        /// <summary>
        /// One CSV row, filled in two stages: StartTask sets the task, comment, period, drivers and
        /// begin time, and EndTask adds end time, duration, company and file name.
        /// </summary>
        private class PerformanceLog
        {
            public Tasks TaskId { get; set; }
            public DateTime Begin { get; set; }
            public DateTime End { get; set; }
            public TimeSpan Duration { get; set; }
            public string CompanyId { get; set; }
            public string DriverIds { get; set; }
            public string Comment { get; set; }
            public string Period { get; set; }
            public string FileName { get; set; }

            public override string ToString()
            {
                // Columns follow the header order written by CreateFileIfNotExists; hours are
                // total hours, so 26 h 5 min 3.007 s prints as 26:05:03.7 because milliseconds are
                // not padded, and the trailing newline makes each append one row.
                return $@"{ConvertTaskToString(TaskId)};{Begin.ToString("dd-MM-yyyy HH:mm:ss")};{End.ToString("dd-MM-yyyy HH:mm:ss")};{(int)Duration.TotalHours:00}:{Duration.Minutes:00}:{Duration.Seconds:00}.{Duration.Milliseconds};{CompanyId};{DriverIds};{Comment};{Period};{FileName}{Environment.NewLine}";
            }

            /// <summary>
            /// Any value not listed falls to the generic unknown-operation label.
            /// </summary>
            private string ConvertTaskToString(Tasks task)
            {
                switch (task)
                {
                    case Tasks.ImportDddFiles: return "Import plików DDD";
                    case Tasks.ProcessDddFiles: return "Przetwarzanie plików DDD";
                    case Tasks.SaveDddFiles: return "Zapis plików DDD";
                    case Tasks.SaveChart: return "Zapis tarczki tachografowej";
                    case Tasks.EditChart: return "Edycja tarczki tachografowej";
                    case Tasks.ReadChart: return "Wczytywanie tarczek tachografowych";
                    case Tasks.ScanChart: return "Skanowanie tarczek";
                    case Tasks.CreateTrip: return "Tworzenie delegacji";
                    case Tasks.CreateGroupTrip: return "Grupowe tworzenie delegacji";
                    case Tasks.EditTrip: return "Edycja delegacji";
                    case Tasks.CalculateTimesheet: return "Przeliczanie ewidencji";
                    case Tasks.SaveTimesheet: return "Zapis ewidencji";
                    case Tasks.AddNewContract: return "Dodanie nowej umowy";
                    case Tasks.AddAnnex: return "Dodanie aneksu";
                    case Tasks.EditContract: return "Edycja umowy";
                    case Tasks.GenerateReport: return "Tworzenie raportu";
                    case Tasks.CheckReport: return "Weryfikacja raportu";
                    case Tasks.Logout: return "Wylogowanie z aplikacji";
                    case Tasks.Login: return "Logowanie do aplikacji";
                    case Tasks.UpdateDatabase:return "Aktualizacja bazy danych";
                    case Tasks.BackupDatabase:return "Tworzenie backupu bazy danych";
                    default: return "Nieznana operacja";
                }
            }
        }

        /// <summary>
        /// At most one pending entry per task kind; read and changed only under _synch.
        /// </summary>
        private readonly Dictionary<Tasks, PerformanceLog> _entries;
        private readonly Interfaces.ILoggedUserService _loggedUser;
        private readonly string _rootDirectory;
        /// <summary>
        /// Fixed at construction from the license check, so a later license change is not seen by
        /// this instance.
        /// </summary>
        private readonly bool _isEnabled;
        private readonly object _synch = new object();
        private readonly ILog _logger = LogManager.GetLogger(typeof(PerformanceLogger));

        public PerformanceLogger(Interfaces.ILoggedUserService loggedUser, IModelCreator modelCreator, ILicenseVerifierService licenseVerifierService)
        {
            _entries = new Dictionary<Tasks, PerformanceLog>();
            _loggedUser = loggedUser;
            _isEnabled = licenseVerifierService.CheckLicense(ProductFeature.PerformanceLog);
            // The trailing backslash lets WriteToFile append the file name directly.
            _rootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>().Value + @"\PerformanceLog\";
        }

        /// <summary>
        /// Overwrites any pending entry for the same task kind, so overlapping runs of one kind are
        /// measured from the latest start; null driver ids become an empty string.
        /// </summary>
        public void StartTask(Tasks task, string comment = "", string period = "", List<string> driverIds = null)
        {
            if (!_isEnabled)
            {
                return;
            }

            lock (_synch)
            {
                _entries[task] = new PerformanceLog
                {
                    TaskId = task,
                    Comment = comment,
                    Period = period,
                    DriverIds = driverIds != null ? string.Join(", ", driverIds) : string.Empty,
                    Begin = DateTime.Now
                };
            }
        }

        /// <summary>
        /// With no pending entry (never started, already ended, or disabled logging) nothing is
        /// written.
        /// </summary>
        public void EndTask(Tasks task, string comment = "", string login = "", string fileName = "", List<string> driverIds = null)
        {
            if (!_isEnabled)
            {
                return;
            }

            lock (_synch)
            {
                if (!_entries.ContainsKey(task))
                {
                    return;
                }

                _entries[task].End = DateTime.Now;
                // Both times come from local DateTime.Now, so the duration is wall-clock time
                // between the two calls.
                _entries[task].Duration = _entries[task].End - _entries[task].Begin;
                // Company is read at the end of the task; a missing user service or company gives
                // an empty column.
                _entries[task].CompanyId = _loggedUser?.GetCompany()?.UniqueIdentifier ?? string.Empty;

                // Driver ids passed here replace those given at start; null keeps the start value.
                if (driverIds != null)
                {
                    _entries[task].DriverIds = string.Join(", ", driverIds);
                }
                // Comments are joined: start "A" and end "B" give "A - B"; empty start and end "B"
                // give "B".
                if (!string.IsNullOrEmpty(comment))
                {
                    if (!string.IsNullOrEmpty(_entries[task].Comment))
                    {
                        _entries[task].Comment += " - ";
                    }
                    _entries[task].Comment += comment;
                }
                if (!string.IsNullOrEmpty(fileName))
                {
                    _entries[task].FileName = fileName;
                }

                // Writing inside the lock keeps appends from concurrent EndTask calls on this
                // instance from interleaving; the entry is removed even if the write failed,
                // because WriteToFile swallows errors.
                WriteToFile(_entries[task], login);
                _entries.Remove(task);
            }
        }

        /// <summary>
        /// The logged-in user's login wins and the login argument is used only when no user is
        /// logged in; day and month are zero-padded, so day 5 of month 3 gives "_05_03_" in the
        /// name.
        /// </summary>
        private void WriteToFile(PerformanceLog operation, string login)
        {
            try
            {
                var fileManager = new FileStoreDirectoryCreator();
                // Without the directory the row is dropped after logging the error.
                if (fileManager.CreateDirectoryIfNotExist(_rootDirectory) == null)
                {
                    _logger.Error(@"Nie można utworzyć ścieżki dla pliku z logami " + _rootDirectory);
                    return;
                }

                // The file date is taken at write time, so a task spanning midnight lands in the
                // file of the day it ended.
                var date = DateTime.Now.Date;
                var fileName = _rootDirectory + $@"PerformanceLog_{(_loggedUser.GetLoggedUser()?.Login ?? login)}_{date.Day:00}_{date.Month:00}_{date.Year}.csv";

                // The header must exist before the first row is appended.
                CreateFileIfNotExists(fileName);

                File.AppendAllText(fileName, operation.ToString(), Encoding.GetEncoding("Windows-1250"));            
            }
            catch (Exception e)
            {
                _logger.Error(@"Wystąpił błąd podczas zapisu informacji o wydajności", e);
            }
        }

        /// <summary>
        /// Writes the header row only when the file is missing, in the same encoding as the rows.
        /// </summary>
        private void CreateFileIfNotExists(string fileName)
        {
            if (File.Exists(fileName))
            {
                return;
            }

            File.AppendAllText(fileName, @"OPERACJA;POCZATEK;KONIEC;CZAS TRWANIA;FIRMA;KIEROWCY;SZCZEGÓŁY;ZAKRES;NAZWA PLIKU" + Environment.NewLine, Encoding.GetEncoding("Windows-1250")); 
        }
    }
}
