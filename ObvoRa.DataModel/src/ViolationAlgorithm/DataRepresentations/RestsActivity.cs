/*
 * Turns a list of rest events into the parts of a time window that hold no rest, and lists the
 * rests that touch a window. GetRestFreePeriodOfTimeBetween walks the rests in start order with a
 * cursor. It emits each gap before a rest and the tail after the last rest. A partial weekly rest
 * also adds the stretch between its two parts as its own period, and TrimPeriodByRest cuts that
 * period down as later rests arrive. Rests is read but never reordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    public class RestsActivity
    {
        public List<RestEvent> Rests { get; set; }

        /// <summary>
        /// Example: a window of 00:00 to 24:00 with one rest from 08:00 to 17:00 gives 17:00–24:00
        /// and 00:00–08:00, latest first. Every period carries endTime as its RestActivityEndTime.
        /// </summary>
        public List<PeriodOfTime> GetRestFreePeriodOfTimeBetween(DateTime startTime, DateTime endTime)
        {
            // When two rests start at the same time, the longer one comes first and moves the
            // cursor past its end. A shorter rest with that start whose real end lies before the
            // cursor then fails the overlap test and adds nothing.
            var reverseSortedRests = Rests
                .OrderBy(i => i.StartTime) //primarly by start time
                .ThenByDescending(i => i.RestDuration.Ticks) //secondarly by rest duration, because ormal rest takes priority over partial rests
                .ToList();
            var partialRestedPeriods = new List<PeriodOfTime>();
            var result = new List<PeriodOfTime>();

            var currentTime = startTime;
            //cut the rest period with rests detected
            foreach (var rest in reverseSortedRests)
            {
                // Trimming runs before the current rest is weighed, so a partial period added
                // earlier loses whatever this rest covers. A partial rest's own gap is added only
                // after this call, so it is never trimmed by that same rest.
                TrimPeriodByRest(rest, partialRestedPeriods);

                // Rests that end before the cursor or start after the window are skipped. The
                // cursor only moves forward, because an accepted rest must end at or after it.
                if (rest.RealRestEndTime >= currentTime && rest.StartTime <= endTime)
                {
                    if (rest.StartTime > currentTime)
                    {
                        result.Add(new PeriodOfTime()
                        {
                            StartTime = currentTime,
                            EndTime = rest.StartTime,
                            RestActivityEndTime = endTime
                        });
                    }
                    else /*partial rest and no ferry train - this if first one so there are no more periods in result*/
                    {
                        // Reached when the rest starts at or before the cursor. Only a
                        // WeeklyPartialRegularRestActivity yields a period here, because the cast
                        // gives null for any other rest.
                        var partialRest = this.ProcessPeriodOfTimeForPartialRegularRest(currentTime, endTime,
                            rest as WeeklyPartialRegularRestActivity, result);

                        if(partialRest != null)
                            partialRestedPeriods.Add(partialRest);
                    }

                    currentTime = rest.RealRestEndTime;
                }
            }

            //last period - no activities after
            if (currentTime < endTime)
            {
                result.Add(new PeriodOfTime()
                {
                    StartTime = currentTime,
                    EndTime = endTime,
                    RestActivityEndTime = endTime
                });
            }
            
            // Periods trimmed to zero or negative length are dropped. This happens, for example,
            // when a later rest starts exactly at a period's start and both trims apply.
            foreach (var partialRestedPeriod in partialRestedPeriods.Where(x => x.StartTime < x.EndTime))
            {
                result.Add(partialRestedPeriod);
            }

            return result.OrderByDescending(x => x.StartTime).ToList();
        }

        public List<RestEvent> GesRestsInPeriod(DateTime startTime, DateTime endTime)
        {
            // The rests are ordered by start time into a new list before the extension runs, and
            // Rests itself is left unchanged.
            return Rests.OrderBy(i => i.StartTime).ToList().SortedListGetEventsBetweenCovering(startTime, endTime);
        }

        private PeriodOfTime ProcessPeriodOfTimeForPartialRegularRest(DateTime beginOfPeriod, DateTime endTime, WeeklyPartialRegularRestActivity partialRest, List<PeriodOfTime> periods)
        {
            if(partialRest == null)
                return null;

            // No period is returned when the gap between the two parts lies wholly outside the
            // window.
            if (beginOfPeriod > partialRest.SecondPartRestStartTime || endTime < partialRest.FirstPartRestEndTime)
                return null;

            // The gap is clamped to the window. Example: a first part ending at 03:00, a second
            // part starting at 10:00 and a window of 01:00 to 08:00 give 03:00–08:00.
            var startTime = partialRest.FirstPartRestEndTime < beginOfPeriod
                ? beginOfPeriod
                : partialRest.FirstPartRestEndTime;
            var partialEndTime = partialRest.SecondPartRestStartTime > endTime
                ? endTime
                : partialRest.SecondPartRestStartTime;

            return new PeriodOfTime()
            {
                StartTime = startTime,
                EndTime = partialEndTime,
                RestActivityEndTime = endTime
            };
        }

        private void TrimPeriodByRest(RestEvent rest, List<PeriodOfTime> periods)
        {
            if (!periods.Any())
                return;

            foreach (var period in periods)
            {
                // Periods that the rest does not overlap are skipped.
                if (rest.FormalRestEndDate <= period.StartTime || rest.StartTime >= period.EndTime)
                    continue;

                // The period start is pushed to the formal rest end, not the real one.
                if (rest.FormalRestEndDate > period.StartTime && rest.StartTime <= period.StartTime) //rest covers start of period
                {
                    period.StartTime = rest.FormalRestEndDate;
                }

                // When the rest starts exactly at the period start, both branches apply and leave
                // the start after the end. The caller filters such periods out.
                if (rest.StartTime < period.EndTime && rest.StartTime >= period.StartTime)
                {
                    period.EndTime = rest.StartTime;
                }
            }
        }
    }
}
