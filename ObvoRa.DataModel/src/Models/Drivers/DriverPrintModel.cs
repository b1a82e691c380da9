/*
 * Collects a driver's printable activity as day entries, each holding one row per vehicle with
 * odometer readings and time spans, plus totals over all rows. GetDetailsForDay finds or creates a
 * day, GetDetailsForVehicle on that day finds, reuses or creates a vehicle row, and the summary
 * properties then read every row of every day. Each row's odometer range comes from its readings,
 * weighing midnight readings against the others. Time fields start at TimeSpan.MinValue, and the
 * time totals add only values above zero, so rows whose times are never set do not count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Models.OdometerValues;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverPrintModel
    {
        /// <summary>
        /// The dictionary gives lookup by exact DateTime. The list keeps days in the order they
        /// were first requested, which is the order DayDetails yields, not a date sort.
        /// </summary>
        private readonly Dictionary<DateTime, DriverDayDetails> _dateToDetails;
        private readonly List<DriverDayDetails> _detailsInOrder;

        public DriverPrintModel()
        {
            _detailsInOrder = new List<DriverDayDetails>();
            _dateToDetails = new Dictionary<DateTime, DriverDayDetails>();
        }

        public Driver Driver { get; set; }

        /// <summary>
        /// The key is the full DateTime, so the same day with a different time of day gets its own
        /// entry. A new day is added to both collections so they stay in step.
        /// </summary>
        public DriverDayDetails GetDetailsForDay(DateTime day)
        {
            DriverDayDetails ret;
            if (!_dateToDetails.TryGetValue(day, out ret))
            {
                ret = new DriverDayDetails {DayDate = day};
                _dateToDetails.Add(day, ret);
                _detailsInOrder.Add(ret);
            }
            return ret;
        }

        public IEnumerable<DriverDayDetails> DayDetails => _detailsInOrder;

        /// <summary>
        /// Adds Distance over every row of every day with no filtering, unlike the time totals
        /// below.
        /// </summary>
        public int DistanceSummary => _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.Distance).Sum();

        /// <summary>
        /// Zero and negative spans, including the MinValue start value, are dropped before adding.
        /// For example, rows with MinValue, 2 h and 0 give 2 h. The four totals below work the same
        /// way.
        /// </summary>
        public TimeSpan DrivingTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.DrivingTime)
                .Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan OtherWorkTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.OtherWorkTime)
                .Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan AvailabilityTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.AvailabilityTime)
                .Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan BreakTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.BreakTime)
                .Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan WorkTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.WorkTime)
                .Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);
    }

    public class DriverDayDetails
    {
        public DriverDayDetails()
        {
            VehiclesDetails = new List<VehicleDayDetailsDriverRow>();
        }

        public DateTime DayDate { get; set; }

        public List<VehicleDayDetailsDriverRow> VehiclesDetails { get; private set; }

        /// <summary>
        /// If the first row has a null registration number, it is handed to this vehicle, and its
        /// id is overwritten, even when another row already matches the id. Rows created here also
        /// leave the registration number null, so until a caller sets it, a later call for another
        /// vehicle takes over the first row. Otherwise the row is looked up by id, or created with
        /// the day's date.
        /// </summary>
        public VehicleDayDetailsDriverRow GetDetailsForVehicle(Vehicle vehicle)
        {
            if (VehiclesDetails.Count > 0 && VehiclesDetails[0].VehicleRegistrationNumber == null)
            {
                VehiclesDetails[0].VehicleId = (int) vehicle.VehicleId;
                return VehiclesDetails[0];
            }

            var ret = VehiclesDetails.FirstOrDefault(x => x.VehicleId == (int) vehicle.VehicleId);
            if (ret == null)
            {
                ret = new VehicleDayDetailsDriverRow
                {
                    VehicleId = (int) vehicle.VehicleId,
                    DayDate = DayDate
                };
                VehiclesDetails.Add(ret);
            }
            return ret;
        }
    }

    public class OdometerValueDetails
    {
        public bool IsBeginValue { get; set; }

        public int Value { get; set; }

        public DateTime Date { get; set; }

        public int DistanceFromChart { get; set; }

        public OdometerValueType Type { get; set; }
    }

    public class VehicleDayDetailsDriverRow
    {
        public VehicleDayDetailsDriverRow()
        {
            OdometerValues = new List<OdometerValueDetails>();
            // MinValue marks each time as not yet set, and the driver time totals leave it out
            // because it is not above zero.
            StartTime = TimeSpan.MinValue;
            EndTime = TimeSpan.MinValue;
            DrivingTime = TimeSpan.MinValue;
            OtherWorkTime = TimeSpan.MinValue;
            AvailabilityTime = TimeSpan.MinValue;
            BreakTime = TimeSpan.MinValue;
            WorkTime = TimeSpan.MinValue;
        }

        /// <summary>
        /// Id of vehicle in this row.
        /// </summary>
        public int VehicleId { get; set; }

        /// <summary>
        /// If vehicle not selected string is null (used in context menu replace vehicle).
        /// </summary>
        public string VehicleRegistrationNumber { get; set; }

        public List<OdometerValueDetails> OdometerValues { get; set; }

        /// <summary>
        /// An empty list or a single midnight reading gives 0. Otherwise, the lowest non-midnight
        /// reading wins if it is a begin value or there are no midnight readings, and else the
        /// lower of the lowest midnight and lowest non-midnight value. Example: non-begin 1200 and
        /// midnight 1150 give 1150.
        /// </summary>
        public int OdometerBegin
        {
            get
            {
                if (OdometerValues.Count == 0 || (OdometerValues.Count == 1 && OdometerValues[0].Type == OdometerValueType.Midnight))
                    return 0;

                var firstNotMidnightValue = OdometerValues.Where(x => x.Type != OdometerValueType.Midnight)
                    .OrderBy(x => x.Value)
                    .FirstOrDefault();
                var firstMidnightValue = OdometerValues.Where(x => x.Type == OdometerValueType.Midnight)
                    .OrderBy(x => x.Value)
                    .FirstOrDefault();

                if ((firstNotMidnightValue != null && firstNotMidnightValue.IsBeginValue) || firstMidnightValue == null)
                    return firstNotMidnightValue?.Value ?? 0;

                if (firstNotMidnightValue == null)
                    return firstMidnightValue.Value;

                if (firstNotMidnightValue.Value > firstMidnightValue.Value)
                    return firstMidnightValue.Value;

                return firstNotMidnightValue.Value;
            }
        }

        /// <summary>
        /// Mirrors OdometerBegin using the highest values. The highest non-midnight reading wins if
        /// it is not a begin value or there are no midnight readings, and else the higher of the
        /// two. Example: a begin value of 1500 and midnight 1520 give 1520.
        /// </summary>
        public int OdometerEnd
        {
            get
            {
                if (OdometerValues.Count == 0 ||
                    (OdometerValues.Count == 1 && OdometerValues[0].Type == OdometerValueType.Midnight))
                    return 0;

                var firstNotMidnightValue = OdometerValues.Where(x => x.Type != OdometerValueType.Midnight)
                    .OrderByDescending(x => x.Value)
                    .FirstOrDefault();
                var firstMidnightValue = OdometerValues.Where(x => x.Type == OdometerValueType.Midnight)
                    .OrderByDescending(x => x.Value)
                    .FirstOrDefault();

                if ((firstNotMidnightValue != null && firstNotMidnightValue.IsBeginValue == false) ||
                    firstMidnightValue == null)
                    return firstNotMidnightValue?.Value ?? 0;

                if (firstNotMidnightValue == null)
                    return firstMidnightValue.Value;

                if (firstNotMidnightValue.Value < firstMidnightValue.Value)
                    return firstMidnightValue.Value;

                return firstNotMidnightValue.Value;
            }
        }

        /// <summary>
        /// Example: begin 1150 and end 1520 give 370. A lone midnight reading gives 0 - 0 = 0.
        /// </summary>
        public int Distance => OdometerEnd - OdometerBegin;
        /// <summary>
        /// Sums each reading's own chart distance, independent of the odometer-based Distance.
        /// </summary>
        public int DistanceFromChart => OdometerValues.Sum(x => x.DistanceFromChart);
        public DateTime DayDate { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        public TimeSpan DrivingTime { get; set; }

        public TimeSpan OtherWorkTime { get; set; }

        public TimeSpan AvailabilityTime { get; set; }

        public TimeSpan BreakTime { get; set; }

        public TimeSpan WorkTime { get; set; }
    }
}
