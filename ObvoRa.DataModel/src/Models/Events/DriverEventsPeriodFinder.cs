/*
 * Builds merged day periods. Days go through DaysToPeriodConverter, the resulting periods are
 * sorted by StartDate, and MergeIntersectingPeriods folds each one into the previous merged period
 * when the two touch or overlap. One converter is created per finder and reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models.Events
{
    public class DriverEventsPeriodFinder
    {
        private readonly DaysToPeriodConverter _daysToPeriodConverter;

        public DriverEventsPeriodFinder()
        {
            _daysToPeriodConverter = new DaysToPeriodConverter();
        }

        public List<DriverEventsPeriod> GetPeriodForDays(List<DateTime> daysToProcess)
        {
            List<DriverEventsPeriod> daysPeriods = _daysToPeriodConverter.ConvertDaysToPeriod(daysToProcess);
            return MergeIntersectingPeriods(daysPeriods.OrderBy(x => x.StartDate).ToList());
        }

        private List<DriverEventsPeriod> MergeIntersectingPeriods(List<DriverEventsPeriod> periodsToMerge)//assume that list is sorted by StartDate
        {
            var mergedPeriods = new List<DriverEventsPeriod>();
            
            // With zero or one period, the input list itself is returned rather than a copy.
            if (periodsToMerge.Count <= 1)
            {
                return periodsToMerge;
            }

            mergedPeriods.Add(periodsToMerge[0]);

            for (int i = 1; i < periodsToMerge.Count; i++)
            {
                // An end equal to the next start counts as touching, so the two join. The kept
                // period object gets the next period's EndDate assigned in place.
                if (mergedPeriods.Last().EndDate >= periodsToMerge[i].StartDate)
                {
                    mergedPeriods.Last().EndDate = periodsToMerge[i].EndDate;
                }
                else
                {
                    mergedPeriods.Add(periodsToMerge[i]);
                }
            }

            return mergedPeriods;
        }
    }
}
