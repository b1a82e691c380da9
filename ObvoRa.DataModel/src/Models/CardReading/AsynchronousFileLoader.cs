/*
 * Reads a list of card files one at a time and turns each into a DriverLarge, a VehicleLarge or
 * both, after signature and structure checks. Load runs the loop, tries every file with a
 * driver-card reader and a vehicle-card reader, and passes what it gets to LoadDriver or
 * LoadVehicle. Those two methods attach file metadata, day counts and activity ranges to the
 * file's ReadFilesInfo. The NotifyProgress overloads report each status change through
 * ReadFilesEvent, and DriverLoadedEvent and VehicleLoadedEvent carry the finished objects. All
 * events are raised synchronously on the thread running Load, and another thread can stop the loop
 * through TerminateLoading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.Signature;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class AsynchronousFileLoader
    {
        public log4net.ILog Logger { get; set; }

        private readonly IVehicleSpeedLoader _vehicleSpeedLoader;
        private readonly IApplicationInfo _applicationInfo;

        /// <summary>
        /// Backing field for TerminateLoading; it is read and written only under _propertyLock.
        /// </summary>
        private bool _terminateLoading;
        private readonly object _propertyLock = new object();

        /// <summary>
        /// applicationInfo may be null, in which case both signature validators are built with 100
        /// in place of the application's license number.
        /// </summary>
        public AsynchronousFileLoader(IVehicleSpeedLoader vehicleSpeedLoader, IApplicationInfo applicationInfo = null)
        {
            Logger = log4net.LogManager.GetLogger(GetType());
            _vehicleSpeedLoader = vehicleSpeedLoader;
            _applicationInfo = applicationInfo;
        }
        /// <summary>
        /// Lets another thread ask Load to stop. Load checks the flag only before a file is read
        /// and again after it has been parsed, so work already past the second check for a file is
        /// not interrupted.
        /// </summary>
        public bool TerminateLoading
        {
            get
            {
                lock (_propertyLock)
                {
                    return _terminateLoading;
                }
            }
            set
            {
                lock (_propertyLock)
                {
                    _terminateLoading = value;
                }
            }
        }

        /// <summary>
        /// Becomes true at the first notification that carries a warning payload, one of the four
        /// error statuses, or a non-empty structure-warning list. Nothing in this class sets it
        /// back to false, so it spans every Load call on this instance.
        /// </summary>
        public bool FileErrorOrWarningExists { get; private set; }

        /// <summary>
        /// Processes the paths in list order. A file's exceptions are logged and reported with a
        /// matching status, and the loop goes on to the next path. retrieveActivities may be null
        /// and is passed through to LoadDriver.
        /// </summary>
        public void Load(List<string> fileToLoadPaths,
            Func<Driver, List<DriverActivity>> retrieveActivities)
        {
            // Both readers are created once and reused for every file in the list.
            var driverCardSigned = new CardReader<DriverCard>();
            var vehicleCardSigned = new CardReader<VehicleCard>();

            int fileToLoadCount = fileToLoadPaths.Count;
            for (int i = 0; i < fileToLoadCount; i++)
            {
                var toLoadFilePath = fileToLoadPaths[i];

                // Each file gets its own payload, and FilesAlreadyReadCount is the zero-based
                // index, so three files report 0/3, 1/3 and 2/3. Every notification for this file
                // reuses this object, so fields set by an earlier notification are still present
                // in later ones.
                var eventPayload = new ReadFilesInfo { File = toLoadFilePath, FilesAlreadyReadCount = i, FilesToReadCount = fileToLoadCount };

                // This first check runs before anything is read. It reports Terminated for the
                // file that would have been next and leaves Load.
                if (TerminateLoading)
                {
                    NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.Terminated);
                    return;
                }

                try
                {
                    NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.Begin);

                    // A null path is reported as FileError. The continue inside the try still
                    // moves the loop to the next index.
                    if (toLoadFilePath == null)
                    {
                        NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.FileError);
                        continue;
                    }

                    // Every file is parsed with both readers, and a null result is treated as "not
                    // this card type".
                    var driverCard = driverCardSigned.GetData(toLoadFilePath, false);
                    var vehicleCard = vehicleCardSigned.GetData(toLoadFilePath, false);

                    if (driverCard == null && vehicleCard == null)
                    {
                        NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.FileStructureError);
                        continue;
                    }

                    // This second check comes after parsing but before validation and events. The
                    // break ends the loop just as the return above does.
                    if (TerminateLoading)
                    {
                        NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.Terminated);
                        break;
                    }

                    DriverLarge drv = null;
                    VehicleLarge veh = null;

                    if (driverCard != null)
                    {
                        // If driver parsing yields no object, the file is read again as a vehicle
                        // card with the second GetData argument set to true. The vehicle branch
                        // below therefore runs even when the first vehicle read returned null.
                        drv = LoadDriver(driverCard, eventPayload, toLoadFilePath, retrieveActivities);
                        if (drv == null)
                        {
                            vehicleCard = vehicleCardSigned.GetData(toLoadFilePath, true);
                        }
                    }
                    // A file that yields both card types is loaded both ways, and each way sends
                    // its own End notification and loaded event.
                    if (vehicleCard != null)
                    {
                        veh = LoadVehicle(vehicleCard, eventPayload, toLoadFilePath);
                    }

                    // A card was read but neither loader returned an object, and no exception was
                    // thrown, so the status is reported here.
                    if (drv == null && veh == null)
                    {
                        NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.CardStructureError);
                    }
                }
                catch (IncorrectCertificateException exc)
                {
                    LogException(exc, toLoadFilePath);
                    // The cast selects the general Exception overload of NotifyProgress, so the
                    // error text is the plain exception message with no parse-object prefix.
                    NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.CertificateError, (Exception)exc);
                }
                catch (FileParseException exc)
                {
                    LogException(exc, toLoadFilePath);
                    // Resolves to the FileParseException overload, which prefixes the message with
                    // the name of exc.ParseObject.
                    NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.CardStructureError, exc);
                }
                catch (Exception exc)
                {
                    LogException(exc, toLoadFilePath);
                    // Any other exception type, including one raised while reading file metadata
                    // or from a progress handler, is reported as FileStructureError.
                    NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.FileStructureError, exc);
                }
            }
        }

        /// <summary>
        /// Validates, parses and, on success, fills a DriverCardFile before raising End and then
        /// DriverLoadedEvent. When the parser yields no driver it returns null after only the
        /// InProgress notification, and Load then retries the file as a vehicle card.
        /// </summary>
        private DriverLarge LoadDriver(DriverCard driverCard, ReadFilesInfo eventPayload, string toLoadFilePath,
            Func<Driver, List<DriverActivity>> retrieveActivities)
        {
            var driverCardValidatorSigned = new DriverCardSignatureValidator(_applicationInfo?.LicenseNumber ?? 100);
            var driverCardSigned = driverCardValidatorSigned.CreateDriverCardSigned(driverCard);

            var fileStructureValidator = new DriverCardStructValidator();
            // Structure is checked on the content that passed signature validation, with the raw
            // card passed alongside.
            var driverStructWarnings = fileStructureValidator.ValidateFile(
                driverCardSigned.DriverCardValidSignatureContetnOnly, driverCard);
            // The verify report and warnings stay on the shared payload, so the later End
            // notification still carries them.
            NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.InProgress, driverCardSigned.VerifyReport,
                driverStructWarnings);

            var parserFactory = new DriverFromCardParser();
            // Only the content that passed signature validation is parsed.
            var drv = parserFactory.GetData(driverCardSigned.DriverCardValidSignatureContetnOnly);

            if (drv == null)
            {
                return null;
            }

            var driverCardFileInfo = CardFileInfoReader.GetInfo<DriverCardFile>(toLoadFilePath);
            driverCardFileInfo.SetRelatedDriver(drv.Driver.CardNumber, 0);
            var dateInFileNameParser = new DriverCardFileNameParser();
            // The download time comes from the file name. The previous download time is the latest
            // entry in the card's download history, or null if any link in that chain is null.
            driverCardFileInfo.DownloadTime = dateInFileNameParser.ParseLastCardDownloadDate(toLoadFilePath);
            driverCardFileInfo.PreviousDownloadTime = GetPreviousDownloadTime(drv.Driver);
            driverCardFileInfo.Days = drv.Driver.LastValidDriverCard.DaysInFile;
            // The list the callback returns is not used here, and ActivityDays is read only after
            // the callback has run.
            if (retrieveActivities != null)
            {
                retrieveActivities(drv.Driver);
            }
            driverCardFileInfo.ActivityDays = drv.Driver.LastValidDriverCard.ActivityDays;

            // FileInformation is the same object as driverCardFileInfo, so the activity times
            // below are written onto it.
            eventPayload.FileInformation = driverCardFileInfo;
            eventPayload.FileInformation.FirstActivityTime = GetFirstActivity(drv.DriverActivities);
            eventPayload.FileInformation.LastActivityTime = GetLastActivity(drv.DriverActivities);
            // First() throws on an empty DriverCards collection, and Load then reports the file as
            // FileStructureError. The extension call below may move cardData's download date
            // forward in place.
            var cardData = drv.Driver.DriverCards.First();
            DriverCardActualize.ActualizeDownloadDateWithFileNameBasedDateIfNecessary(cardData, toLoadFilePath);
            driverCardFileInfo.CardExpirationDate = cardData.CardValidTo;
            driverCardFileInfo.CardValidFrom = cardData.CardValidFrom;

            // End is sent before DriverLoadedEvent, so progress listeners see the file complete
            // first.
            NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.End);

            OnDriverLoadedEvent(drv, eventPayload.FileInformation as DriverCardFile);

            return drv;
        }

        /// <summary>
        /// Follows the same steps as LoadDriver with one difference: the InProgress notification
        /// also carries card report details and is sent before the null check. As a result, an
        /// unparsed vehicle card still reports its verify report, warnings and details.
        /// </summary>
        private VehicleLarge LoadVehicle(VehicleCard vehicleCard, ReadFilesInfo eventPayload, string toLoadFilePath)
        {
            var vehicleCardValidatorSigned = new VehicleCardSignatureValidator(_applicationInfo?.LicenseNumber ?? 100);
            var vehicleCardSigned = vehicleCardValidatorSigned.CreateVehicleCardSigned(vehicleCard);

            var fileStructureValidator = new VehicleCardStructValidator();
            var vehicleStructWarnings =
                fileStructureValidator.ValidateFile(vehicleCardSigned.VehicleCardValidSignatureContetnOnly, vehicleCard);

            var parserFactory = new VehicleFromCardParserFactory();
            // The parser is chosen from the card itself and then run on the signature-validated
            // content.
            var vehicleParser = parserFactory.GetParser(vehicleCard);
            var veh = vehicleParser.GetData(vehicleCardSigned.VehicleCardValidSignatureContetnOnly);
            var creator = CardReportDetailsCreatorFactory.Create(vehicleCard, _vehicleSpeedLoader);
            NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.InProgress, vehicleCardSigned.VerifyReport,
                vehicleStructWarnings, creator.Create(vehicleCard));

            if (veh == null)
            {
                return null;
            }

            var fileInfo = CardFileInfoReader.GetInfo<VehicleCardFile>(toLoadFilePath);
            fileInfo.SetRelatedVehicleIdentification(veh.Vehicle.RegistrationNumber, 0);
            // Both download times come from the last vehicle identification record rather than
            // from the file name.
            fileInfo.DownloadTime = veh.Vehicle.LastVehicleIdentification.EquipmentCurrentDateTime;
            fileInfo.PreviousDownloadTime = veh.Vehicle.LastVehicleIdentification.PreviousDownloadDate;
            int days = veh.Vehicle.Days;
            // A one-day file whose last activity has EndTime equal to DateTime.MaxValue counts as
            // 0 days, while a one-day file with any other last EndTime stays at 1. Last() is
            // evaluated only when Days is 1, and it throws if DriverActivities is empty.
            if (veh.Vehicle.Days == 1 && veh.DriverActivities.Last().EndTime == DateTime.MaxValue)
            {
                days = 0;
            }
            // Only availability, work and driving count toward ActivityDays.
            var activities = veh.DriverActivities
                .Where(a => a.Type == DriverActivity.ActivityTypes.Availability
                            || a.Type == DriverActivity.ActivityTypes.Work
                            || a.Type == DriverActivity.ActivityTypes.Driving)
                .ToList();
            // Collects the distinct calendar dates of each activity's StartTime. An activity
            // running from 23:00 on day D to 01:00 on day D+1 adds only day D, and driving at
            // 08:00 plus work at 17:00 on one day add a single date.
            var activityDates = new List<DateTime>();
            foreach (var activity in activities)
            {
                var activityDate = new DateTime(activity.StartTime.Year, activity.StartTime.Month, activity.StartTime.Day);
                if (!activityDates.Contains(activityDate))
                {
                    activityDates.Add(activityDate);
                }
            }
            fileInfo.Days = days;
            fileInfo.ActivityDays = activityDates.Count;

            eventPayload.FileInformation = fileInfo;
            eventPayload.FileInformation.FirstActivityTime = GetFirstActivity(veh.DriverActivities);
            eventPayload.FileInformation.LastActivityTime = GetLastActivity(veh.DriverActivities);
            NotifyProgress(eventPayload, ReadFilesInfo.ReadFileStatus.End);

            OnVehicleLoadedEvent(veh, eventPayload.FileInformation as VehicleCardFile);

            return veh;
        }

        private DateTime? GetPreviousDownloadTime(Driver driver)
        {
            return driver?.LastValidDriverCard?.CardDownloadHistory?.Max();
        }

        /// <summary>
        /// These helpers take the StartTime of the first and the last list entry, so the result
        /// depends on list order, and the "last" time is the start of the final activity, not its
        /// end. A null or empty list gives null.
        /// </summary>
        private DateTime? GetFirstActivity(List<RelatedDriverActivity> driverActivities)
        {
            if (driverActivities != null && driverActivities.Any())
            {
                return driverActivities.First().StartTime;
            }
            return null;
        }

        private DateTime? GetLastActivity(List<RelatedDriverActivity> driverActivities)
        {
            if (driverActivities != null && driverActivities.Any())
            {
                return driverActivities.Last().StartTime;
            }
            return null;
        }

        private DateTime? GetFirstActivity(List<VehicleSourceDriverActivity> vehicleActivities)
        {
            if (vehicleActivities != null && vehicleActivities.Any())
            {
                return vehicleActivities.First().StartTime;
            }
            return null;
        }

        private DateTime? GetLastActivity(List<VehicleSourceDriverActivity> vehicleActivities)
        {
            if (vehicleActivities != null && vehicleActivities.Any())
            {
                return vehicleActivities.Last().StartTime;
            }
            return null;
        }

        public class ReadFilesEventArgs : EventArgs
        {
            public ReadFilesInfo EventInfo { get; set; }
        }

        /// <summary>
        /// Raised for every status change of every file, always with the same ReadFilesInfo
        /// instance for all events of one file.
        /// </summary>
        public event EventHandler<ReadFilesEventArgs> ReadFilesEvent;

        public class DriverLoadedEventArgs : EventArgs
        {
            public DriverLarge Driver { get; set; }
            public DriverCardFile FileInformation { get; set; }
        }

        public event EventHandler<DriverLoadedEventArgs> DriverLoadedEvent;

        public class VehicleLoadedEventArgs : EventArgs
        {
            public VehicleLarge Vehicle { get; set; }
            public VehicleCardFile FileInformation { get; set; }
        }

        public event EventHandler<VehicleLoadedEventArgs> VehicleLoadedEvent;

        /// <summary>
        /// Error tracking runs before Status is assigned. IsWarning() therefore sees the payload as
        /// the previous notification left it, while the new status is judged from the argument.
        /// </summary>
        private void NotifyProgress(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status)
        {
            ProcessErrorsAndWarnings(eventPayload, status, null);
            eventPayload.Status = status;
            OnReadFilesEvent(eventPayload);
        }

        /// <summary>
        /// Used only by LoadVehicle, to attach card report details as well.
        /// </summary>
        private void NotifyProgress(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status, CardSignatureVerifyReport verifyReport,
            FileStructureWarnings fileStructureWarnings, CardReportDetails cardDetails)
        {
            ProcessErrorsAndWarnings(eventPayload, status, fileStructureWarnings);
            eventPayload.CardDetails = cardDetails;
            eventPayload.Status = status;
            eventPayload.VerifyReport = verifyReport;
            eventPayload.FileWarnings = fileStructureWarnings;
            OnReadFilesEvent(eventPayload);
        }

        private void NotifyProgress(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status, CardSignatureVerifyReport verifyReport,
            FileStructureWarnings fileStructureWarnings)
        {
            ProcessErrorsAndWarnings(eventPayload, status, fileStructureWarnings);
            eventPayload.Status = status;
            eventPayload.VerifyReport = verifyReport;
            eventPayload.FileWarnings = fileStructureWarnings;
            OnReadFilesEvent(eventPayload);
        }

        /// <summary>
        /// Error receives the message, and ErrorDetails receives the full ToString() text,
        /// including the stack trace.
        /// </summary>
        private void NotifyProgress(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status, Exception exc)
        {
            ProcessErrorsAndWarnings(eventPayload, status, null);
            eventPayload.Status = status;
            eventPayload.Error = exc.Message;
            eventPayload.ErrorDetails = exc.ToString();
            OnReadFilesEvent(eventPayload);
        }

        private void NotifyProgress(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status, FileParseException exc)
        {
            ProcessErrorsAndWarnings(eventPayload, status, null);
            eventPayload.Status = status;
            eventPayload.Error = exc.ParseObject.Name + ": " + exc.Message;
            eventPayload.ErrorDetails = exc.ToString();
            OnReadFilesEvent(eventPayload);
        }

        /// <summary>
        /// For example, InProgress with an empty warning list and no warning payload leaves the
        /// flag unchanged, while FileError or a single structure warning sets it.
        /// </summary>
        private void ProcessErrorsAndWarnings(ReadFilesInfo eventPayload, ReadFilesInfo.ReadFileStatus status, FileStructureWarnings fileStructureWarnings)
        {
            if (eventPayload.IsWarning())
            {
                FileErrorOrWarningExists = true;
            }
            else
            {
                if (status == ReadFilesInfo.ReadFileStatus.CardStructureError
                    || status == ReadFilesInfo.ReadFileStatus.CertificateError
                    || status == ReadFilesInfo.ReadFileStatus.FileError
                    || status == ReadFilesInfo.ReadFileStatus.FileStructureError)
                {
                    FileErrorOrWarningExists = true;
                }
                else
                {
                    if (fileStructureWarnings != null)
                    {
                        if (fileStructureWarnings.Warnings.Any())
                        {
                            FileErrorOrWarningExists = true;
                        }
                    }
                }
            }
        }

        private void OnReadFilesEvent(ReadFilesInfo eventInfo)
        {
            // Handlers run before NotifyProgress returns. An exception from a handler called
            // inside Load's try block goes to that block's catch clauses.
            ReadFilesEvent?.Invoke(this, new ReadFilesEventArgs { EventInfo = eventInfo });
        }

        private void OnDriverLoadedEvent(DriverLarge driver, DriverCardFile fileInformation)
        {
            DriverLoadedEvent?.Invoke(this, new DriverLoadedEventArgs { Driver = driver, FileInformation = fileInformation });
        }

        private void OnVehicleLoadedEvent(VehicleLarge vehicle, VehicleCardFile fileInformation)
        {
            VehicleLoadedEvent?.Invoke(this, new VehicleLoadedEventArgs { Vehicle = vehicle, FileInformation = fileInformation });
        }

        private void LogException(Exception exc, string filePath)
        {
            Logger.Error($"Wyjątek podczas wczytywania pliku: {filePath}", exc);            
        }
    }
}
