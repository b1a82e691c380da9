using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    /// <summary>
    /// Working day between two daily rests; driving is counted by the given calculation method.
    /// </summary>
    public class DayActivity : BaseEvent
    {
        private readonly IDrivingCalculationMethod _drivingCalculationMethod;

        public DayActivity(IDrivingCalculationMethod drivingCalculationMethod)
        {
            _drivingCalculationMethod = drivingCalculationMethod;
            DayActivities = new List<DriverActivity>();
        }

        public List<DriverActivity> DayActivities { get; set; }

        /// <summary>
        /// Number of this day's driving time extension in its week; zero when not extended.
        /// </summary>
        public int DailyDrivingTimeExtensionNo { get; set; }

        public TimeSpan DrivingTime => GetDrivingTime(i => true);

        /// <summary>
        /// Driving and other work of the day.
        /// </summary>
        public TimeSpan WorkingTime => new TimeSpan((DayActivities ?? new List<DriverActivity>()).Where(i => i.Type == DriverActivity.ActivityTypes.Driving || i.Type == DriverActivity.ActivityTypes.Work).Sum(i => i.Duration.Ticks));

        public DateTime TotalDrivingStartTime => GetDrivingActivities().Select(i => i.StartTime).DefaultIfEmpty(StartTime).Min();

        public DateTime TotalDrivingEndTime => GetDrivingActivities().Select(i => i.EndTime).DefaultIfEmpty(EndTime).Max();

        public override EventType EventType => EventType.DayActivity;

        public List<DriverActivity> GetDrivingActivities(Func<DriverActivity, bool> predicate = null)
        {
            return (DayActivities ?? new List<DriverActivity>()).Where(i => _drivingCalculationMethod != null && _drivingCalculationMethod.IsDriving(i) && (predicate == null || predicate(i))).ToList();
        }

        public TimeSpan GetDrivingTime(Func<DriverActivity, bool> predicate)
        {
            return new TimeSpan(GetDrivingActivities(predicate).Sum(i => i.Duration.Ticks));
        }
    }
}
