/*
 * Builds a daily rest violation from a rest description and the expected duration. It sets the
 * size as expected minus actual rest, chooses the time window, and picks between a too-short and a
 * received-too-late violation. For a rest starting at or after the period's end, the window end
 * comes from a virtual hook that subclasses can replace.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DailyRestViolationCreator : IDailyRestViolationCreator
    {
        /// <summary>
        /// Creates the most appropriate DailyRestViolationy according to the distance the driver is from complying with his daily rest obligations.
        /// </summary>
        /// <param name="dailyRestDescriptor">Parameters desribing the parameters associated with the daily rest that needs checking</param>
        /// <param name="originalRest">The original record</param>
        /// <param name="expectedRestDuration">The duration of the expected rest</param>
        /// <returns>A new DailyRestViolation object</returns>
        public DailyRestViolation CreateViolation(DailyRestDescription dailyRestDescriptor,
            DailyRestActivity originalRest, TimeSpan expectedRestDuration)
        {
            var modifiedRest = dailyRestDescriptor.DailyRest;
            var periodStartTime = dailyRestDescriptor.AnalyzedPeriodStartDate;
            var periodEndTime = dailyRestDescriptor.AnalyzedPeriodEndDate;
            var actualRestDuration = dailyRestDescriptor.ActualRestDuration;

            // Expected minus actual: 10 hours expected against 7 hours measured gives a size of 3
            // hours.
            var violationSize = expectedRestDuration - actualRestDuration;
            var periodStart = modifiedRest.StartTime;
            var violationEndTime = periodEndTime < modifiedRest.EndTime ? periodEndTime : modifiedRest.EndTime;
            // Such a rest has no part inside the period, so the window starts at the period start
            // and its end comes from the overridable hook.
            if (periodStart >= periodEndTime)
            {
                periodStart = periodStartTime;
                violationEndTime = GetViolationEndTimeForDayEndExceed(dailyRestDescriptor);
            }

            // When the window reaches the second part of a split rest, the violation starts there
            // instead of at the rest start.
            if (modifiedRest is DailyPartialRegularRestActivity dprr 
                && violationEndTime >= dprr.SecondPartRestStartTime)
            {
                periodStart = dprr.SecondPartRestStartTime;
            }


            var violation = CreatRightTypeViolation(violationEndTime, originalRest, modifiedRest, expectedRestDuration, dailyRestDescriptor);
            // Window and size are set after the type is chosen, because the choice needs only the
            // window end.
            violation.ViolationStartTime = periodStart;
            violation.ViolationEndTime = violationEndTime;
            violation.ViolationSize = violationSize;

            return violation;
        }

        private DailyRestViolation CreatRightTypeViolation(DateTime violationEndTime, DailyRestActivity originalRest,
            DailyRestActivity modifiedRest, TimeSpan expectedRestDuration, DailyRestDescription dailyRestDescriptor)
        {
            var partialRest = modifiedRest as DailyPartialRegularRestActivity;
            // A null rest counts as reduced. Otherwise the rest must be reduced and the expected
            // time must not exceed the reduced time.
            var isReducedRest = (modifiedRest?.IsReducedRest ?? true)
                                && expectedRestDuration <= DailyReducedRestActivity.DailyReducedRestTime;

            // The violation is too short if there is no original rest, or if the original rest
            // ended inside the window. The same holds if a non-split rest ended inside the window.
            if (originalRest == null || originalRest.EndTime <= violationEndTime ||
                ((partialRest == null) && (modifiedRest != null) && (modifiedRest.EndTime <= violationEndTime)))
            {
                return new DailyRestToShortViolation { IsReducedRest = isReducedRest, IsCrewWork = dailyRestDescriptor.IsCrewDriving };
            }

            // A split rest whose first part ended inside the window counts as late only if the
            // window ends exactly at the period's end; otherwise it is too short.
            if (partialRest != null && partialRest.FirstPartRestEndTime <= violationEndTime)
            {   
                if (dailyRestDescriptor.AnalyzedPeriodEndDate == violationEndTime)
                {
                    return new DayliRestReceivedTooLateViolation { IsReducedRest = isReducedRest, IsPartialRest = true, IsCrewWork = dailyRestDescriptor.IsCrewDriving };
                }

                return new DailyRestToShortViolation { IsPartialRest = true, IsCrewWork = dailyRestDescriptor.IsCrewDriving };
            }

            // Remaining cases: the rest runs past the window end, so it came too late.
            return new DayliRestReceivedTooLateViolation { IsReducedRest = isReducedRest, IsPartialRest = partialRest != null, IsCrewWork = dailyRestDescriptor.IsCrewDriving };
        }

        /// <summary>
        /// The base creator ends such a window at the rest's formal end date.
        /// </summary>
        protected virtual DateTime GetViolationEndTimeForDayEndExceed(DailyRestDescription dailyRestDescriptor)
        {
            return dailyRestDescriptor.DailyRest.FormalRestEndDate;
        }
    }
}
