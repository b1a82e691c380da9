/*
 * Collects a driver's per-day details, created on first request and kept in creation order. The
 * summary properties total the per-vehicle rows across all days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverDayDetailsModel
    {
        /// <summary>
        /// Holds the same objects as _detailsInOrder; the dictionary serves lookup and the list
        /// keeps the order used by DayDetails.
        /// </summary>
        private readonly Dictionary<DateTime, DriverDayDetails> _dateToDetails;
        private readonly List<DriverDayDetails> _detailsInOrder;

        public DriverDayDetailsModel()
        {
            _detailsInOrder = new List<DriverDayDetails>();
            _dateToDetails = new Dictionary<DateTime, DriverDayDetails>();
        }

        public Containers.Driver.Driver Driver { get; set; }

        /// <summary>
        /// Keys compare by exact DateTime value, so the same calendar day with different time parts
        /// gives separate entries.
        /// </summary>
        public DriverDayDetails GetDetailsForDay(DateTime day)
        {
            DriverDayDetails details;
            if (_dateToDetails.TryGetValue(day, out details))
                return details;
            details = new DriverDayDetails { DayDate = day };
            _dateToDetails.Add(day, details);
            _detailsInOrder.Add(details);
            return details;
        }

        public IEnumerable<DriverDayDetails> DayDetails => _detailsInOrder;

        /// <summary>
        /// Sums raw differences with no filtering, so a row whose end odometer is below its begin
        /// lowers the total.
        /// </summary>
        public int DistanceSummary => _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.Distance).Sum();

        /// <summary>
        /// Only positive values are added, which skips the TimeSpan.MinValue default of unset rows.
        /// Rows of 02:00, MinValue and 01:30 give 03:30. The same rule applies to the summaries
        /// below.
        /// </summary>
        public TimeSpan DrivingTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.DrivingTime).Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan OtherWorkTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.OtherWorkTime).Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan AvailabilityTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.AvailabilityTime).Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan BreakTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.BreakTime).Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);

        public TimeSpan WorkTimeSummary =>
            _detailsInOrder.SelectMany(x => x.VehiclesDetails, (x, y) => y.WorkTime).Where(x => x > TimeSpan.Zero).Aggregate(TimeSpan.Zero, (x, y) => x + y);
    }
}
