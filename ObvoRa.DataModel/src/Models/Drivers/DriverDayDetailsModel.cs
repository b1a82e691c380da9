/*
 * Builds a per-driver, per-day print model from tachograph-style driver activities and odometer
 * readings over a date range. GetPrintModel is the entry point. For each driver and each day it
 * loads that day's activities, limits them to vehicles accepted by an ActiveVehiclesModel, and
 * adds one row with the day's start and end times and its time totals. FillWithVehicles then adds
 * odometer readings to per-vehicle rows, matching readings to drivers by card number. Last,
 * FillDaysWithNoVehicleWithEmptyOne gives every day that still has no rows a placeholder row.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.OdometerValues;
using ObvoRa.DataModel.Models.Vehicles;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverDayDetailsModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly DateTime _startTime;
        private readonly DateTime _endTime;
        /// <summary>
        /// Drivers whose odometer readings and card numbers are used by FillWithVehicles; this can
        /// differ from the list passed to GetPrintModel, and readings for drivers not in that list
        /// are dropped.
        /// </summary>
        private readonly List<Driver> _drivers;
        /// <summary>
        /// Passed to ActiveVehiclesModel and checked again in FillWithVehicles, so readings from
        /// inactive vehicles are skipped when it is true.
        /// </summary>
        private readonly bool _onlyForActiveVehicles;

        public DriverDayDetailsModel(DateTime startTime, DateTime endTime, List<Driver> drivers, bool onlyForActiveVehicles, IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;

            _startTime = startTime;
            _endTime = endTime;
            _drivers = drivers;
            _onlyForActiveVehicles = onlyForActiveVehicles;
        }

        public List<DriverPrintModel> GetPrintModel(List<Driver> drivers)
        {
            // A single instance is shared by the activity loading and the odometer pass, so both
            // apply the same vehicle filter.
            var activeVehiclesModel = new ActiveVehiclesModel(_unitOfWorkFactory, _onlyForActiveVehicles);
            var driverPrintModelByDriver = new Dictionary<Driver, DriverPrintModel>();

            foreach (var driver in drivers)
            {
                var driverPrintModel = new DriverPrintModel { Driver = driver };

                // Steps one day at a time from _startTime up to and including _endTime, keeping
                // _startTime's time of day on every step.
                for (var currentTime = _startTime; currentTime <= _endTime; currentTime = currentTime.AddDays(1))
                {
                    var dayActivities = GetActivitiesForDay(driver, currentTime, activeVehiclesModel);
                    var dayDetails = driverPrintModel.GetDetailsForDay(currentTime);

                    // The first activity that has a non-empty registration alias supplies the
                    // vehicle for the day's first row; with none, the row gets VehicleId 0 and an
                    // empty registration number.
                    var faevi = dayActivities.FirstOrDefault(a => !string.IsNullOrEmpty(a.VehicleRegistrationNumber?.AliasOfRegistrationNumber));
                    var vechielRNum = string.Empty;
                    if (faevi != null)
                    {
                        if (!string.IsNullOrEmpty(faevi.VehicleRegistrationNumber?.AliasOfRegistrationNumber))
                        {
                            // Spaces are stripped, so "AB 123" becomes "AB123".
                            vechielRNum = faevi.VehicleRegistrationNumber?.AliasOfRegistrationNumber.Replace(" ", "");
                        }
                    }

                    var firstDayVehicleDetails = new VehicleDayDetailsDriverRow()
                    {
                        DayDate = currentTime,
                        VehicleId = faevi != null ? faevi.VehicleIdentificationId : 0,
                        VehicleRegistrationNumber = vechielRNum,
                    };
                    // The row is added even when the day has no activities, so every day in the
                    // range gets at least this row.
                    dayDetails.VehiclesDetails.Add(firstDayVehicleDetails);

                    var firstWorkActivity = GetFirstWorkActivityForDay(dayActivities);
                    var lastWorkActivity = GetLastWorkActivityForDay(dayActivities);
                    firstDayVehicleDetails.StartTime = GetDayStartTimeFromActivity(firstWorkActivity);
                    firstDayVehicleDetails.EndTime = GetDayEndTimeFromActivity(lastWorkActivity);

                    // Everything outside the span from first work start to last work end is cut
                    // away, so rest before the first work and after the last work is not counted
                    // as break time.
                    dayActivities = FitActivitiesToDayRange(dayActivities, firstWorkActivity, lastWorkActivity);
                    firstDayVehicleDetails.DrivingTime = GetDrivingTime(dayActivities);
                    firstDayVehicleDetails.OtherWorkTime = GetOtherWorkTime(dayActivities);
                    firstDayVehicleDetails.AvailabilityTime = GetAvailabilityTime(dayActivities);
                    firstDayVehicleDetails.BreakTime = GetBreakTime(dayActivities);

                    // WorkTime includes break time. For example, work 08:00–12:00, rest
                    // 12:00–12:45 and driving 12:45–17:00 give 4:00 + 4:15 + 0:45 = 9:00.
                    firstDayVehicleDetails.WorkTime = firstDayVehicleDetails.DrivingTime + firstDayVehicleDetails.OtherWorkTime + firstDayVehicleDetails.AvailabilityTime + firstDayVehicleDetails.BreakTime;
                }
                driverPrintModelByDriver[driver] = driverPrintModel;
            }

            FillWithVehicles(driverPrintModelByDriver, activeVehiclesModel);
            FillDaysWithNoVehicleWithEmptyOne(driverPrintModelByDriver.Values.ToList());
            return driverPrintModelByDriver.Values.ToList();
        }

        /// <summary>
        /// Odometer readings whose begin or end time falls in the range are added to the matching
        /// driver's day and vehicle. A card-replacement reading puts both its begin and end values
        /// on the day of its begin time, while other readings put the end value on the day of its
        /// end time.
        /// </summary>
        private void FillWithVehicles(Dictionary<Driver, DriverPrintModel> driverPrintModelByDriver, ActiveVehiclesModel activeVehiclesModel)
        {
            var odometerValues = LoadOdometerValues();
            var driversByCardNumber = GetDriversByCardNumber();

            foreach (var odometerValue in odometerValues)
            {
                if (odometerValue.VehicleIdentificationId == null || odometerValue.DriverCardNumber == null)
                {
                    continue;
                }
                var vehicle = activeVehiclesModel.GetVehicle(odometerValue.VehicleIdentificationId ?? 0);
                if (vehicle is null)
                {
                    continue;
                }
                if (_onlyForActiveVehicles && !vehicle.IsActive)
                {
                    continue;
                }

                // A card-sourced reading with no distance covered adds nothing and is skipped.
                if (odometerValue.EndValue == odometerValue.BeginValue && odometerValue.Source == OdometerValueSource.Card)
                    continue;
                if (odometerValue.EndValue == 0xffffff)
                {
                    continue;
                }
                if (!driversByCardNumber.TryGetValue(odometerValue.DriverCardNumber, out var driver))
                {
                    continue;
                }
                if (!driverPrintModelByDriver.TryGetValue(driver, out var driverPrintModel))
                {
                    continue;
                }

                if (odometerValue.BeginDate != null && odometerValue.BeginValue != null)
                {
                    // The range check compares the stored BeginDate with _startTime and _endTime,
                    // while the day is chosen from BeginDate's local-time date.
                    if (odometerValue.BeginDate < _startTime || odometerValue.BeginDate > _endTime)
                    {

                    }
                    else
                    {
                        var beginLocalTime = odometerValue.BeginDate.Value.ConvertToLocalTime().Date;
                        var dayDetails = driverPrintModel.GetDetailsForDay(beginLocalTime);
                        var vehicleDetails = dayDetails.GetDetailsForVehicle(vehicle);
                        // The registration number is always overwritten with the one of the
                        // vehicle looked up by identification id.
                        vehicleDetails.VehicleRegistrationNumber = vehicle.RegistrationNumber.Value;
                        vehicleDetails.OdometerValues.Add(new OdometerValueDetails
                        {
                            Date = odometerValue.BeginDate.Value,
                            Value = odometerValue.BeginValue.Value,
                            IsBeginValue = true,
                            Type = odometerValue.Type,
                            DistanceFromChart = odometerValue.DistanceFromChart
                        });

                        if (odometerValue.Type == OdometerValueType.CardReplacement)
                        {
                            if (odometerValue.EndDate != null && odometerValue.EndValue != null)
                            {
                                vehicleDetails.OdometerValues.Add(new OdometerValueDetails
                                {
                                    Date = odometerValue.EndDate.Value,
                                    Value = odometerValue.EndValue.Value,
                                    IsBeginValue = false,
                                    Type = odometerValue.Type,
                                });
                            }
                        }
                    }
                }

                // Card-replacement end values were already added with the begin value, so only
                // other types add their end value here.
                if (odometerValue.Type != OdometerValueType.CardReplacement)
                {
                    if (odometerValue.EndDate != null && odometerValue.EndValue != null)
                    {
                        if (odometerValue.EndDate < _startTime || odometerValue.EndDate > _endTime)
                        {

                        }
                        else
                        {
                            var eneLocalTime = odometerValue.EndDate.Value.ConvertToLocalTime().Date;
                            var dayDetails = driverPrintModel.GetDetailsForDay(eneLocalTime);
                            var vehicleDetails = dayDetails.GetDetailsForVehicle(vehicle);
                            vehicleDetails.VehicleRegistrationNumber = vehicle.RegistrationNumber.Value;
                            vehicleDetails.OdometerValues.Add(new OdometerValueDetails
                            {
                                Date = odometerValue.EndDate.Value,
                                Value = odometerValue.EndValue.Value,
                                IsBeginValue = false,
                                Type = odometerValue.Type,
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Days that ended up with no vehicle rows get a single row showing "-" so they still
        /// appear in the printout.
        /// </summary>
        private void FillDaysWithNoVehicleWithEmptyOne(List<DriverPrintModel> printModels)
        {
            foreach (var driverPrintModel in printModels)
            {
                foreach (var dayDetails in driverPrintModel.DayDetails)
                {
                    if (!dayDetails.VehiclesDetails.Any())
                    {
                        dayDetails.VehiclesDetails.Add(new VehicleDayDetailsDriverRow
                        {
                            VehicleRegistrationNumber = "-"
                        });
                    }
                }
            }

        }

        private Vehicle LoadVehicle(VehicleRegistrationNumber registrationNumber)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleStorage = new VehicleStorage(connection);
                return vehicleStorage.Load(registrationNumber);
            }
        }
        /// <summary>
        /// Loads the activities from the given local time up to 23:59:00 of the same date,
        /// converted to universal time and cut at both borders. The result is then limited to
        /// accepted vehicles. A driver with DriverId 0 gets an empty list without any load.
        /// </summary>
        private List<DriverActivity> GetActivitiesForDay(Driver driver, DateTime date, ActiveVehiclesModel activeVehiclesModel)
        {
            if (driver.DriverId.Value == 0)
            {
                return new List<DriverActivity>();
            }

            var dayEnd = new DateTime(date.Year, date.Month, date.Day, 23, 59, 0);

            var dayActivities = _activitiesLoader.LoadActivities(driver, date.ConvertToUniversalTime(), dayEnd.ConvertToUniversalTime(), true)
                .ToList()
                .SortedListGetEventsBetweenCutAtBorder(date.ConvertToUniversalTime(), dayEnd.ConvertToUniversalTime());

            return activeVehiclesModel.GetActivitiesForActiveVehicles(dayActivities);
        }
        private List<DriverActivity> FitActivitiesToDayRange(List<DriverActivity> dayActivities, DriverActivity firstWorkActivity, DriverActivity lastWorkActivity)
        {
            if (firstWorkActivity == null || lastWorkActivity == null)
            {
                return new List<DriverActivity>();
            }

            return dayActivities.SortedListGetEventsBetweenCutAtBorder(firstWorkActivity.StartTime, lastWorkActivity.EndTime);
        }
        /// <summary>
        /// Takes the first matching activity in list order, so the result depends on the loaded
        /// list being ordered by start time.
        /// </summary>
        private DriverActivity GetFirstWorkActivityForDay(List<DriverActivity> dayActivities)
        {
            return dayActivities.FirstOrDefault(x => x.Type == DriverActivity.ActivityTypes.Work || x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Availability);
        }
        private DriverActivity GetLastWorkActivityForDay(List<DriverActivity> dayActivities)
        {
            // Sorts explicitly by start and then end, both descending, so among activities with
            // the same start the one ending last wins.
            return dayActivities.OrderByDescending(x => x.StartTime).ThenByDescending(x => x.EndTime).FirstOrDefault(x => x.Type == DriverActivity.ActivityTypes.Work || x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Availability);
        }
        private TimeSpan GetDayStartTimeFromActivity(DriverActivity firstWorkActivity)
        {
            if (firstWorkActivity == null)
            {
                // Minus one hour is returned when there is no work activity; no hour and minute
                // pair from a real activity gives a negative value.
                return new TimeSpan(-1, 0, 0);
            }
            var localDate = firstWorkActivity.StartTime.ConvertToLocalTime();
            // Seconds are dropped, so 07:41:59 local becomes 07:41.
            return new TimeSpan(localDate.Hour, localDate.Minute, 0);
        }
        private TimeSpan GetDayEndTimeFromActivity(DriverActivity lastWorkActivity)
        {
            if (lastWorkActivity == null)
            {
                return new TimeSpan(-1, 0, 0);
            }
            var localDate = lastWorkActivity.EndTime.ConvertToLocalTime();
            return new TimeSpan(localDate.Hour, localDate.Minute, 0);
        }
        private TimeSpan GetDrivingTime(List<DriverActivity> dayActivities)
        {
            // The empty check only short-cuts the result; Aggregate over an empty sequence would
            // also give zero.
            if (!dayActivities.Any())
                return TimeSpan.Zero;
            return dayActivities
                .Where(x => x.Type == DriverActivity.ActivityTypes.Driving)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }
        private TimeSpan GetOtherWorkTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
                return TimeSpan.Zero;
            return dayActivities
                .Where(x => x.Type == DriverActivity.ActivityTypes.Work)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }
        private TimeSpan GetAvailabilityTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
                return TimeSpan.Zero;
            return dayActivities
                .Where(x => x.Type == DriverActivity.ActivityTypes.Availability)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }
        private TimeSpan GetBreakTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
                return TimeSpan.Zero;
            return dayActivities
                .Where(x => (x.Type == DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.ActivityTypes.NoData) && x.Duration < new TimeSpan(9, 0, 0))
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }
        private Dictionary<DriverCardNumber, Driver> GetDriversByCardNumber()
        {
            var result = new Dictionary<DriverCardNumber, Driver>();
            foreach (var driver in _drivers)
            {
                foreach (var driverCard in driver.DriverCards)
                {
                    // Each card of each driver maps to that driver; if two drivers share a card
                    // number, the later one in _drivers wins.
                    result[driverCard.CardNumber] = driver;
                }
            }
            return result;
        }
        private List<OdometerValue> LoadOdometerValues()
        {
            var result = new List<OdometerValue>();
            foreach (var driver in _drivers)
            {
                // A new OdometerValuesModel is created for each driver, and all readings are
                // collected into one flat list in driver order.
                var odometerValuesModel = new OdometerValuesModel(_unitOfWorkFactory);
                result.AddRange(odometerValuesModel.GetOdomerterValues(driver, _startTime, _endTime));
            }
            return result;
        }
    }
}
