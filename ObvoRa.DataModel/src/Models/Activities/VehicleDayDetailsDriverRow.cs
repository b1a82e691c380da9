/*
 * One vehicle row of a driver's day. Time values start at TimeSpan.MinValue to mean unset.
 * Odometer begin and end are derived from the readings, with midnight readings as a fallback, and
 * Distance is their difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Models.OdometerValues;

namespace ObvoRa.DataModel.Models.Activities
{
    public class VehicleDayDetailsDriverRow
    {
        private TimeSpan _startTime;

        public VehicleDayDetailsDriverRow()
        {
            OdometerValues = new List<OdometerValueDetails>();
            // The MinValue defaults are what DriverDayDetailsModel's summaries skip by adding only
            // positive values.
            StartTime = TimeSpan.MinValue;
            EndTime = TimeSpan.MinValue;
            DrivingTime = TimeSpan.MinValue;
            OtherWorkTime = TimeSpan.MinValue;
            AvailabilityTime = TimeSpan.MinValue;
            BreakTime = TimeSpan.MinValue;
            WorkTime = TimeSpan.MinValue;
        }

        public int VehicleId { get; set; }

        public string VehicleRegistrationNumber { get; set; }

        public List<OdometerValueDetails> OdometerValues { get; set; }

        /// <summary>
        /// Returns 0 when there are no readings or only one midnight reading. Otherwise it takes
        /// the lowest non-midnight reading when that is a begin value or there is no midnight
        /// reading. With no non-midnight reading it takes the lowest midnight value, else the
        /// smaller of the two. Example: non-begin 1200 and midnight 1150 give 1150.
        /// </summary>
        public int OdometerBegin
        {
            get
            {
                // && binds tighter than ||, so the single-reading test applies only to a lone
                // midnight reading.
                if (OdometerValues.Count == 0 || OdometerValues.Count == 1 && OdometerValues[0].Type == OdometerValueType.Midnight)
                    return 0;
                var startOdo = OdometerValues.Where(x => x.Type != OdometerValueType.Midnight).OrderBy(x => x.Value).FirstOrDefault();
                var midnightOdo = OdometerValues.Where(x => x.Type == OdometerValueType.Midnight).OrderBy(x => x.Value).FirstOrDefault();
                if (startOdo != null && startOdo.IsBeginValue || midnightOdo == null)
                    return startOdo?.Value ?? 0;
                if (startOdo == null)
                    return midnightOdo.Value;
                return Math.Min(startOdo.Value, midnightOdo.Value);
            }
        }

        /// <summary>
        /// Mirrors OdometerBegin: it uses the highest non-midnight reading when that is not a begin
        /// value, otherwise the larger of it and the highest midnight reading. Example: 1500
        /// flagged as begin and midnight 1520 give 1520.
        /// </summary>
        public int OdometerEnd
        {
            get
            {
                if (OdometerValues.Count == 0 || OdometerValues.Count == 1 && OdometerValues[0].Type == OdometerValueType.Midnight)
                    return 0;
                var endOdo = OdometerValues.Where(x => x.Type != OdometerValueType.Midnight).OrderByDescending(x => x.Value).FirstOrDefault();
                var midnightOdo = OdometerValues.Where(x => x.Type == OdometerValueType.Midnight).OrderByDescending(x => x.Value).FirstOrDefault();
                if (endOdo != null && !endOdo.IsBeginValue || midnightOdo == null)
                    return endOdo?.Value ?? 0;
                if (endOdo == null)
                    return midnightOdo.Value;
                return Math.Max(endOdo.Value, midnightOdo.Value);
            }
        }

        /// <summary>
        /// A single non-midnight reading gives equal begin and end, so the distance is 0. With only
        /// midnight readings, the distance spans the lowest to the highest of them.
        /// </summary>
        public int Distance => OdometerEnd - OdometerBegin;

        public DateTime DayDate { get; set; }

        public TimeSpan StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public TimeSpan EndTime { get; set; }

        public TimeSpan DrivingTime { get; set; }

        public TimeSpan OtherWorkTime { get; set; }

        public TimeSpan AvailabilityTime { get; set; }

        public TimeSpan BreakTime { get; set; }

        public TimeSpan WorkTime { get; set; }

        public bool IsCrew { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? ModifiedDate { get; set; }
    }
}
