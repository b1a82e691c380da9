/*
 * Turns a break event into one or two truncated time spans for the timesheet calculator. A
 * PartialBreakActivity or WorkPartialBreakActivity that has a second-part start becomes two spans:
 * the first lasts FirstPartialBreakActivity.FirstPartialBreakTime from the break start, and the
 * second runs from the second-part start to RealRestEndTime. Any other break, or a partial one
 * without a second-part start, becomes a single span from StartTime to RealRestEndTime. In every
 * returned list, only the last span carries SourceEvent.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Extensions;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetCalculatorBreak : TimesheetCalculatorBreakBase
    {
        /// <summary>
        /// Stays null on the first span of a split partial break and is set on the single or second
        /// span.
        /// </summary>
        public BreakEvent SourceEvent { get; set; }

        public static IList<TimesheetCalculatorBreak> CreateFromBreakEvent(BreakEvent breakEvent)
        {
            if (breakEvent is PartialBreakActivity)
            {
                PartialBreakActivity partialBreak = breakEvent as PartialBreakActivity;
                // Without a second-part start, control falls through to the single-span case at
                // the end.
                if (partialBreak.SecondPartBreakStartTime != null)
                {
                    return new List<TimesheetCalculatorBreak>
                    {
                        new TimesheetCalculatorBreak
                        {
                            // The first part's end is the truncated start plus a fixed length, not
                            // a time taken from the event: if that length were 15 minutes, a break
                            // starting 10:00 would give 10:00 to 10:15.
                            StartTime = partialBreak.StartTime.Truncate(),
                            EndTime =
                                partialBreak.StartTime.Truncate().Add(FirstPartialBreakActivity.FirstPartialBreakTime)
                        },
                        new TimesheetCalculatorBreak
                        {
                            StartTime = partialBreak.SecondPartBreakStartTime.Value.Truncate(),
                            EndTime = partialBreak.RealRestEndTime.Truncate(),
                            SourceEvent = breakEvent
                        }
                    };
                }
            }

            if (breakEvent is WorkPartialBreakActivity)
            {
                WorkPartialBreakActivity partialBreak = breakEvent as WorkPartialBreakActivity;
                if (partialBreak.SecondPartBreakStartTime != null)
                {
                    return new List<TimesheetCalculatorBreak>
                    {
                        new TimesheetCalculatorBreak
                        {
                            StartTime = partialBreak.StartTime.Truncate(),
                            EndTime =
                                partialBreak.StartTime.Truncate().Add(FirstPartialBreakActivity.FirstPartialBreakTime)
                        },
                        new TimesheetCalculatorBreak
                        {
                            StartTime = partialBreak.SecondPartBreakStartTime.Value.Truncate(),
                            EndTime = partialBreak.RealRestEndTime.Truncate(),
                            SourceEvent = breakEvent
                        }
                    };
                }
            }

            // Reached by non-partial breaks and by partial breaks with no second-part start.
            return new List<TimesheetCalculatorBreak>
            {
                new TimesheetCalculatorBreak
                {
                    StartTime = breakEvent.StartTime.Truncate(),
                    EndTime = breakEvent.RealRestEndTime.Truncate(),
                    SourceEvent = breakEvent
                }
            };
        }
    }
}
