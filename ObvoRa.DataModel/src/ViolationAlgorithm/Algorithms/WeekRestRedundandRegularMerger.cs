/*
 * Decides whether two touching regular weekly rests in the second of up to four consecutive weeks
 * can be fused into one, and fuses them only when that leaves the schedule no worse.
 * MergeRedundandRegularRest first merges cloned rests, then asks the injected checker to compare
 * violations for weeks one and two and, when present, weeks two and three, each judged with the
 * surrounding two-week context from the full week list. A final spacing check covers the merged
 * rests plus the fourth week's first rest. Only after every test passes is the same merge applied
 * to the real second-week list, in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRedundandRegularMerger
    {
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;

        public WeekRestRedundandRegularMerger(IWeekRestViolationChecker weekRestViolationChecker)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
        }

        public void MergeRedundandRegularRest(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity,
            WeekActivity thirdWeekActivity, WeekActivity fourthWeekActivity, List<WeekActivity> weekActivities)
        {
            // Example: with a minimum of 2 and one rest in each week, 1 + 1 <= 2 gives false,
            // because a merge removes one rest and would leave fewer than the minimum.
            if (!IsThereAnyPotentialRestToMerge(firstWeekActivity, secondWeekActivity)) return;
            // The trial merge works on clones, so a rejected merge leaves the real rests
            // untouched.
            var merged = secondWeekActivity.WeekRests.Select(x => (WeeklyRestActivity) x.Clone()).ToList();
            MergeRedundadRest(merged);
            // Stays null without a third week and so gates the weeks-two-and-three check below.
            List<WeeklyRestActivity> twoWeekRestsFromSecondWeek = null;
            if (thirdWeekActivity != null) twoWeekRestsFromSecondWeek = WeekRestHelper.GetTwoWeekRests(secondWeekActivity, thirdWeekActivity);
            // Abort if weeks one and two already have a distance violation or get worse after the
            // merge; neighbours are found by each week's index in weekActivities.
            if (IsViolationAfterRestRemove(WeekRestHelper.GetTwoWeekRests(firstWeekActivity, secondWeekActivity),
                WeekRestHelper.GetTwoWeekRests(firstWeekActivity.WeekRests, merged), firstWeekActivity.StartTime,
                secondWeekActivity.EndTime, weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity)),
                weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)))) return;
            if (twoWeekRestsFromSecondWeek != null && IsViolationAfterRestRemove(WeekRestHelper.GetTwoWeekRests(secondWeekActivity, thirdWeekActivity), WeekRestHelper.GetTwoWeekRests(merged, thirdWeekActivity.WeekRests), secondWeekActivity.StartTime, thirdWeekActivity.EndTime, weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)), weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(thirdWeekActivity)))) return;
            // Both halves contain the merged second-week rests; GetThreeWeekRests concatenates
            // them and sorts by start.
            var threeWeeks = GetThreeWeekRests(WeekRestHelper.GetTwoWeekRests(firstWeekActivity.WeekRests, merged), WeekRestHelper.GetTwoWeekRests(merged, thirdWeekActivity?.WeekRests));
            if (fourthWeekActivity != null && fourthWeekActivity.WeekRests.Any()) threeWeeks.Add(fourthWeekActivity.WeekRests.First());

            if (!IsDistanceBetweenRestCorrectAfterRestRemove(threeWeeks)) return;
            // The merge now runs on the live list; at most one pair is fused per call.
            MergeRedundadRest(secondWeekActivity.WeekRests);
        }

        /// <summary>
        /// Fuses the first regular rest whose end equals another rest's start with that following
        /// rest, unless either is flagged IsAddedRedundandRest. Both originals are removed and the
        /// SplitedRest from SplitMeAtEnd, built with the follower's duration, is appended at the
        /// end, so list order is not kept.
        /// </summary>
        private void MergeRedundadRest(List<WeeklyRestActivity> secondWeekRests)
        {
            var restToMerge = GetCandidateToMerge(secondWeekRests) as WeeklyRegularRestActivity;
            if (restToMerge == null || restToMerge.IsAddedRedundandRest) return;
            var potencialRestToMergeEnd = secondWeekRests.FirstOrDefault(x => x.StartTime == restToMerge.EndTime);
            if (potencialRestToMergeEnd == null || potencialRestToMergeEnd.IsAddedRedundandRest) return;
            var newResult = restToMerge.SplitMeAtEnd(potencialRestToMergeEnd.RestDuration, null, true);
            secondWeekRests.Remove(restToMerge);
            secondWeekRests.Remove(potencialRestToMergeEnd);
            secondWeekRests.Add(newResult.SplitedRest);
        }

        /// <summary>
        /// True means reject the merge: either the unmerged rests already show a
        /// WeekRestTimeDistanceViolation, or the merged rests score worse by AreViolationsEqual.
        /// Both checks share period bounds and neighbours, so only the rest lists differ.
        /// </summary>
        private bool IsViolationAfterRestRemove(List<WeeklyRestActivity> twoWeekRests,
            List<WeeklyRestActivity> twoWeekRestsRemoved, DateTime analyzedPeriodStartDate,
            DateTime analyzedPeriodEndDate, List<WeeklyRestActivity> previousWeekRests,
            List<WeeklyRestActivity> nextWeekRests)
        {
            var violationsBeforeRemove = _weekRestViolationChecker.ChcekViolation(twoWeekRests,
                analyzedPeriodStartDate, analyzedPeriodEndDate, previousWeekRests,nextWeekRests);
            if (IsThereAnyDistanceViolation(violationsBeforeRemove)) return true;
            var violationsAfterRemove = _weekRestViolationChecker.ChcekViolation(
                twoWeekRestsRemoved, analyzedPeriodStartDate, analyzedPeriodEndDate, previousWeekRests, nextWeekRests);
            return !AreViolationsEqual(violationsBeforeRemove, violationsAfterRemove);
        }

        private bool IsThereAnyDistanceViolation(List<IDriverViolation> violations)
        {
            return violations.Any(i => i.GetType() == typeof(WeekRestTimeDistanceViolation));
        }

        /// <summary>
        /// After counts as no worse unless it has more violations or a larger summed ViolationSize.
        /// Example: before has two violations totalling 5 h, after has one of 6 h; the count passes
        /// but 6 h &gt; 5 h, so false.
        /// </summary>
        private bool AreViolationsEqual(List<IDriverViolation> violationsBeforeRemove,
            List<IDriverViolation> violationsAfterRemove)
        {
            if (violationsBeforeRemove.Count == 0 && violationsAfterRemove.Count == 0) return true;
            if (violationsBeforeRemove.Count < violationsAfterRemove.Count) return false;
            var oldViolationTime = violationsBeforeRemove.Sum(i => i.ViolationSize.Ticks);
            var afterViolationTIme = violationsAfterRemove.Sum(i => i.ViolationSize.Ticks);
            if (oldViolationTime < afterViolationTIme) return false;
            return true;
        }

        private bool IsDistanceBetweenRestCorrectAfterRestRemove(
            List<WeeklyRestActivity> threeWeekRestsAfterRemove)
        {
            // An empty result from the checker means the spacing is correct.
            return !_weekRestViolationChecker.IsDistanceBetweenRestCorrect(threeWeekRestsAfterRemove).Any();
        }

        private List<WeeklyRestActivity> GetThreeWeekRests(List<WeeklyRestActivity> twoWeekRestsFirstPart,
            List<WeeklyRestActivity> twoWeekRestsSecondPart)
        {
            var threeWeekRestsAfterRemove = new List<WeeklyRestActivity>(twoWeekRestsFirstPart);
            if (twoWeekRestsSecondPart != null) threeWeekRestsAfterRemove.AddRange(twoWeekRestsSecondPart);

            return threeWeekRestsAfterRemove.OrderBy(i => i.StartTime).ToList();
        }

        /// <summary>
        /// Exact type match, so subclasses of WeeklyRegularRestActivity are never candidates; only
        /// the first match is returned.
        /// </summary>
        private WeeklyRestActivity GetCandidateToMerge(List<WeeklyRestActivity> secondWeekRests)
        {
            return secondWeekRests.Where(x => x.GetType() == typeof(WeeklyRegularRestActivity)).ToList().
                FirstOrDefault(x => secondWeekRests.Any(y => y.StartTime == x.EndTime));
        }

        private bool IsThereAnyPotentialRestToMerge(WeekActivity firstWeekActivity,
            WeekActivity secondWeekActivity)
        {
            if (firstWeekActivity.WeekRests.Count() + secondWeekActivity.WeekRests.Count() <=
                _weekRestViolationChecker.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod)
                return false;
            return secondWeekActivity.WeekRests.Where(x => x.GetType() == typeof(WeeklyRegularRestActivity)).ToList().
                Any(x => secondWeekActivity.WeekRests.Any(y => y.StartTime == x.EndTime));
        }
    }
}
