/*
 * Breaks long weekly rests into several WeeklyRegularRestActivity pieces. SplitLargeRest places
 * one regular-length piece at each end of the rest and treats the span between them as a center
 * rest. When that center is longer than MaxDistanceBetweenWeekRests, it spreads evenly spaced
 * regular pieces through it. Finally it sorts all pieces and stretches each one to the start of
 * the next, so together they cover the original rest without gaps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class WeekRestSplitterExtension
    {
        /// <summary>
        /// A rest must hold at least two regular rests, one for each end, before it is split.
        /// </summary>
        public static readonly TimeSpan MinimalRestDurationToSplit = new TimeSpan(WeeklyRegularRestActivity.WeeklyRegularRestTime.Ticks * 2);

        public static List<WeeklyRestActivity> SplitLargeRests(this List<WeeklyRestActivity> weeklyRests, IWeekRestViolationDeterminants weekRestViolationDeterminants)
        {
            var resultRest = new List<WeeklyRestActivity>();
            foreach (var weeklyRest in weeklyRests)
            {
                resultRest.AddRange(SplitLargeRest(weeklyRest, weekRestViolationDeterminants));
            }

            // The pieces of all rests are pooled and sorted by StartTime.
            return resultRest.OrderBy(i => i.StartTime).ToList();
        }

        public static List<WeeklyRestActivity> SplitLargeRest(WeeklyRestActivity weeklyRest, IWeekRestViolationDeterminants weekRestViolationDeterminants)
        {
            // Shorter rests and open-ended ones, starting at MinValue or ending at MaxValue, come
            // back unchanged as the same instance in a one-element list.
            if (weeklyRest.Duration < MinimalRestDurationToSplit || weeklyRest.StartTime == DateTime.MinValue || weeklyRest.EndTime == DateTime.MaxValue)
            {
                return new List<WeeklyRestActivity> { weeklyRest };
            }

            var startEndSplittedRests = StartEndSplit(weeklyRest);

            var centerSplittedRests = CenterSplit(CreateCenterRest(startEndSplittedRests), weekRestViolationDeterminants);

            var splitedRests = new List<WeeklyRestActivity>();
            splitedRests.AddRange(startEndSplittedRests);
            splitedRests.AddRange(centerSplittedRests);
            return OrderAndActualizeRestEndTime(splitedRests);
        }

        private static List<WeeklyRestActivity> OrderAndActualizeRestEndTime(List<WeeklyRestActivity> splittedRests)
        {
            var result = splittedRests.OrderBy(i => i.StartTime).ToList();
            // Each piece except the last is extended to the next piece's start, so the gaps left
            // by CenterSplit go to the preceding piece and the pieces tile the original rest; the
            // last piece keeps its end.
            for (var i = 0; i < result.Count - 1; i++)
            {
                var nextRestStartTime = result[i + 1].StartTime;
                result[i].EndTime = nextRestStartTime;
            }

            return result;
        }

        private static List<WeeklyRestActivity> CenterSplit(WeeklyRestActivity centerRest, IWeekRestViolationDeterminants weekRestViolationDeterminants)
        {
            var result = new List<WeeklyRestActivity>();

            if (centerRest == null)
            {
                return result;
            }

            // Strictly longer: a center rest exactly as long as MaxDistanceBetweenWeekRests gets
            // no pieces.
            if (centerRest.Duration > weekRestViolationDeterminants.MaxDistanceBetweenWeekRests)
            {
                var shortRestDuration = WeeklyRegularRestActivity.WeeklyRegularRestTime;

                // Inserts floor(center / max distance) pieces and spreads the leftover time over
                // one more gap than there are pieces, each gap truncated to whole minutes. Example
                // with WeeklyRegularRestTime 10 h and MaxDistanceBetweenWeekRests 30 h: a 70 h
                // center gives 2 pieces and 50 h of leftover, so each gap is 1000 minutes and the
                // pieces start 1000 minutes and 43 h 20 min after the center start.
                var shortRests = centerRest.Duration.Ticks / weekRestViolationDeterminants.MaxDistanceBetweenWeekRests.Ticks;
                var shortRestsDuration = new TimeSpan(shortRestDuration.Ticks * shortRests);
                var restBuffer = centerRest.Duration - shortRestsDuration;

                var span =  new TimeSpan(restBuffer.Ticks / (shortRests + 1));

                var beginMargin = (int)span.TotalMinutes;

                for (var i = 0; i < shortRests; i++)
                {
                    var startTime = centerRest.StartTime + new TimeSpan(0, beginMargin * (i + 1), 0) + new TimeSpan(shortRestDuration.Ticks * i);
                    var endTime = startTime + shortRestDuration;

                    // Only StartTime, EndTime and RestActivityEndTime are set, so the new pieces
                    // take nothing else from the original rest.
                    result.Add(new WeeklyRegularRestActivity
                    {
                        StartTime = startTime,
                        EndTime = endTime,
                        RestActivityEndTime = centerRest.RestActivityEndTime,
                    });
                }
            }

            return result;
        }

        private static WeeklyRestActivity CreateCenterRest(List<WeeklyRestActivity> startEndSplittedRests)
        {
            // It is called only with StartEndSplit's output, which always has two entries, so
            // SplitLargeRest never reaches the null branch.
            if (startEndSplittedRests.Count() == 2)
            {
                var first = startEndSplittedRests.First();
                var last = startEndSplittedRests.Last();

                return new WeeklyRegularRestActivity
                {
                    StartTime = first.EndTime, EndTime = last.StartTime, RestActivityEndTime = last.RestActivityEndTime
                };
            }

            return null;
        }

        private static List<WeeklyRestActivity> StartEndSplit(WeeklyRestActivity weeklyRest)
        {
            var result = new List<WeeklyRestActivity>();
            var weeklySubActivityLength = WeeklyRegularRestActivity.WeeklyRegularRestTime;

            var weeklyRestActivityStartTime = weeklyRest.StartTime;
            // The first piece starts at the rest start and the second ends at the rest end, each
            // WeeklyRegularRestTime long; because the rest is at least twice that long, the two do
            // not overlap.
            var weeklyRestActivityEndTime = weeklyRest.StartTime + weeklySubActivityLength;

            result.Add(new WeeklyRegularRestActivity
            {
                StartTime = weeklyRestActivityStartTime,
                EndTime = weeklyRestActivityEndTime,
                RestActivityEndTime = weeklyRest.RestActivityEndTime,
            });

            var weeklyRestActivityLastEndTime = weeklyRest.EndTime;
            var weeklyRestActivityLastStartTime = weeklyRestActivityLastEndTime - weeklySubActivityLength;

            result.Add(new WeeklyRegularRestActivity
            {
                StartTime = weeklyRestActivityLastStartTime,
                EndTime = weeklyRestActivityLastEndTime,
                RestActivityEndTime = weeklyRest.RestActivityEndTime,
            });

            return result;
        }
    }

}
