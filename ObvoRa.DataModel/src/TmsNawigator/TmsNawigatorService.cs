/*
 * Fetches a vehicle's border crossings from an external JSON service over HTTP and turns them into
 * GpsData country-stay entries, which callers later pass to Save. GetVehicleBorders posts the
 * vehicle id, date range and company name, then ConvertOutput maps each crossing to a country.
 * ConvertOutput splits each crossing by the VehiclesUsed records found for its moment, skips
 * entries already stored, and takes each leave date from the following crossing. The result is
 * sorted, and any still-open stored entry for the preceding crossing counter is closed and put in
 * front. Each database helper opens its own connection through the factory for the current thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;
using log4net;
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.TmsNawigator;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.TmsNawigator
{
    public class TmsNawigatorService : ITmsNawigatorService
    {
        private readonly ILog _logger = LogManager.GetLogger(typeof(TmsNawigatorService));

        private readonly IModelCreator _modelCreator;
        private readonly ILoggedUserService _loggedUserService;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TmsNawigatorService(IModelCreator modelCreator, 
            ILoggedUserService loggedUserService, 
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            _modelCreator = modelCreator;
            _loggedUserService = loggedUserService;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Dates go out as "yyyy.MM.dd HH:mm:ss" strings. Any exception inside the try, including
        /// from conversion and its database lookups, is logged with the request payload and turns
        /// into a null result.
        /// </summary>
        public List<GpsData> GetVehicleBorders(Vehicle vehicle, DateTime startDate, DateTime endDate, bool isMinimalWages)
        {
            // The configured value is used directly as the address the request is posted to.
            var configuration = _modelCreator.Create<TmsNavigatorServiceAddressConfiguration>();

            // Building and serializing the input happen before the try block, so failures here
            // propagate instead of yielding null.
            var input = new VehicleBordersInput
            {
                IdVehicle = vehicle.VehicleId.Value.ToString(),
                DateFrom = startDate.ToString("yyyy.MM.dd HH:mm:ss"),
                DateTo = endDate.ToString("yyyy.MM.dd HH:mm:ss"),
                IdCompany = _loggedUserService.GetCompany().CompanyName
            };

            string jsonData = JsonConvert.SerializeObject(input);

            _logger.Debug("Import granic z systemu TMS Nawigator " + configuration.Value + " dla parametrów " + jsonData);

            try
            {
                using (var webClient = new WebClient())
                {
                    webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
                    webClient.Encoding = System.Text.Encoding.UTF8;

                    // UploadString sends the JSON body as a POST and returns the reply text.
                    var response = webClient.UploadString(configuration.Value, jsonData);

                    _logger.Debug("Odpowiedź z systemu TMS Nawigator " + response);

                    var convertedResponse = JsonConvert.DeserializeObject<List<VehicleBordersOutput>>(response);

                    return ConvertOutput(convertedResponse, vehicle, isMinimalWages);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Wystąpił błąd podczas importu granic z systemu TMS Nawigator " + configuration.Value + " dla parametrów " + jsonData, ex);

                return null;
            }
        }

        /// <summary>
        /// One connection serves every vehicle, and Commit runs once, only after all borders and
        /// import dates are written.
        /// </summary>
        public void Save(ObservableCollection<LoadedVehicleBorders> importedVehiclesBorders)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                foreach (var loadedVehicleBorders in importedVehiclesBorders)
                {
                    // Storages are created per vehicle because the import-information storage is
                    // bound to a single vehicle.
                    var gpsDataStorage = new GpsDataStorage(connection);
                    var importInformationStorage = new VehicleImportInformationStorage(connection, loadedVehicleBorders.Vehicle);

                    gpsDataStorage.AddOrUpdateVehicleBorders(loadedVehicleBorders.Borders, new GpsDataForNawigatorComparer());

                    importInformationStorage.SetLastImportDate(loadedVehicleBorders.ImportDate);
                }

                ((IManagedUnitOfWork)connection).Commit();
            }
        }

        /// <summary>
        /// Relies on the reply's order: each crossing's leave date is the next element's crossing
        /// date. A skipped crossing still ends the stay before it, because the earlier element's
        /// nextBorder is that skipped crossing.
        /// </summary>
        private List<GpsData> ConvertOutput(List<VehicleBordersOutput> output, Vehicle vehicle, bool isMinimalWages)
        {
            var countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);

            var gpsDataList = new List<GpsData>();

            for (int i = 0; i < output.Count(); i++)
            {
                var border = output[i];
                // The last crossing has no successor, so its entries stay in progress.
                var nextBorder = i + 1 < output.Count() ? output[i + 1] : null;

                int code = NationalityCodesConverter.GetNationalityCodeFromCountryIsoSymbol(border.CountryTo);
                // A code of -1 or above 49 is logged and skipped. For example, an unknown symbol
                // yielding -1 produces no entry for that crossing.
                if (code == -1 || code > 49)
                {
                    _logger.ErrorFormat("Import granic z TMS Nawigator - brak kraju o symbolu {0}", border.CountryTo);
                    continue;
                }

                // Parsed with the invariant culture. A reply in any other format throws here, and
                // the caller returns null.
                var localBorderCrossingDate = DateTime.ParseExact(
                    border.BorderCrossingDate,
                    "yyyy.MM.dd HH:mm:ss",
                    CultureInfo.InvariantCulture);

                // The converted date is used only to look up who was in the vehicle. The GpsData
                // entries keep the parsed, unconverted time.
                var borderCrossingDate = localBorderCrossingDate.ConvertToUniversalTime();
                var vehicleUsedForBorder = GetVehicleUsedForBorder(vehicle, borderCrossingDate);
                // With no VehiclesUsed records, one entry is made without a driver.
                if (vehicleUsedForBorder.Any() == false)
                {
                    CreateGpsEntry(
                        vehicle,
                        localBorderCrossingDate,
                        countriesDictionary.GetCountryByCode(code),
                        null,
                        border,
                        nextBorder,
                        isMinimalWages,
                        gpsDataList);

                    continue;
                }

                // Each record gets its own entry, so two drivers in the vehicle at that moment
                // give two entries with the same dates.
                foreach (var vehicleUsed in vehicleUsedForBorder)
                {
                    CreateGpsEntry(
                        vehicle, 
                        localBorderCrossingDate, 
                        countriesDictionary.GetCountryByCode(code), 
                        vehicleUsed, 
                        border, 
                        nextBorder, 
                        isMinimalWages,
                        gpsDataList);
                }
            }

            // Sorting puts the earliest arrival first, and TryMergeWithLastBorderCrossing treats
            // that element as the start of the imported run.
            gpsDataList = gpsDataList.OrderBy(x => x.ArriveDate).ThenBy(y => y.LeaveDate).ToList();

            TryMergeWithLastBorderCrossing(gpsDataList);

            return gpsDataList;
        }

        /// <summary>
        /// Skips a crossing already stored for the same vehicle, driver, arrive date and counter.
        /// Otherwise it adds an entry that stays in progress until a following crossing supplies
        /// its leave date.
        /// </summary>
        private void CreateGpsEntry(
            Vehicle vehicle,
            DateTime borderCrossingDate,
            Country country,
            VehiclesUsed currentVehiclesUsed,
            VehicleBordersOutput border,
            VehicleBordersOutput nextBorder,
            bool isMinimalWages,
            List<GpsData> result)
        {
            var driverForBorder = GetDriverForBorder(currentVehiclesUsed);

            if (GpsDataExists(
                    vehicle,
                    driverForBorder,
                    borderCrossingDate,
                    border.BorderCrossingCounter))
            {
                return;
            }

            var gpsData = new GpsData
            {
                Vehicle = vehicle,
                ArriveDate = borderCrossingDate,
                BorderCrossingCounter = border.BorderCrossingCounter,
                IsTransit = border.Transit,
                Country = country.Name,
                InProgress = true,
                Driver = driverForBorder,
                IsMinimalWages = isMinimalWages
            };

            if (nextBorder != null)
            {
                // The leave date is parsed like the arrive date, so both are in the same
                // unconverted time.
                gpsData.LeaveDate = DateTime.ParseExact(
                    nextBorder.BorderCrossingDate,
                    "yyyy.MM.dd HH:mm:ss",
                    CultureInfo.InvariantCulture);

                gpsData.InProgress = false;
            }

            result.Add(gpsData);
        }

        private List<VehiclesUsed> GetVehicleUsedForBorder(Vehicle vehicle, DateTime borderCrossing)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehiclesUsedStorage = new VehiclesUsedStorage(connection);

                var vehiclesUsed = vehiclesUsedStorage.GetVehiclesUsedForDate(vehicle, borderCrossing);

                if (vehiclesUsed == null)
                {
                    return null;
                }
                
                return vehiclesUsed;
            }
        }

        /// <summary>
        /// Returns null when there is no record or no card number. Otherwise it loads the driver by
        /// that single card number.
        /// </summary>
        private Driver GetDriverForBorder(VehiclesUsed vehiclesUsed)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                if (vehiclesUsed == null || vehiclesUsed.DriverCardNumber == null)
                {
                    return null;
                }

                var driverStorage = new DriverStorage(connection);
                
                return driverStorage.Load(new List<DriverCardNumber>() {vehiclesUsed.DriverCardNumber});
            }
        }

        /// <summary>
        /// Example: if the earliest new entry has counter 5, stored entries with counter 4 that are
        /// still in progress get LeaveDate set to its ArriveDate and are marked finished. An empty
        /// list, or a counter of 1 or less, changes nothing.
        /// </summary>
        private void TryMergeWithLastBorderCrossing(List<GpsData> convertedGpsData)
        {
            var firstBorderCrossing = convertedGpsData.FirstOrDefault();
            if (firstBorderCrossing == null)
            {
                return;
            }

            if (firstBorderCrossing.BorderCrossingCounter - 1 <= 0)
            {
                return;
            }

            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var serviceGpsDataStorage = new GpsDataStorage(connection);

                var lastCrossing = serviceGpsDataStorage
                    .LoadByCrossingNumber(firstBorderCrossing.Vehicle.VehicleId.Value, firstBorderCrossing.BorderCrossingCounter - 1)
                    .Where(x => x.InProgress);

                foreach (var lastBorder in lastCrossing)
                {
                    lastBorder.LeaveDate = firstBorderCrossing.ArriveDate;
                    lastBorder.InProgress = false;

                    // Prepending lets Save write the closed entries together with the new ones.
                    // Several matches end up in reverse of load order.
                    convertedGpsData.Insert(0, lastBorder);
                }
            }
        }

        /// <summary>
        /// Checks storage only, not entries already built in the current run.
        /// </summary>
        private bool GpsDataExists(Vehicle vehicle, Driver driver, DateTime arriveDate, int crossingCounter)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new GpsDataStorage(connection);

                return storage.EntryExists(vehicle, driver, arriveDate, crossingCounter);
            }
        }

        /// <summary>
        /// Serialized as-is into the request body. Date fields carry the service's "yyyy.MM.dd
        /// HH:mm:ss" text.
        /// </summary>
        public class VehicleBordersInput
        {
            public string IdVehicle { get; set; }
            public string DateFrom { get; set; }
            public string DateTo { get; set; }
            public string IdCompany { get; set; }
        }

        /// <summary>
        /// CountryTo is the ISO symbol converted to a national code. CountryFrom, IdBorder and
        /// IdVehicleObvoRa are not read by this class.
        /// </summary>
        public class VehicleBordersOutput
        {
            public int BorderCrossingCounter { get; set; }
            public string BorderCrossingDate { get; set; }
            public string CountryFrom { get; set; }
            public string CountryTo { get; set; }
            public int IdBorder { get; set; }
            public int IdVehicleObvoRa { get; set; }
            public bool Transit { get; set; }
        }
    }
}
