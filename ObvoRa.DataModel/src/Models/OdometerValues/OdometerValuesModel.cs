/*
 * Collects odometer readings for driver cards or vehicles over a date range and merges them into
 * one list ordered by begin timestamp, then end timestamp. Driver and single-item overloads reduce
 * to the card-id or vehicle-list overload, each of which widens the range by a day on each side
 * and reads every storage through one unit of work. Card insertions and withdrawals become
 * begin-only and end-only entries, and midnight readings, reduced to one per vehicle and
 * timestamp, each give an end entry plus a next-day begin entry. Vehicles-used spans carry both
 * sides, and only the card-id overload adds driver place entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using Enumerable = System.Linq.Enumerable;

namespace ObvoRa.DataModel.Models.OdometerValues
{
    public class OdometerValuesModel : Caliburn.Micro.PropertyChangedBase, IOdometerValuesModel
    {
        /// <summary>
        /// Supplies the unit of work that each query opens and disposes; no connection is held
        /// between calls.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public OdometerValuesModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Flattens every card of every driver into its DriverCardId, so a driver with several
        /// cards contributes several ids and one with none contributes nothing.
        /// </summary>
        public List<OdometerValue> GetOdomerterValues(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var dc = drivers.SelectMany(x => x.DriverCards, (v, z) => z.DriverCardId).ToList();
            return GetOdomerterValues(dc, startDate, endDate);
        }

        public List<OdometerValue> GetOdomerterValues(List<int> drivers, DateTime startDate, DateTime endDate)
        {
            var odometerValues = new List<OdometerValue>();
            // Widening by a day lets a midnight reading from the day before startDate supply the
            // begin entry dated startDate; the result is not trimmed back, so callers may receive
            // entries up to a day outside the requested range.
            startDate = startDate.AddDays(-1);
            // AddDays on DateTime.MaxValue would throw ArgumentOutOfRangeException, so a MaxValue
            // end passes through unchanged.
            endDate = endDate < DateTime.MaxValue ? endDate.AddDays(1) : endDate;
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new VehicleOdometerValuesStorage(unitOfWork);
                var vehicleOdometerValues = storage.LoadOdometerValues(drivers, startDate, endDate);
                // The second load, with the flag set, provides the midnight readings that
                // PrepareListFromVehicleOdometerValues deduplicates and splits into end and
                // next-day begin entries.
                var vehicleMidnightOdometerValues = storage.LoadOdometerValues(drivers, startDate, endDate, true);
                odometerValues.AddRange(PrepareListFromVehicleOdometerValues(vehicleOdometerValues, vehicleMidnightOdometerValues));

                var vehiclesUsedStorage = new VehiclesUsedStorage(unitOfWork);
                var vehiclesUsed = vehiclesUsedStorage.LoadVehiclesUsed(drivers, startDate, endDate);
                // Each vehicles-used row keeps both sides of its span; rows with source
                // TachographChartInLocal already hold local times, so their date is taken
                // directly, while every other source is converted with ConvertToLocalTime first
                // and marked as coming from the card.
                odometerValues.AddRange(vehiclesUsed.Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.Source == DataAccess.Entities.VehiclesUsedSource.TachographChartInLocal ? vehicleOdometerValue.StartTime.Date : vehicleOdometerValue.StartTime.ConvertToLocalTime().Date,
                    BeginDate = vehicleOdometerValue.StartTime,
                    EndDate = vehicleOdometerValue.EndTime,
                    BeginValue = vehicleOdometerValue.OdometerBegin,
                    EndValue = vehicleOdometerValue.OdometerEnd,
                    DistanceFromChart = vehicleOdometerValue.DistanceFromTachographChart,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.VehicleUsed,
                    Source = vehicleOdometerValue.Source == DataAccess.Entities.VehiclesUsedSource.TachographChartInLocal ? OdometerValueSource.TachographChart : OdometerValueSource.Card
                }));
                
                // Place entries are loaded only in this card-based overload; the vehicle overload
                // has no equivalent step.
                var driverPlacesStorage = new DriverPlacesStorage(unitOfWork);
                var driverPlaces = driverPlacesStorage.Load(drivers, startDate, endDate);
                foreach (var driverPlace in driverPlaces)
                {
                    // A Begin entry fills only the begin side and any other entry type only the
                    // end side, both stamped with the place's EndTime; the day is taken from
                    // EndTime without ConvertToLocalTime, and Source keeps its default.
                    if (driverPlace.EntryType == DriverPlace.PlaceEntryType.Begin)
                    {
                        odometerValues.Add(new OdometerValue
                        {
                            OdometerDate = driverPlace.EndTime.Date,
                            BeginDate = driverPlace.EndTime,
                            BeginValue = driverPlace.OdometerValue,
                            DriverCardNumber = driverPlace.DriverCardNumber,
                            DriverCardId = driverPlace.DriverCardId,
                            Type = OdometerValueType.Place
                        });
                    }
                    else
                    {
                        odometerValues.Add(new OdometerValue
                        {
                            OdometerDate = driverPlace.EndTime.Date,
                            EndDate = driverPlace.EndTime,
                            EndValue = driverPlace.OdometerValue,
                            DriverCardNumber = driverPlace.DriverCardNumber,
                            DriverCardId = driverPlace.DriverCardId,
                            Type = OdometerValueType.Place
                        });
                    }
                }
            }
            // Nullable ordering puts entries with no BeginDate first, so end-only entries, sorted
            // by EndDate, precede all begin-carrying entries: a withdrawal at 08:00 lands before
            // an insertion at 07:00. OrderBy is stable, so ties keep insertion order.
            return odometerValues.OrderBy(r => r.BeginDate).ThenBy(r => r.EndDate).ToList();
        }

        public List<OdometerValue> GetOdomerterValues(Driver driver, DateTime startDate, DateTime endDate)
        {
            return GetOdomerterValues(new List<Driver> { driver }, startDate, endDate);
        }

        public List<OdometerValue> GetOdomerterValues(Containers.Vehicle.Vehicle vehicle, DateTime startDate, DateTime endDate)
        {
            return GetOdomerterValues(new List<Containers.Vehicle.Vehicle> { vehicle }, startDate, endDate);
        }

        /// <summary>
        /// Same pipeline as the card-id overload, keyed by vehicles instead of cards and without
        /// driver place entries.
        /// </summary>
        public List<OdometerValue> GetOdomerterValues(List<Containers.Vehicle.Vehicle> vehicles, DateTime startDate, DateTime endDate)
        {
            var odometerValues = new List<OdometerValue>();
            startDate = startDate.AddDays(-1);
            endDate = endDate < DateTime.MaxValue? endDate.AddDays(1): endDate;
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new VehicleOdometerValuesStorage(unitOfWork);
                var vehicleOdometerValues = storage.LoadOdometerValues(vehicles, startDate, endDate);
                var vehicleMidnightOdometerValues = storage.LoadOdometerValues(vehicles, startDate, endDate, true);
                odometerValues.AddRange(PrepareListFromVehicleOdometerValues(vehicleOdometerValues, vehicleMidnightOdometerValues));

                var vehiclesUsedStorage = new VehiclesUsedStorage(unitOfWork);
                var vehiclesUsed = vehiclesUsedStorage.LoadVehiclesUsed(vehicles, startDate, endDate);
                odometerValues.AddRange(vehiclesUsed.Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.Source == DataAccess.Entities.VehiclesUsedSource.TachographChartInLocal ? vehicleOdometerValue.StartTime.Date : vehicleOdometerValue.StartTime.ConvertToLocalTime().Date,
                    BeginDate = vehicleOdometerValue.StartTime,
                    EndDate = vehicleOdometerValue.EndTime,
                    BeginValue = vehicleOdometerValue.OdometerBegin,
                    EndValue = vehicleOdometerValue.OdometerEnd,
                    DistanceFromChart = vehicleOdometerValue.DistanceFromTachographChart,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.VehicleUsed,
                    Source = vehicleOdometerValue.Source == DataAccess.Entities.VehiclesUsedSource.TachographChartInLocal ? OdometerValueSource.TachographChart : OdometerValueSource.Card
                }));
            }
            return odometerValues.OrderBy(r => r.BeginDate).ThenBy(r => r.EndDate).ToList();
        }

        /// <summary>
        /// Turns raw vehicle rows into begin-only and end-only entries: insertions give begins,
        /// withdrawals give ends, and each distinct midnight reading gives one of each.
        /// </summary>
        private List<OdometerValue> PrepareListFromVehicleOdometerValues(List<VehicleOdometerValue> odometerValues, List<VehicleOdometerValue> midnightOdometerValues)
        {
            var odometerValuesList = new List<OdometerValue>();
            // DriverCardId > 0 drops rows with no card (null compares false) or with id 0, and
            // workshop cards are excluded. Both the reading and its timestamp must be present, so
            // a row may yield an insertion entry, a withdrawal entry, both or neither.
            odometerValuesList.AddRange(odometerValues.Where(x=>x.DriverCardId>0 && !x.DriverCardNumber.IsWorkshopCard && x.OdometerInsertionValue!=null && x.CardInsertionDate!=null)
                .Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.CardInsertionDate.Value.Date,
                    BeginDate = vehicleOdometerValue.CardInsertionDate,
                    BeginValue = vehicleOdometerValue.OdometerInsertionValue,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.VehicleOdometer
                }));
            odometerValuesList.AddRange(odometerValues.Where(x => x.DriverCardId > 0 && !x.DriverCardNumber.IsWorkshopCard && x.OdometerWithdrawalValue != null && x.CardWithdrawalDate != null)
                .Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.CardWithdrawalDate.Value.Date,
                    EndDate = vehicleOdometerValue.CardWithdrawalDate,
                    EndValue = vehicleOdometerValue.OdometerWithdrawalValue,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.VehicleOdometer
                }));
            
            // Midnight rows are kept when they have no card or a non-workshop card with a positive
            // id; the short-circuit means DriverCardNumber is only read when the card id is
            // positive.
            var vehicleOdometerValues = GetMidnightDistinctOdometerValues(midnightOdometerValues.Where(x => x.DriverCardId == null || (x.DriverCardId > 0 && !x.DriverCardNumber.IsWorkshopCard)).ToList());
            // The same reading opens the following day: for a MidnightDate on day D, the begin
            // entry is dated and timestamped 00:00 of D+1.
            odometerValuesList.AddRange(vehicleOdometerValues
                .Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.MidnightDate.AddDays(1).Date,
                    BeginDate = vehicleOdometerValue.MidnightDate.AddDays(1).Date,
                    BeginValue = vehicleOdometerValue.OdometerMidnightValue,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.Midnight
                }));
            // The closing entry keeps the full MidnightDate timestamp, while the opening entry
            // above is truncated to midnight.
            odometerValuesList.AddRange(vehicleOdometerValues
                .Select(vehicleOdometerValue => new OdometerValue
                {
                    OdometerDate = vehicleOdometerValue.MidnightDate.Date,
                    EndDate = vehicleOdometerValue.MidnightDate,
                    EndValue = vehicleOdometerValue.OdometerMidnightValue,
                    VehicleIdentificationId = vehicleOdometerValue.VehicleIdentificationId,
                    VehicleRegistrationNumber = vehicleOdometerValue.VehicleRegistrationNumber,
                    DriverCardId = vehicleOdometerValue.DriverCardId,
                    DriverCardNumber = vehicleOdometerValue.DriverCardNumber,
                    Type = OdometerValueType.Midnight
                }));
            return odometerValuesList;
        }

        /// <summary>
        /// Keeps one midnight row per vehicle and exact MidnightDate, preferring the highest
        /// OdometerMidnightValue; rows for the same vehicle and timestamp with 1000 and 1200 reduce
        /// to the 1200 row.
        /// </summary>
        private List<VehicleOdometerValue> GetMidnightDistinctOdometerValues(List<VehicleOdometerValue> midnightOdometerValues)
        {
            var dict = new Dictionary<int, Dictionary<DateTime, VehicleOdometerValue>>();
            foreach (var midnightOdometerValue in midnightOdometerValues)
            {
                // A null vehicle id is keyed as 0, so rows without a vehicle are grouped together,
                // and with any vehicle whose id is 0.
                if (!dict.ContainsKey(midnightOdometerValue.VehicleIdentificationId ?? 0))
                    dict[midnightOdometerValue.VehicleIdentificationId ?? 0] = new Dictionary<DateTime, VehicleOdometerValue>();
                var vehicle = dict[midnightOdometerValue.VehicleIdentificationId ?? 0];
                // Lifted comparison on int? is false when either value is null, so a stored row
                // with a null value is never replaced and a null newcomer never replaces. On equal
                // values the first row seen stays.
                if (!vehicle.ContainsKey(midnightOdometerValue.MidnightDate) || vehicle[midnightOdometerValue.MidnightDate].OdometerMidnightValue < midnightOdometerValue.OdometerMidnightValue)
                {
                    vehicle[midnightOdometerValue.MidnightDate] = midnightOdometerValue;
                }
            }
            // Flattens all vehicles and sorts by MidnightDate only; rows from different vehicles
            // at the same timestamp keep dictionary enumeration order.
            return dict.Values.SelectMany(x => x.Values).OrderBy(x => x.MidnightDate).ToList();
        }


    }
}
