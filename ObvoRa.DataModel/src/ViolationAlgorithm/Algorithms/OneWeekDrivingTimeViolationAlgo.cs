/*
 * Weekly driving check that fills in two steps for WeekDrivingTimeViolationAlgo: finding the next
 * week end and turning a week's driving total into a violation. The limit is 56 hours, raised to
 * 60 when the extension model places the week's start or end inside the extension period.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{

    public class OneWeekDrivingTimeViolationAlgo : WeekDrivingTimeViolationAlgo
    {
      
        private static readonly TimeSpan _permissibleWeeklyDrivingTime = new TimeSpan(56, 0, 0);
        private static readonly TimeSpan _permissibleWeeklyDrivingTimeCovid19Extension = new TimeSpan(60, 0, 0);
        private readonly ICovid19TimeExtensionModel _covid19TimeExtensionModel;

        public OneWeekDrivingTimeViolationAlgo(ICovid19TimeExtensionModel covid19TimeExtensionModel)
        {
            _covid19TimeExtensionModel = covid19TimeExtensionModel;
        }

        /// <summary>
        /// Start and end are checked with different flags, and a match on either one is enough for
        /// the extended limit.
        /// </summary>
        public TimeSpan GetPermissibleWeeklyDrivingTime(DateTime weekStartTime, DateTime weekEndTime)
        {
            if (_covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(weekStartTime, true) ||
                _covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(weekEndTime, false))
            {
                return _permissibleWeeklyDrivingTimeCovid19Extension;
            }
            else
            {
                return _permissibleWeeklyDrivingTime;
            }
        }

        /// <summary>
        /// The next week end comes from GetNextEventEndTime on the start-of-week events, taken
        /// relative to currentWeek.
        /// </summary>
        protected override DateTime? GetNextWeekEndTime(List<BaseEvent> startOfWeekEvents, BaseEvent currentWeek)
        {
            return startOfWeekEvents.GetNextEventEndTime(currentWeek);
        }
        /// <summary>
        /// With 58 hours of driving the size is 2 hours under the 56-hour limit, and there is no
        /// violation under the 60-hour limit.
        /// </summary>
        protected override IDriverViolation ChcekViolation(TimeSpan weeklyDrivingTime, DateTime violationStartTime, DateTime violationEndTime)
        {
            var permissibleDrivingTime = GetPermissibleWeeklyDrivingTime(violationStartTime, violationEndTime);
            if (weeklyDrivingTime > permissibleDrivingTime)
            {
                return new OneWeekDrivingTimeViolation()
                       {
                           ViolationStartTime = violationStartTime,
                           ViolationEndTime   = violationEndTime,
                           ViolationSize      = weeklyDrivingTime - permissibleDrivingTime
                       };
            }
            return null;
        }
    }
}
