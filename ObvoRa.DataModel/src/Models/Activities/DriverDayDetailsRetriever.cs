/*
 * Builds per-driver, per-day work summaries for a date range, one model per driver, each holding
 * day entries with one row per vehicle. GetDayDetails loads every driver's activities once for the
 * whole range, then slices them day by day. From each slice it derives the start and end of work,
 * the time spent in each activity type, a crew flag and created/modified stamps. It then attaches
 * odometer readings to vehicle rows in the same day entries. Last, it gives any day entry still
 * without a row a placeholder row. The vehicle step must run before the placeholder step, or days
 * that only have odometer data would also get a "-" row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.OdometerValues;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Holds no per-call state; every collection it fills is created inside GetDayDetails and its
    /// helpers.
    /// </summary>
    public class DriverDayDetailsRetriever
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IActivitiesLoader _activitieLoader;

        public DriverDayDetailsRetriever(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, IActivitiesLoader activitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitieLoader = activitiesLoader;
        }

        /// <summary>
        /// Returns one model per driver in the order the drivers are given. If a driver appears
        /// twice in the list, the dictionary keeps only the later model. Each driver must have a
        /// DriverId, since its Value is read directly. A day gets an activity row only when, after
        /// trimming, activities are left in it.
        /// </summary>
        public List<DriverDayDetailsModel> GetDayDetails(DateTime startTime, DateTime endTime, List<Driver> drivers)
        {
            var printModels = new Dictionary<Driver, DriverDayDetailsModel>();
            var driverDayActivitiesLists = GetActivitiesForDays(drivers, startTime, endTime);

            foreach (var driver in drivers)
            {
                var driverPrintModel = new DriverDayDetailsModel { Driver = driver };

                // Steps one day at a time and includes endTime itself, so a range from the 1st to
                // the 3rd at the same clock time yields three days.
                for (var date = startTime; date <= endTime; date = date.AddDays(1))
                {
                    var dayActivities = GetDriverActivitiesForDay(driverDayActivitiesLists, driver.DriverId.Value, date)
                        .Where(x => x.Source != DriverActivity.SourceType.TachographChart).ToList();
                    var vehicleDayDetails = new VehicleDayDetailsDriverRow { DayDate = date };

                    // Both lookups use the same Work/Driving/Availability filter on the same list,
                    // so they are either both null or both set.
                    var firstWorkActivity = GetFirstWorkActivityForDay(dayActivities);
                    var lastWorkActivity = GetLastWorkActivityForDay(dayActivities);

                    vehicleDayDetails.StartTime = GetDayStartTimeFromActivity(firstWorkActivity);
                    vehicleDayDetails.EndTime = GetDayEndTimeFromActivity(lastWorkActivity);

                    // Trimming happens after start and end are taken, so the totals below only
                    // count what lies between the first work start and the last work end. A day
                    // with no work activity becomes an empty list here, so its totals are zero and
                    // no row is added for it.
                    dayActivities = FitActivitiesToDayRange(dayActivities, firstWorkActivity, lastWorkActivity);

                    vehicleDayDetails.DrivingTime = GetDrivingTime(dayActivities);
                    vehicleDayDetails.OtherWorkTime = GetOtherWorkTime(dayActivities);
                    vehicleDayDetails.AvailabilityTime = GetAvailabilityTime(dayActivities);
                    vehicleDayDetails.BreakTime = GetBreakTime(dayActivities);
                    // If the end clock time is earlier than the start, the span is taken to cross
                    // midnight. For example, a start of 22:00 and an end of 06:00 gives 24h - 22h
                    // + 6h = 8h. When both are the -1 hour value from a day without work, end
                    // equals start and the result is zero.
                    vehicleDayDetails.WorkTime = vehicleDayDetails.EndTime >= vehicleDayDetails.StartTime
                            ? vehicleDayDetails.EndTime - vehicleDayDetails.StartTime
                            : new TimeSpan(24, 0, 0) - vehicleDayDetails.StartTime + vehicleDayDetails.EndTime;

                    vehicleDayDetails.IsCrew = IsCrew(dayActivities);

                    // The earliest Created stamp among the day's activities, or null when none has
                    // one.
                    vehicleDayDetails.CreatedDate = dayActivities
                        .Where(x => x.Created.HasValue)
                        .OrderBy(x => x.Created)
                        .FirstOrDefault()
                        ?.Created;
                    // The latest Modified stamp, found by sorting in descending order, or null
                    // when none is set.
                    vehicleDayDetails.ModifiedDate = dayActivities
                        .Where(x => x.Modified.HasValue)
                        .OrderByDescending(x => x.Modified)
                        .FirstOrDefault()
                        ?.Modified;

                    if (dayActivities.Any())
                    {
                        driverPrintModel.GetDetailsForDay(date).VehiclesDetails.Add(vehicleDayDetails);
                    }
                }

                printModels[driver] = driverPrintModel;
            }

            FillWithVehicles(printModels, drivers, startTime, endTime);
            FillDaysWithNoVehicleWithEmptyOne(printModels.Values.ToList());

            return printModels.Values.ToList();
        }

        /// <summary>
        /// Attaches odometer readings to the day entries, grouped by vehicle. A record is used only
        /// if it has both a vehicle identification id and a driver card number, and its vehicle
        /// loads. Its end value must differ from its begin value and must not equal 0xFFFFFF. Its
        /// card must belong to one of the given drivers, and its OdometerDate must lie within the
        /// range. Records belonging to other drivers are skipped silently.
        /// </summary>
        private void FillWithVehicles(Dictionary<Driver, DriverDayDetailsModel> driverPrintModelByDriver, List<Driver> drivers, DateTime startTime, DateTime endTime)
        {
            var odometerValues = LoadOdometerValues(drivers, startTime, endTime);
            var driversByCardNumber = GetDriversByCardNumber(drivers);
            var vehicleByVehicleIdentificationId = new Dictionary<int, Vehicle>();

            foreach (var odometerValue in odometerValues)
            {
                Vehicle vehicle;

                if (odometerValue.VehicleIdentificationId != null && odometerValue.DriverCardNumber != null)
                {
                    // The vehicle cache is keyed by identification id and stores null results as
                    // well. A registration that fails to load is therefore looked up only once,
                    // and all later records for that id are skipped.
                    if (!vehicleByVehicleIdentificationId.TryGetValue(odometerValue.VehicleIdentificationId.Value, out vehicle))
                    {
                        vehicle = LoadVehicle(odometerValue.VehicleRegistrationNumber);
                        vehicleByVehicleIdentificationId[odometerValue.VehicleIdentificationId.Value] = vehicle;
                    }
                    if (vehicle != null)
                    {
                        // A record whose end value equals its begin value adds nothing at all, not
                        // even its begin reading.
                        if (odometerValue.EndValue != odometerValue.BeginValue && odometerValue.EndValue != 0xFFFFFF)
                        {
                            Driver driver;
                            DriverDayDetailsModel driverDayDetailsModel;
                            if (driversByCardNumber.TryGetValue(odometerValue.DriverCardNumber, out driver))
                            {
                                if (driverPrintModelByDriver.TryGetValue(driver, out driverDayDetailsModel))
                                {
                                    // The begin reading needs a begin date and a begin value. The
                                    // range check uses OdometerDate, not BeginDate.
                                    if (odometerValue.BeginDate != null && odometerValue.BeginValue != null &&
                                        odometerValue.OdometerDate >= startTime && odometerValue.OdometerDate <= endTime)
                                    {
                                        var vehicleDayDetailsDriverRow = driverDayDetailsModel.GetDetailsForDay(odometerValue.OdometerDate)
                                                .GetDetailsForVehicle(vehicle);
                                        // Rows reached through this path take the vehicle's
                                        // AliasOfRegistrationNumber as their displayed number.
                                        vehicleDayDetailsDriverRow.VehicleRegistrationNumber = vehicle.AliasOfRegistrationNumber;

                                        vehicleDayDetailsDriverRow.OdometerValues.Add(new OdometerValueDetails
                                        {
                                            Date = odometerValue.BeginDate.Value,
                                            Value = odometerValue.BeginValue.Value,
                                            IsBeginValue = true,
                                            Type = odometerValue.Type
                                        });

                                        // For CardReplacement records the end reading goes into
                                        // the same row right after the begin reading. The block
                                        // below handles the end reading for every other type.
                                        if (odometerValue.Type == OdometerValueType.CardReplacement)
                                        {
                                            if (odometerValue.EndDate != null && odometerValue.EndValue != null)
                                            {
                                                vehicleDayDetailsDriverRow.OdometerValues.Add(new OdometerValueDetails
                                                {
                                                    Date = odometerValue.EndDate.Value,
                                                    Value = odometerValue.EndValue.Value,
                                                    IsBeginValue = false,
                                                    Type = odometerValue.Type
                                                });
                                            }
                                        }
                                    }

                                    // This is checked outside the begin-value block, so a
                                    // non-replacement record with no begin data can still add its
                                    // end reading on its own.
                                    if (odometerValue.Type != OdometerValueType.CardReplacement)
                                    {
                                        if (odometerValue.EndDate != null && odometerValue.EndValue != null && 
                                            odometerValue.OdometerDate >= startTime && odometerValue.OdometerDate <= endTime)
                                        {
                                            var vehicleDayDetailsDriverRow = driverDayDetailsModel.GetDetailsForDay(odometerValue.OdometerDate)
                                                .GetDetailsForVehicle(vehicle);
                                            // This path sets the displayed number from
                                            // RegistrationNumber.Value, overwriting whatever the
                                            // begin branch just wrote for the same row.
                                            vehicleDayDetailsDriverRow.VehicleRegistrationNumber = vehicle.RegistrationNumber.Value;
                                            vehicleDayDetailsDriverRow.OdometerValues.Add(new OdometerValueDetails
                                            {
                                                Date = odometerValue.EndDate.Value,
                                                Value = odometerValue.EndValue.Value,
                                                IsBeginValue = false,
                                                Type = odometerValue.Type
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after FillWithVehicles. Any day entry still without a vehicle row, whether it came
        /// from activities or odometer data, gets one row whose registration number is "-" and
        /// whose other values are left at their defaults.
        /// </summary>
        private void FillDaysWithNoVehicleWithEmptyOne(List<DriverDayDetailsModel> printModels)
        {
            foreach (var driverPrintModel in printModels)
            {
                foreach (var detail in driverPrintModel.DayDetails)
                {
                    if (!detail.VehiclesDetails.Any())
                    {
                        detail.VehiclesDetails.Add(new VehicleDayDetailsDriverRow { VehicleRegistrationNumber = "-" });
                    }
                }
            }
        }

        /// <summary>
        /// Opens a separate unit of work for each lookup. FillWithVehicles caches the results, so
        /// each vehicle identification id triggers at most one call.
        /// </summary>
        private Vehicle LoadVehicle(VehicleRegistrationNumber registrationNumber)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleStorage = new VehicleStorage(unitOfWork);
                return vehicleStorage.Load(registrationNumber);
            }
        }

        /// <summary>
        /// Loads each driver's activities once for the full range and keys them by DriverId.Value.
        /// Drivers that share an id overwrite each other's lists.
        /// </summary>
        private Dictionary<int, List<DriverActivity>> GetActivitiesForDays(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var driverActivities = new Dictionary<int, List<DriverActivity>>();

            foreach (var driver in drivers)
            {
                var activities = _activitieLoader.LoadActivities(driver, startDate, endDate, true);
                driverActivities[driver.DriverId.Value] = activities;
            }

            return driverActivities;
        }

        /// <summary>
        /// A driver with no entry gets an empty list, so the day is treated as having no activity.
        /// </summary>
        private List<DriverActivity> GetDriverActivitiesForDay(
            Dictionary<int, List<DriverActivity>> driverActivities, int driverId, DateTime date)
        {
            if (!driverActivities.ContainsKey(driverId))
            {
                return new List<DriverActivity>();
            }

            // The day slice runs from the given date to 23:59:00 on the same calendar day. Both
            // bounds are built from date's fields and converted with ConvertToUniversalTime before
            // slicing.
            var endDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 0);

            return driverActivities[driverId]
                .SortedListGetEventsBetweenCutAtBorder(date.ConvertToUniversalTime(), endDate.ConvertToUniversalTime());
        }

        //Clip all activities from first work activity to last work activity in day to get all activities for day
        private List<DriverActivity> FitActivitiesToDayRange(List<DriverActivity> dayActivities, DriverActivity firstWorkActivity, DriverActivity lastWorkActivity)
        {
            if (firstWorkActivity == null || lastWorkActivity == null)
            {
                return new List<DriverActivity>();
            }

            // Bounds are the first work activity's StartTime and the last work activity's EndTime,
            // taken directly without any conversion.
            return dayActivities.SortedListGetEventsBetweenCutAtBorder(firstWorkActivity.StartTime, lastWorkActivity.EndTime);
        }

        private DriverActivity GetFirstWorkActivityForDay(List<DriverActivity> dayActivities)
        {
            // Takes the first match in list order, so it depends on the day slice being sorted by
            // start time.
            return dayActivities.FirstOrDefault(x =>
                (x.Type == DriverActivity.ActivityTypes.Work || x.Type == DriverActivity.ActivityTypes.Driving ||
                 x.Type == DriverActivity.ActivityTypes.Availability));
        }

        /// <summary>
        /// True if any activity in the trimmed day is marked as crew.
        /// </summary>
        private bool IsCrew(List<DriverActivity> dayActivities)
        {
            return dayActivities.Any(x => x.Crew);
        }

        private DriverActivity GetLastWorkActivityForDay(List<DriverActivity> dayActivities)
        {
            //If activity is weird (e.g starttime > endtime) - prefer one with greater endtime
            return dayActivities.OrderByDescending(x => x.StartTime).ThenByDescending(x => x.EndTime).FirstOrDefault(x =>
                (x.Type == DriverActivity.ActivityTypes.Work || x.Type == DriverActivity.ActivityTypes.Driving ||
                 x.Type == DriverActivity.ActivityTypes.Availability));
        }

        /// <summary>
        /// Returns -1 hour when there is no work activity. Otherwise it returns the local clock
        /// time of the start, cut down to whole minutes, so 07:42:59 becomes 07:42.
        /// </summary>
        private TimeSpan GetDayStartTimeFromActivity(DriverActivity firstWorkActivity)
        {
            if (firstWorkActivity == null)
            {
                return new TimeSpan(-1, 0, 0);
            }

            var dateTimeLocalTime = firstWorkActivity.StartTime.ConvertToLocalTime();
            return new TimeSpan(dateTimeLocalTime.Hour, dateTimeLocalTime.Minute, 0);
        }

        /// <summary>
        /// Same rules as the start time: -1 hour when there is no activity, otherwise the local
        /// clock time of EndTime with seconds dropped.
        /// </summary>
        private TimeSpan GetDayEndTimeFromActivity(DriverActivity lastWorkActivity)
        {
            if (lastWorkActivity == null)
            {
                return new TimeSpan(-1, 0, 0);
            }

            var dateTimeLocalTime = lastWorkActivity.EndTime.ConvertToLocalTime();
            return new TimeSpan(dateTimeLocalTime.Hour, dateTimeLocalTime.Minute, 0);
        }

        private TimeSpan GetDrivingTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
            {
                return TimeSpan.Zero;
            }

            return dayActivities.Where(x => x.Type == DriverActivity.ActivityTypes.Driving)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }

        private TimeSpan GetOtherWorkTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
            {
                return TimeSpan.Zero;
            }

            return dayActivities.Where(x => x.Type == DriverActivity.ActivityTypes.Work)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }

        private TimeSpan GetAvailabilityTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
            {
                return TimeSpan.Zero;
            }

            return dayActivities.Where(x => x.Type == DriverActivity.ActivityTypes.Availability)
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }

        /// <summary>
        /// Counts Rest and NoData periods only when each one is shorter than 9 hours. For example,
        /// a 45-minute rest adds 45 minutes, while a 10-hour rest adds nothing.
        /// </summary>
        private TimeSpan GetBreakTime(List<DriverActivity> dayActivities)
        {
            if (!dayActivities.Any())
            {
                return TimeSpan.Zero;
            }

            return dayActivities.Where(x =>
                    (x.Type == DriverActivity.ActivityTypes.Rest || x.Type == DriverActivity.ActivityTypes.NoData) &&
                     x.Duration < new TimeSpan(9,0,0))
                .Aggregate(TimeSpan.Zero, (sum, activity) => sum + activity.Duration);
        }

        /// <summary>
        /// Maps every card of every driver to its owner. If two drivers share a card number, the
        /// driver later in the list wins.
        /// </summary>
        private Dictionary<DriverCardNumber, Driver> GetDriversByCardNumber(List<Driver> drivers)
        {
            var result = new Dictionary<DriverCardNumber, Driver>();

            foreach (var driver in drivers)
            {
                foreach (var card in driver.DriverCards)
                {
                    result[card.CardNumber] = driver;
                }
            }
            return result;
        }

        /// <summary>
        /// Fetches odometer records for all given drivers over the whole range in one call.
        /// FillWithVehicles then filters them record by record.
        /// </summary>
        private List<OdometerValue> LoadOdometerValues(List<Driver> drivers, DateTime startTime, DateTime endTime)
        {
            var odometerValuesModel = new OdometerValuesModel(_unitOfWorkFactory);
            return odometerValuesModel.GetOdomerterValues(drivers, startTime, endTime);
        }
    }
}
