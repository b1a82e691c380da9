/*
 * Groups calendar days into runs of consecutive days and turns each run into one
 * DriverEventsPeriod. ConvertDaysToPeriod sorts the input and walks it once, keeping the start and
 * end of the current run. It closes a run whenever the next day is more than one day after the
 * current end. CreatePeriodForDays then builds each period from midnight of the first day to
 * midnight after the last day.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Extensions;
using System.Linq;

namespace ObvoRa.DataModel.Models.Events
{
    public class DaysToPeriodConverter
    {
        public List<DriverEventsPeriod> ConvertDaysToPeriod(List<DateTime> daysToProcess)
        {
            // Reassigning the parameter to a sorted copy leaves the caller's list in its original
            // order.
            daysToProcess = daysToProcess.OrderBy(d => d).ToList();

            if (daysToProcess.Count == 0)
            {
                return new List<DriverEventsPeriod>();
            }

            if (daysToProcess.Count == 1)
            {
                return new List<DriverEventsPeriod>{CreatePeriodForDays(daysToProcess[0], daysToProcess[0])};
            }

            var periodsToProcess = new List<DriverEventsPeriod>();
            DateTime currentPeriodStartDate = daysToProcess[0];
            DateTime currentPeriodEndDate = daysToProcess[0];

            for (int currentDelayedNumber = 1; currentDelayedNumber < daysToProcess.Count; currentDelayedNumber++)
            {
                // Full DateTime values are compared. For days 1, 2 and 4 of a month, 2 is not
                // after 1+1, so the run grows to 2. Then 4 is after 2+1, so run 1–2 is closed and
                // 4 starts a new run. A repeated day never counts as a gap.
                if (daysToProcess[currentDelayedNumber] > currentPeriodEndDate.AddDays(1))
                {
                    periodsToProcess.Add(CreatePeriodForDays(currentPeriodStartDate, currentPeriodEndDate));  
                    currentPeriodStartDate = daysToProcess[currentDelayedNumber];
                }

                currentPeriodEndDate = daysToProcess[currentDelayedNumber];
            }

            periodsToProcess.Add(CreatePeriodForDays(currentPeriodStartDate, currentPeriodEndDate));

            return periodsToProcess;
        }

        private DriverEventsPeriod CreatePeriodForDays(DateTime periodFirstDay, DateTime periodLastDay)
        {
            // EndDate is exclusive and any time of day is dropped: a run from day 1 to day 2 gives
            // day 1 at 00:00 to day 3 at 00:00.
            var lastPeriodDayToString = periodLastDay.AddDays(1);

            return new DriverEventsPeriod
            {
                StartDate = new DateTime(periodFirstDay.Year, periodFirstDay.Month, periodFirstDay.Day, 0, 0, 0).ConvertToUniversalTime(),
                EndDate = new DateTime(lastPeriodDayToString.Year, lastPeriodDayToString.Month, lastPeriodDayToString.Day, 0, 0, 0).ConvertToUniversalTime()
            };
        }
    }
}
