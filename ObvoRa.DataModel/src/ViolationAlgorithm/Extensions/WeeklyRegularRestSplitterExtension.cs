/*
 * Splits a weekly regular rest into a partial regular rest with a gap of the given length between
 * its two parts, either by moving the start earlier or by keeping the start and placing the gap
 * after a minimal first part. Both methods return the new partial rest together with the gap as a
 * separate period. They also copy the ferry or train fields and the week the rest belongs to.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class WeeklyRegularRestSplitterExtension
    {
        /// <summary>
        /// With start S, gap D, minimal first part M and total ferry or train drive F, the partial
        /// rest starts at S−D, its first part ends at S−D+M+F and its second part starts at S+M+F;
        /// the end is unchanged, so the gap lengthens the rest at the front.
        /// </summary>
        public static WeeklyRestSplitResult SplitMeAtStart(this WeeklyRegularRestActivity weeklyRegularRest, TimeSpan splitDistance)
        {
            var splitEnd = weeklyRegularRest.StartTime - splitDistance;
            var firstPartRestEndTime = splitEnd + WeeklyPartialRegularRestActivity.MinimalFirstPartRestDuration +
                                       weeklyRegularRest.TotalFerryTrainDriveDuration;
            var secondSplitStart = firstPartRestEndTime + splitDistance;

            return new WeeklyRestSplitResult
            {
                SplitedRest = new WeeklyPartialRegularRestActivity
                {
                    StartTime = splitEnd,
                    FirstPartRestEndTime = firstPartRestEndTime,
                    SecondPartRestStartTime = secondSplitStart,
                    EndTime = weeklyRegularRest.EndTime,
                    FerryTrainEntryStartTime = weeklyRegularRest.FerryTrainEntryStartTime,
                    FerryTrainExitStartTime = weeklyRegularRest.FerryTrainExitStartTime,
                    FerryTrainEntryDuration = weeklyRegularRest.FerryTrainEntryDuration,
                    FerryTrainExitDuration = weeklyRegularRest.FerryTrainExitDuration,
                    FirstDayOfWeekTheRestBelongsTo = weeklyRegularRest.FirstDayOfWeekTheRestBelongsTo
                },
                SplitDistance = new PeriodOfTime
                {
                    StartTime = firstPartRestEndTime,
                    EndTime = secondSplitStart
                }
            };
        }

        /// <summary>
        /// The first part runs from the original start for M plus the ferry or train drive time,
        /// but ends no sooner than firstPartEndsNoSoonerThan when that is given; the second part
        /// starts D later.
        /// </summary>
        public static WeeklyRestSplitResult SplitMeAtEnd(this WeeklyRegularRestActivity weeklyRegularRest,
            TimeSpan splitDistance, DateTime? firstPartEndsNoSoonerThan, bool canExpandEndTime)
        {
            var splitStart = weeklyRegularRest.StartTime;
            var firstPartRestEndTime = weeklyRegularRest.StartTime + WeeklyPartialRegularRestActivity.MinimalFirstPartRestDuration +
                                       weeklyRegularRest.TotalFerryTrainDriveDuration;
            if (firstPartEndsNoSoonerThan.HasValue && firstPartRestEndTime < firstPartEndsNoSoonerThan.Value)
            {
                firstPartRestEndTime = firstPartEndsNoSoonerThan.Value;
            }
            var secondSplitStart = firstPartRestEndTime + splitDistance;
            var secondSplitEnd = weeklyRegularRest.EndTime;

            if (canExpandEndTime)
            {
                // With canExpandEndTime the end moves D later, so the gap lengthens the rest at
                // the back instead of eating into it; DateTime.MaxValue is left as is, since
                // adding to it would throw.
                secondSplitEnd = (secondSplitEnd == DateTime.MaxValue) ? secondSplitEnd : secondSplitEnd + splitDistance;
            }

            return new WeeklyRestSplitResult
            {
                SplitedRest = new WeeklyPartialRegularRestActivity
                {
                    StartTime = splitStart,
                    FirstPartRestEndTime = firstPartRestEndTime,
                    SecondPartRestStartTime = secondSplitStart,
                    EndTime = secondSplitEnd,
                    FerryTrainEntryStartTime = weeklyRegularRest.FerryTrainEntryStartTime,
                    FerryTrainExitStartTime = weeklyRegularRest.FerryTrainExitStartTime,
                    FerryTrainEntryDuration = weeklyRegularRest.FerryTrainEntryDuration,
                    FerryTrainExitDuration = weeklyRegularRest.FerryTrainExitDuration,
                    FirstDayOfWeekTheRestBelongsTo = weeklyRegularRest.FirstDayOfWeekTheRestBelongsTo
                },
                SplitDistance = new PeriodOfTime
                {
                    StartTime = firstPartRestEndTime,
                    EndTime = secondSplitStart
                }
            };
        }
    }
}
