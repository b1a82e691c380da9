/*
 * Appends a message line to a per-user daily text file under a RodoLog folder inside the
 * configured root directory. The directory is created when missing. Any failure is logged and
 * never reaches the caller.
 */
using System;
using System.IO;
using System.Text;
using log4net;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.FileStoreDirectory;

namespace ObvoRa.DataModel.Services
{
    public class ArchiveLogService : IArchiveLogService
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(ArchiveLogService));
        private readonly Interfaces.ILoggedUserService _loggedUser;
        private readonly string _rootDirectory;

        public ArchiveLogService(IModelCreator modelCreator, Interfaces.ILoggedUserService loggedUser)
        {
            // The root path ends with a backslash, so the file name below is appended directly.
            _rootDirectory = modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>().Value + "\\RodoLog\\";
            _loggedUser = loggedUser;
        }

        public void AddMessageToLog(string message)
        {
            try
            {
                var creator = new FileStoreDirectoryCreator();

                // A null result means the directory could not be created; the message is then
                // dropped after logging.
                if (creator.CreateDirectoryIfNotExist(_rootDirectory) == null)
                {
                    _logger.Error("Nie można utworzyć ścieżki dla pliku z logami " + _rootDirectory);
                    return;
                }

                var date = DateTime.Now.Date;

                // The name holds the login, or is empty without a user, and the zero-padded day,
                // month and year. Day 5 and month 3 give "_05_03_". AppendAllLines creates a
                // missing file.
                File.AppendAllLines(
                     this._rootDirectory + $"RodoLog_{_loggedUser.GetLoggedUser()?.Login ?? ""}_{date.Day:00}_{date.Month:00}_{date.Year}.txt",
                     new[] { message },
                     Encoding.GetEncoding("Windows-1250")
                );
            }
            catch (Exception e)
            {
                _logger.Error("Wystąpił błąd podczas zapisu informacji o archiwizacji danych", e);
            }
        }
    }
}
