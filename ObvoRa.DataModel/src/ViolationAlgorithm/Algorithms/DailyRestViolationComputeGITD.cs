/*
 * Daily-rest computation variant that uses DailyRestViolationCreatorGITD and changes how rests
 * shorter than MinimalValidDailyRestDuration are handled. Each concrete rest list gains an
 * activity spanning the analysed period. For a short rest, the crew-driving end falls back to the
 * given end date and the next start can fall back to the analysed period's end. The best-match
 * search also looks for a later valid rest.
 */
#region using

using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using System;
using System.Collections.Generic;

#endregion

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DailyRestViolationComputeGITD : DailyRestViolationCompute
    {
        protected override IDailyRestViolationCreator GetViolationCreator()
        {
            return new DailyRestViolationCreatorGITD();
        }

        protected override List<BaseEvent> CreateConcreteRestList(DailyRestDescription dailyRestDescr, int dailyReducedRestCount, bool isDayWithoutDriving)
        {
            var concreteRest = base.CreateConcreteRestList(dailyRestDescr, dailyReducedRestCount, isDayWithoutDriving);
            // The added activity covers the whole analysed period, from AnalyzedPeriodStartDate to
            // AnalyzedPeriodEndDate, alongside the rests built by the base class.
            concreteRest.Add(new HardDailyPeriodActivity()
            {
                StartTime = dailyRestDescr.AnalyzedPeriodStartDate,
                EndTime = dailyRestDescr.AnalyzedPeriodEndDate
            });
            return concreteRest;
        }

        protected override DateTime GetCrewDrivingEndDate(DailyRestActivity dailyRest, DateTime endDate)
        {
            var dailyRestDuration = DailyRestDescription.GetRestDuration(dailyRest, endDate);
            // Example with a minimum of 7 hours: a 5-hour rest returns endDate, while a 9-hour
            // rest returns the rest's own EndTime.
            if (dailyRestDuration < MinimalValidDailyRestDuration)
                return endDate;
            return dailyRest.EndTime;
        }

        protected override DateTime GetNextStartDate(List<RestEvent> dailyRestsInWeek, DailyRestDescription dailyRestDescr, DateTime endOfWeekDate)
        {
            if (dailyRestDescr.ActualRestDuration < MinimalValidDailyRestDuration)
            {
                // A short rest moves the next start to the period end when there is no rest or the
                // rest ends before that end. A short rest that reaches past the period end goes to
                // the base logic.
                if (dailyRestDescr.DailyRest == null || dailyRestDescr.DailyRest.EndTime < dailyRestDescr.AnalyzedPeriodEndDate)
                {
                    return dailyRestDescr.AnalyzedPeriodEndDate;
                }
            }

            return base.GetNextStartDate(dailyRestsInWeek, dailyRestDescr, endOfWeekDate);
        }

        protected override DailyRestActivity GetBestMatchedDailyRestInRange(
            List<RestEvent> dailyRestsInWeekOrdered,
            DateTime startDate,
            DateTime endDate,
            bool dontReturnDailyPartialRegularRest)
        {
            // When the base search finds nothing, a zero-length reduced rest at endDate is used,
            // so this method does not return null.
            var bestMatchedDailyRest = base.GetBestMatchedDailyRestInRange(
                dailyRestsInWeekOrdered, startDate, endDate, dontReturnDailyPartialRegularRest)
                       ?? new DailyReducedRestActivity()
                       {
                           StartTime = endDate,
                           EndTime = endDate
                       };

            var isTooShort = bestMatchedDailyRest.GetRestDurationLimitedToTime(endDate) < MinimalValidDailyRestDuration;
            if (isTooShort)
            {
                // A too-short match is replaced by the first correct rest after startDate only if
                // that rest starts before endDate. Otherwise the short match is returned.
                var candidate = GetFirstCorrectDailyRestOccuredAfterDate(dailyRestsInWeekOrdered, startDate);
                if (candidate != null && candidate.StartTime < endDate)
                {
                    return candidate;
                }
            }

            return bestMatchedDailyRest;
        }
    }
}
