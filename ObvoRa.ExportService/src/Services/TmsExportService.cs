/*
 * Periodically pushes each company's trips (as delegations) and minimal-payment amounts to a
 * remote service as JSON, and records the outcome of every push in export records. Run starts a
 * loop in Process that calls ExportAllRecords, then waits the configured interval and repeats
 * until Stop is called or Run starts a newer loop. For each company the code sets the shared
 * context factory's database name, checks the database, then runs three passes per entity kind:
 * add, update and delete. The export records decide which pass an entity falls into, and
 * ProcessResult or ProcessDeleteResult rewrite them after each response.
 */
namespace ObvoRa.ExportService.Services
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using log4net;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using ObvoRa.DataAccess;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Entities.Administration;
    using ObvoRa.DataAccess.Implementation;
    using ObvoRa.ExportService.Configuration;
    using ObvoRa.IntegrationDataModel.Model;
    using ObvoRa.IntegrationDataModel.Storage;

    public class TmsExportService
    {
        /// <summary>
        /// Retry limit checked as Tries &lt;= MaxTries. A failing record keeps being picked while
        /// Tries is 0 to 3, so after the failure that lifts Tries to 4 it is left alone until its
        /// Modified value changes.
        /// </summary>
        private const int MaxTries = 3;
        /// <summary>
        /// The endpoint paths are appended to the configured TmsServiceUrl in SendRequest.
        /// </summary>
        private const string AddDelegationsAddress = "/delegations/add";
        private const string UpdateDelegationsAddress = "/delegations/update";
        private const string DeleteDelegationsAddress = "/delegations/delete";
        private const string AddMinimalPaymentAddress = "/minimalpayments/add";
        private const string UpdateMinimalPaymentAddress = "/minimalpayments/update";
        private const string DeleteMinimalPaymentAddress = "/minimalpayments/delete";

        private readonly ILog _logger = LogManager.GetLogger(typeof(TmsExportService));
        /// <summary>
        /// Set by Stop and cleared by Run. The loop in Process reads it only between iterations, so
        /// a stop takes effect after the current export and delay finish.
        /// </summary>
        private bool _stopping;
        /// <summary>
        /// Only the first call to Run waits 15 seconds before exporting. Later calls start at once.
        /// </summary>
        private bool _isFirstRun;
        /// <summary>
        /// Each Run increments this value, and every Process loop keeps the value it started with.
        /// A loop whose value no longer matches exits at its next check, so calling Run again
        /// replaces the old loop instead of running two side by side.
        /// </summary>
        private int _runGeneration;
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IAdministrationUnitOfWorkFactory _administrationUnitOfWorkFactory;
        private readonly IConfigurationReader _configurationReader;

        public TmsExportService(
            IObvoRaContextFactory contextFactory,
            IUnitOfWorkFactory unitOfWorkFactory,
            IAdministrationUnitOfWorkFactory administrationUnitOfWorkFactory,
            IConfigurationReader configurationReader)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            _administrationUnitOfWorkFactory = administrationUnitOfWorkFactory;
            _configurationReader = configurationReader;
            _isFirstRun = true;
        }

        /// <summary>
        /// The method is async void, so the caller gets control back at the first await and cannot
        /// await the export loop. Exceptions inside the loop are caught and logged in Process.
        /// </summary>
        public async void Run()
        {
            _logger.Info("Rozpoczęcie eksportu");
            if (_isFirstRun)
            {
                _isFirstRun = false;
                await Task.Delay(new TimeSpan(0, 0, 15));
            }

            // _stopping is cleared before the generation bump. A loop started earlier still ends
            // because its generation is now stale, even though the stop flag has been reset.
            _stopping = false;
            _runGeneration++;
            await Process();
        }

        public void Stop()
        {
            _stopping = true;
        }

        /// <summary>
        /// Loops forever. Every exception from a full export is logged and swallowed, so a failing
        /// run is simply retried after ExportInterval.
        /// </summary>
        private async Task Process()
        {
            var generation = _runGeneration;
            while (true)
            {
                if (_stopping || generation != _runGeneration)
                {
                    return;
                }

                try
                {
                    _logger.Info("Eksport danych...");
                    ExportAllRecords();
                }
                catch (Exception e)
                {
                    _logger.Error("Błąd: " + e);
                }

                _logger.Info($"Zakończono eksport danych. Ponowna próba za {_configurationReader.ExportInterval.TotalSeconds} sekund.");
                await Task.Delay(_configurationReader.ExportInterval);
            }
        }

        /// <summary>
        /// Each company is handled inside its own try/catch, so an exception in one company is
        /// logged and the loop moves on to the next company. Only a failure of the company query
        /// itself reaches the catch in Process.
        /// </summary>
        private void ExportAllRecords()
        {
            using (var administrationUnitOfWork = _administrationUnitOfWorkFactory.CreateNewConnection())
            {
                foreach (var company in administrationUnitOfWork.Companies.GetAll())
                {
                    try
                    {
                        // This is shared mutable state on the factory. It is assigned before the
                        // migrator check and the exports for this company, and it stays set until
                        // the next company overwrites it.
                        _contextFactory.DatabaseName = company.UniqueIdentifier;

                        _logger.Warn("Rozpoczęcie eksportu rekordów z firmy " + company.UniqueIdentifier + ".");

                        var migrator = new TachoDatabaseMigrator(company.UniqueIdentifier, _unitOfWorkFactory);
                        // Companies whose database is missing or not compatible with the model are
                        // skipped without exporting anything.
                        if (!migrator.DatabaseExists() || !migrator.IsDatabaseCompatibleWithModel())
                        {
                            _logger.Warn("Baza danych firmy " + company.UniqueIdentifier + " nie istnieje lub jest nieaktualna.");
                            continue;
                        }

                        ExportAllRecordsForCompany(company);
                    }
                    catch (Exception e)
                    {
                        _logger.Error($"Błąd podczas eksportu firmy {company.UniqueIdentifier}: " + e);
                    }
                }
            }
        }

        private void ExportAllRecordsForCompany(CompanyConfigurationEntity company)
        {
            // Minimal payments are exported before trips, and each kind opens its own unit of
            // work.
            ExportMinimalPayments(company);
            ExportTrips(company);
        }

        /// <summary>
        /// Runs three passes over trips. Add sends trips that have no positive TmsTripId and no
        /// Trip export record. Update sends trips whose record holds a different version, or is
        /// still unexported with Tries at most MaxTries. Delete sends every Trip export record
        /// whose id no longer matches any trip.
        /// </summary>
        private void ExportTrips(CompanyConfigurationEntity company)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            using (unitOfWork.SetNoTracking())
            {
                var exportedRecords = unitOfWork.ExportRecords.GetAll();

                var trips = unitOfWork.Trips.GetAll();
                // A trip that already has a positive TmsTripId is never sent through the add path,
                // even if it has no export record.
                unitOfWork.Trips.GetAll().Where(x => (x.TmsTripId.HasValue == false || x.TmsTripId <= 0) &&
                                      !exportedRecords.Any(y => y.EntityToExportId == x.TripEntityId && y.EntityToExportType == EntityType.Trip))
                    .Select(x => x.TripEntityId).ToList()
                    .ForEach(x =>
                    {
                        ExportDelegation(x, AddDelegationsAddress, true, company);
                    });

                // Example: a record exported with Modified T1 and IsExported true is skipped while
                // the trip's Modified stays T1. It is picked again once the trip's Modified
                // becomes T2.
                unitOfWork.Trips.GetAll().Where(x =>
                                      exportedRecords.Any(y => y.EntityToExportId == x.TripEntityId && y.EntityToExportType == EntityType.Trip && (y.ExportedVersion != x.Modified || y.Tries <= MaxTries && !y.IsExported)))
                    .Select(x => x.TripEntityId).ToList()
                    .ForEach(x =>
                    {
                        ExportDelegation(x, UpdateDelegationsAddress, false, company);
                    });

                var deletedRecords = unitOfWork.ExportRecords.GetAll();
                // Delete retries are not limited by Tries. A record whose delete keeps failing
                // stays in the table and is sent again on every run.
                deletedRecords.Where(x => !trips.Any(y => y.TripEntityId == x.EntityToExportId) && x.EntityToExportType == EntityType.Trip)
                    .ToList().ForEach(x =>
                    {
                        ExportDeleteRecord(x, DeleteDelegationsAddress, company);
                    });
            }
        }

        /// <summary>
        /// Works the same way as ExportTrips but over foreign-country amounts. The add pass also
        /// requires AmountToPayInHomelandCurrency &gt; 0, so entities with a zero or negative
        /// amount get no export record and are never sent.
        /// </summary>
        private void ExportMinimalPayments(CompanyConfigurationEntity company)
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            using (unitOfWork.SetNoTracking())
            {
                var exportedRecords = unitOfWork.ExportRecords.GetAll();

                var minimalPayments = unitOfWork.TimesheetForeignCountryAmountsRepository.GetAll();
                unitOfWork.TimesheetForeignCountryAmountsRepository.GetAll().Where(x =>
                                      !exportedRecords.Any(y => y.EntityToExportId == x.TimesheetForeignCountryAmountsEntityId && y.EntityToExportType == EntityType.MinimalPayment) &&
                                      x.AmountToPayInHomelandCurrency > 0)
                    .Select(x => x.TimesheetForeignCountryAmountsEntityId).ToList()
                    .ForEach(x =>
                    {
                        ExportMinimalPayment(x, AddMinimalPaymentAddress, true, company);
                    });

                unitOfWork.TimesheetForeignCountryAmountsRepository.GetAll().Where(x =>
                                           exportedRecords.Any(y => y.EntityToExportId == x.TimesheetForeignCountryAmountsEntityId &&
                                y.EntityToExportType == EntityType.MinimalPayment && (y.ExportedVersion != x.Modified || y.Tries <= MaxTries && !y.IsExported)))
                    .Select(x => x.TimesheetForeignCountryAmountsEntityId).ToList()
                    .ForEach(x =>
                    {
                        ExportMinimalPayment(x, UpdateMinimalPaymentAddress, false, company);
                    });

                var deletedRecords = unitOfWork.ExportRecords.GetAll();
                deletedRecords.Where(x => !minimalPayments.Any(y => y.TimesheetForeignCountryAmountsEntityId == x.EntityToExportId) && x.EntityToExportType == EntityType.MinimalPayment)
                    .ToList().ForEach(x =>
                    {
                        ExportDeleteRecord(x, DeleteMinimalPaymentAddress, company);
                    });
            }
        }

        /// <summary>
        /// An exception from SendRequest, such as the WebException that WebClient raises for an
        /// HTTP error status, skips saving the export record and propagates. It ends the company's
        /// export at the per-company catch, so the remaining records wait for the next run.
        /// </summary>
        private void ExportMinimalPayment(long minimalPaymentId, string endpoint, bool isNewMinimalPayment, CompanyConfigurationEntity company)
        {
            _logger.Info($"Rozpoczęcie eksportu płacy minimalnej o id = {minimalPaymentId}");

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new ForeignCountryMinimalPaymentStorage(unitOfWork);
                var minimalPayments = storage.Load(minimalPaymentId, company.CompanyName);

                // If Load returns null, the export record is neither created nor updated, so the
                // entity is selected again on the next run.
                if (minimalPayments == null)
                {
                    _logger.Info($"Rekord o id = {minimalPaymentId}" + "został usunięty");
                    return;
                }

                var requestJson = JsonConvert.SerializeObject(minimalPayments, new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                });

                // The request is sent before the export record is looked up. A failed lookup
                // therefore happens after the remote side has already received the data.
                var result = SendRequest(endpoint, requestJson);
                var exportRecord = GetOrCreateExportRecord(minimalPaymentId, EntityType.MinimalPayment, isNewMinimalPayment);
                // A null Modified is stored as DateTime.MinValue.
                ProcessResult(unitOfWork, result, exportRecord, minimalPayments.Modified ?? DateTime.MinValue);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Follows the same sequence as ExportMinimalPayment: load, serialize with camelCase
        /// property names, send, then update and commit the Trip export record.
        /// </summary>
        private void ExportDelegation(long delegationId, string endpoint, bool isNewDelegation, CompanyConfigurationEntity company)
        {
            _logger.Info($"Rozpoczęcie eksportu delegacji o id = {delegationId}");

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new DelegationStorage(unitOfWork);
                var delegation = storage.Load(delegationId, company.CompanyName);

                if (delegation == null)
                {
                    _logger.Info($"Rekord o id = {delegationId}" + "został usunięty");
                    return;
                }

                var requestJson = JsonConvert.SerializeObject(delegation, new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                });

                var result = SendRequest(endpoint, requestJson);
                var exportRecord = GetOrCreateExportRecord(delegationId, EntityType.Trip, isNewDelegation);
                ProcessResult(unitOfWork, result, exportRecord, delegation.Modified ?? DateTime.MinValue);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Sends only the company name and the id to delete. The outcome is applied by
        /// ProcessDeleteResult, which either removes the export record or keeps it with the latest
        /// error.
        /// </summary>
        private void ExportDeleteRecord(ExportRecordEntity exportRecord, string endpoint, CompanyConfigurationEntity company)
        {
            _logger.Info($"Rozpoczęcie eksportu usuniętego rekordu {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}");

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var document = new RecordToDelete();
                document.CompanyUniqueIdentifier = company.CompanyName;
                document.IdToDelete = exportRecord.EntityToExportId;

                var requestJson = JsonConvert.SerializeObject(document, new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                });

                var result = SendRequest(endpoint, requestJson);
                ProcessDeleteResult(unitOfWork, result, exportRecord);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// For new entities this returns an unsaved record whose ExportRecordEntityId is 0, which
        /// later makes SaveExportRecord call Add. For existing entities First throws when no
        /// matching record exists.
        /// </summary>
        private ExportRecordEntity GetOrCreateExportRecord(long entityId, EntityType type, bool isNewEntity)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                if (isNewEntity)
                {
                    return new ExportRecordEntity
                    {
                        EntityToExportId = entityId,
                        EntityToExportType = type,
                    };
                }

                return unitOfWork.ExportRecords.Find(x => x.EntityToExportId == entityId && x.EntityToExportType == type).First();
            }
        }

        /// <summary>
        /// WebClient.UploadString with two arguments sends a POST. A null deserialized result is
        /// treated as a failure by both result handlers.
        /// </summary>
        private OperationResult SendRequest(string endpoint, string requestJson)
        {
            var client = new WebClient();
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            client.Encoding = Encoding.UTF8;
            var endpointJson = _configurationReader.TmsServiceUrl + endpoint;

            _logger.Debug(endpointJson + " - " + requestJson);
            var response = client.UploadString(endpointJson, requestJson);
            _logger.Debug(response ?? "");
            return JsonConvert.DeserializeObject<OperationResult>(response);
        }

        /// <summary>
        /// A result other than -1 counts as success. A -1 result whose errors include a message
        /// containing "Brak dokumentu" is also accepted, so the record is dropped when the remote
        /// side reports that phrase.
        /// </summary>
        private void ProcessDeleteResult(IUnitOfWork unitOfWork, OperationResult result, ExportRecordEntity exportRecord)
        {
            if (result != null && result.Result != -1)
            {
                unitOfWork.ExportRecords.Delete(exportRecord);
                _logger.Info(
                    $"Poprawny eksport usuniętego rekordu {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}{Environment.NewLine}{result}");
            }
            else if (result?.Errors != null &&
                     result.Result == -1 &&
                     result.Errors.Any(x => x.Message != null && x.Message.Contains("Brak dokumentu")))
            {
                unitOfWork.ExportRecords.Delete(exportRecord);
                _logger.Info($"Brak rekordu do usunięcia {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}{Environment.NewLine}{result}");
            }
            else
            {
                // Only the first error is kept in LastError. When no errors are present, the
                // previous LastError stays unchanged.
                if (result?.Errors != null && result.Errors.Any())
                {
                    exportRecord.LastError = result.Errors.First().ToString();
                }

                unitOfWork.ExportRecords.Update(exportRecord);

                _logger.Error(
                    $"Wystąpił błąd podczas eksportu usuniętego rekordu {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}{Environment.NewLine}{result}");
            }
        }

        /// <summary>
        /// First resets Tries when the entity version differs from the last one recorded, then
        /// applies the result. Example: a record at Tries 2 for version T1 is sent as version T2
        /// and fails. Tries is reset to 0 and then incremented to 1, giving the new version a fresh
        /// set of retries.
        /// </summary>
        private void ProcessResult(IUnitOfWork unitOfWork, OperationResult result, ExportRecordEntity exportRecord, DateTime recordVersion)
        {
            if (exportRecord.ExportedVersion != recordVersion)
            {
                exportRecord.ExportedVersion = recordVersion;
                exportRecord.Tries = 0;
            }

            if (result != null && result.Result != -1)
            {
                exportRecord.IsExported = true;
                // Success always clears the retry counter, so a later version change or failure
                // starts counting from zero.
                exportRecord.Tries = 0;
                _logger.Info(
                    $"Poprawny eksport rekordu {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}{Environment.NewLine}{result}");
            }
            else
            {
                exportRecord.IsExported = false;
                exportRecord.Tries++;
                if (result?.Errors != null && result.Errors.Any())
                {
                    exportRecord.LastError = result.Errors.First().ToString();
                }

                _logger.Error(
                    $"Wystąpił błąd podczas eksportu rekordu {exportRecord.EntityToExportType} o id = {exportRecord.EntityToExportId}{Environment.NewLine}{result}");
            }

            SaveExportRecord(exportRecord, unitOfWork);
        }

        private void SaveExportRecord(ExportRecordEntity exportRecord, IUnitOfWork unitOfWork)
        {
            // An id of 0 marks a record created by GetOrCreateExportRecord that has never been
            // stored, so it is added. Any other id is updated.
            if (exportRecord.ExportRecordEntityId == 0)
            {
                unitOfWork.ExportRecords.Add(exportRecord);
            }
            else
            {
                unitOfWork.ExportRecords.Update(exportRecord);
            }
        }
    }
}
