/*
 * Builds daily-rest spans for the timesheet calculator. CreateFromEvents keeps events whose
 * runtime type is a strict subclass of DailyRestActivity and flattens each one through
 * CreateFromDailyRest. A DailyPartialRegularRestActivity yields two spans: the first is flagged
 * IsRestFirstPart and has no SourceEvent, and the second carries it. Any other rest yields one
 * span with truncated start and end.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetCalculatorDayRest : TimesheetCalculatorBreakBase
    {
        /// <summary>
        /// True only on the first span of a split partial rest.
        /// </summary>
        public bool IsRestFirstPart { get; set; }
        public DailyRestActivity SourceEvent { get; set; }

        public static IList<TimesheetCalculatorDayRest> CreateFromDailyRest(DailyRestActivity dailyRest)
        {
            if (dailyRest is DailyPartialRegularRestActivity)
            {
                DailyPartialRegularRestActivity partialEvent = dailyRest as DailyPartialRegularRestActivity;

                // The second span's start is the only time here that is not truncated.
                return new List<TimesheetCalculatorDayRest>
                {
                    new TimesheetCalculatorDayRest
                    {
                        StartTime = partialEvent.StartTime.Truncate(),
                        EndTime = partialEvent.FirstPartRestEndTime.Truncate(),
                        IsRestFirstPart = true
                    },
                    new TimesheetCalculatorDayRest
                    {
                        StartTime = partialEvent.SecondPartRestStartTime,
                        EndTime = partialEvent.EndTime.Truncate(),
                        SourceEvent = dailyRest
                    }
                };
            }
            else
            {
                return new List<TimesheetCalculatorDayRest>
                {
                    new TimesheetCalculatorDayRest
                    {
                        StartTime = dailyRest.StartTime.Truncate(),
                        EndTime = dailyRest.EndTime.Truncate(),
                        SourceEvent = dailyRest
                    }
                };
            }
        }

        public static IList<TimesheetCalculatorDayRest> CreateFromEvents(IList<BaseEvent> events)
        {
            // IsSubclassOf is false for the type itself, so an event whose exact type is
            // DailyRestActivity is skipped.
            return events
                .Where(x => x.GetType().IsSubclassOf(typeof(DailyRestActivity)))
                .SelectMany(x => CreateFromDailyRest(x as DailyRestActivity)).ToList();
        }

    }
}
