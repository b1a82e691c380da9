/*
 * Two extensions widen a weekly partial regular rest by a split distance, returning a new rest
 * activity plus the period of the opened gap. ExpandMeAtStart shifts the rest's start and its
 * first part's end earlier. ExpandMeAtEnd shifts the second part's start later and, when allowed,
 * the overall end. Both only read the given rest and copy its FirstDayOfWeekTheRestBelongsTo into
 * the new activity.
 */
namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    using System;

    using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
    using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

    /// <summary>
    /// The weekly partial regular rest expander extension.
    /// </summary>
    public static class WeeklyPartialRegularRestExpanderExtension
    {
        /// <summary>
        /// The expand me at start.
        /// </summary>
        /// <param name="weeklyPartialRegularRest">
        /// The weekly partial regular rest.
        /// </param>
        /// <param name="splitDistance">
        /// The split distance.
        /// </param>
        /// <returns>
        /// The <see cref="WeeklyRestSplitResult"/>.
        /// </returns>
        public static WeeklyRestSplitResult ExpandMeAtStart(this WeeklyPartialRegularRestActivity weeklyPartialRegularRest, TimeSpan splitDistance)
        {
            // A start of DateTime.MinValue is kept, since subtracting any positive span from it
            // would throw ArgumentOutOfRangeException; otherwise, for example, 10:00 minus 2h
            // gives 08:00.
            var tripleRestStart = weeklyPartialRegularRest.StartTime == DateTime.MinValue
                                      ? weeklyPartialRegularRest.StartTime
                                      : weeklyPartialRegularRest.StartTime - splitDistance;

            // The first part's end moves back by the same distance, so the first part keeps its
            // length, and a gap opens before the unchanged second part; for example, an end of
            // 20:00 with 2h becomes 18:00.
            var tripleRestEnd1 = weeklyPartialRegularRest.FirstPartRestEndTime - splitDistance;
            var tripleRestStart2 = weeklyPartialRegularRest.SecondPartRestStartTime;
            var tripleRestEnd = weeklyPartialRegularRest.EndTime;

            // The gap runs from the new first-part end to that time plus the distance, which is
            // the original first-part end (18:00 to 20:00 in the example above).
            return new WeeklyRestSplitResult
                       {
                           SplitedRest =
                               new WeeklyPartialRegularRestActivity
                               {
                                   StartTime = tripleRestStart,
                                   FirstPartRestEndTime = tripleRestEnd1,
                                   SecondPartRestStartTime = tripleRestStart2,
                                   EndTime = tripleRestEnd,
                                   FirstDayOfWeekTheRestBelongsTo =
                                       weeklyPartialRegularRest.FirstDayOfWeekTheRestBelongsTo
                               },
                           SplitDistance = new PeriodOfTime
                           {
                               StartTime = tripleRestEnd1,
                               EndTime = tripleRestEnd1 + splitDistance
                           }
                       };
        }

        /// <summary>
        /// The expand me at end.
        /// </summary>
        /// <param name="weeklyPartialRegularRest">
        /// The weekly partial regular rest.
        /// </param>
        /// <param name="splitDistance">
        /// The split distance.
        /// </param>
        /// <param name="canExpandEndTime">
        /// The can Expand End Time.
        /// </param>
        public static WeeklyRestSplitResult ExpandMeAtEnd(this WeeklyPartialRegularRestActivity weeklyPartialRegularRest, TimeSpan splitDistance, bool canExpandEndTime)
        {
            var tripleRestStart = weeklyPartialRegularRest.StartTime;
            var tripleRestEnd1 = weeklyPartialRegularRest.FirstPartRestEndTime;
            // The second part's start moves later by the distance, while the first part stays
            // unchanged; the gap lies between the old and new second-part starts.
            var tripleRestStart2 = weeklyPartialRegularRest.SecondPartRestStartTime + splitDistance;
            var tripleRestEnd = weeklyPartialRegularRest.EndTime;

            if (canExpandEndTime)
            {
                // DateTime.MaxValue is left alone because adding to it would throw; otherwise, for
                // example, 06:00 plus 3h becomes 09:00.
                tripleRestEnd = tripleRestEnd == DateTime.MaxValue ? tripleRestEnd : tripleRestEnd + splitDistance;
            }

            // Subtracting the distance again recovers the original second-part start, so the gap
            // runs from it to the shifted start.
            return new WeeklyRestSplitResult
            {
                SplitedRest =
                    new WeeklyPartialRegularRestActivity
                    {
                        StartTime = tripleRestStart,
                        FirstPartRestEndTime = tripleRestEnd1,
                        SecondPartRestStartTime = tripleRestStart2,
                        EndTime = tripleRestEnd,
                        FirstDayOfWeekTheRestBelongsTo =
                            weeklyPartialRegularRest.FirstDayOfWeekTheRestBelongsTo
                    },
                SplitDistance = new PeriodOfTime
                {
                    StartTime = tripleRestStart2 - splitDistance,
                    EndTime = tripleRestStart2
                }
            };
        }
    }
}
