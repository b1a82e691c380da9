using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts
{
    /// <summary>
    /// Abstract redundand rest remover which is mother class for typed rest removers
    /// it contains all common algorithm for removing rests from 2 week
    /// but each type of rest has specific rules that effect the work flow 
    /// </summary>
    public abstract class WeekRestRedundandRemover
    {
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        private readonly List<DailyRestActivity> _dailyRests;
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;

        protected WeekRestRedundandRemover(IWeekRestViolationChecker weekRestViolationChecker,
            DailyRestViolationAlgo dailyRestViolationAlgo,  List<DailyRestActivity> dailyRests)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _dailyRests = dailyRests;
        }

        /// <summary>
        /// returns collection of all redundand and reduced rests which can be removed from input week activities
        /// </summary>
        /// <param name="firstWeekActivity">first week activity</param>
        /// <param name="secondWeekActivity">second week activity</param>
        /// <param name="thirdWeekActivity">third week activity</param>
        /// <param name="fourthWeekActivity">fourth week activity</param>
        /// <param name="weekActivities">all week activities</param>
        /// <param name="ignoreDistanceViolation">flag indicated all distance violation should be ignored</param>
        public List<WeeklyRestActivity> GetRedundandReducedRestToRemove(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity,
            WeekActivity thirdWeekActivity, WeekActivity fourthWeekActivity, List<WeekActivity> weekActivities, bool ignoreDistanceViolation = false)
        {
            // Returns null, not an empty list, when either of the first two weeks is missing or
            // there is nothing to remove; callers must handle both.
            if (firstWeekActivity == null || secondWeekActivity == null || !IsThereAnyPotentialRestToRemove(firstWeekActivity, secondWeekActivity))
                return null;

            // collect all rests from week activities
            var allRestsOrdered = GetAllRestsOrdered(firstWeekActivity, secondWeekActivity, thirdWeekActivity);

            // collect rests candidate to remove
            var candidatesToRemove = GetCandidatesToRemove(allRestsOrdered, secondWeekActivity.WeekRests);

            var redundandReducedRestsToRemove = new List<WeeklyRestActivity>();

            // collect two week rest from all rests from given two week activity
            var twoWeekRests = WeekRestHelper.GetTwoWeekRests(firstWeekActivity, secondWeekActivity);
            List<WeeklyRestActivity> nextTwoWeekRests = null;

            // collect next two week rests from all rest (if week activity is not null)
            if (thirdWeekActivity != null)
            {
                nextTwoWeekRests = WeekRestHelper.GetTwoWeekRests(secondWeekActivity, thirdWeekActivity);
            }

            // sort rest candidates by duration (we should start with smallest rest)
            foreach (var candidateToRemove in candidatesToRemove.OrderBy(x => x.Duration))
            {
                // Rests already added as redundant or flagged as mobility package rests are never
                // dropped, even if they are candidates.
                if (candidateToRemove.IsAddedRedundandRest || candidateToRemove.IsMobilityPackageRest)
                    continue;

                var twoWeekRestCurrentBackup = Backup(twoWeekRests);
                // temporarily remove rest and check if there is some violation caused by this remove
                twoWeekRests.Remove(candidateToRemove);

                var nextTwoWeekRestCurrentBackup = Backup(nextTwoWeekRests);
                nextTwoWeekRests?.Remove(candidateToRemove);

                // The week end date goes to AllowRemoveForViolationCountEquality; a rest not found
                // in the first week is treated as belonging to the second week.
                var removedRestWeekEndDate = firstWeekActivity.WeekRests.Contains(candidateToRemove)
                    ? firstWeekActivity.EndTime
                    : secondWeekActivity.EndTime;

                // The candidate is already removed from twoWeekRests, so the pre-removal backups
                // are passed; the check removes it itself to compare before and after. On any
                // added violation both lists are rebuilt from the backups so the rest stays in
                // place for later candidates.
                if (IsViolationAfterRestRemove(twoWeekRestCurrentBackup, nextTwoWeekRestCurrentBackup, candidateToRemove, removedRestWeekEndDate, firstWeekActivity, secondWeekActivity, 
                    weekActivities, true, ignoreDistanceViolation))
                {
                    twoWeekRests = RestoreBackup(twoWeekRestCurrentBackup);
                    nextTwoWeekRests = RestoreBackup(nextTwoWeekRestCurrentBackup);
                    continue;
                }

                // check if rest distance will be correct after removing (the algorithm checks 6 weeks (1-3, 2-4))
                var threeWeekRestsBeforeRemove = GetThreeWeekRests(twoWeekRestCurrentBackup, nextTwoWeekRestCurrentBackup);
                var threeWeekRestsAfterRemove = GetThreeWeekRests(twoWeekRests, nextTwoWeekRests);

                // The first rest of the fourth week is added to both lists so the spacing after
                // the last third-week rest is also compared.
                if (fourthWeekActivity != null && fourthWeekActivity.WeekRests.Any())
                {
                    threeWeekRestsBeforeRemove.Add(fourthWeekActivity.WeekRests.First());
                    threeWeekRestsAfterRemove.Add(fourthWeekActivity.WeekRests.First());
                }

                // Removal must not add distance violations compared with the state before removal
                // across weeks 1-3 plus that fourth-week rest.
                if (!ignoreDistanceViolation && !IsDistanceBetweenRestCorrectAfterRestRemove(threeWeekRestsBeforeRemove, threeWeekRestsAfterRemove))
                {
                    twoWeekRests = RestoreBackup(twoWeekRestCurrentBackup);
                    nextTwoWeekRests = RestoreBackup(nextTwoWeekRestCurrentBackup);
                    continue;
                }

                // if rest passed all check, add it to candidates
                redundandReducedRestsToRemove.Add(candidateToRemove);
            }

            return redundandReducedRestsToRemove;
        }

        private bool IsViolationAfterRestRemove(
            List<WeeklyRestActivity> twoWeekRests,
            List<WeeklyRestActivity> nextTwoWeekRests,
            WeeklyRestActivity removedRest,
            DateTime removedRestWeekEndDate,
            WeekActivity firstWeekActivity,
            WeekActivity secondWeekActivity,
            List<WeekActivity> weekActivities,
            bool checkPreviousWeekViolations,
            bool ignoreDistanceViolation)
        {
            var index = weekActivities.IndexOf(firstWeekActivity);
            var previousWeekActivity = index >= 1 ? weekActivities[index - 1] : null;

            var twoWeekRestsTmp = twoWeekRests.ToList();
            twoWeekRestsTmp.Remove(removedRest);

            List<IDriverViolation> violationsBeforeRemove = _weekRestViolationChecker.ChcekViolation(twoWeekRests, firstWeekActivity.StartTime, secondWeekActivity.EndTime,
                weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity)),
                weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)));

            List<IDriverViolation> violationAfterRemove = _weekRestViolationChecker.ChcekViolation(twoWeekRestsTmp, firstWeekActivity.StartTime, secondWeekActivity.EndTime,
                    weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity)),
                    weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)));

            // check if daily rest violation is caused by removing
            if (IsDailyRestViolationAfterWeekRestRemove(twoWeekRestsTmp, removedRest))
                return true;

            // Non-short-circuit &, so both sides are evaluated; with bool operands the result
            // equals &&.
            if (previousWeekActivity != null & checkPreviousWeekViolations)
            {
                // in order to remove we should check if violations was not added to previous two weeks( 0 - 2 )
                var previousTwoWeekRests = WeekRestHelper.GetTwoWeekRests(previousWeekActivity, firstWeekActivity);
                var previousTwoWeekRestsTmp = previousTwoWeekRests.ToList();
                previousTwoWeekRestsTmp.Remove(removedRest);
                // check if daily rest violation is caused by removing
                if (IsDailyRestViolationAfterWeekRestRemove(previousTwoWeekRestsTmp, removedRest))
                    return true;

                violationsBeforeRemove.AddRange(_weekRestViolationChecker.ChcekViolation(previousTwoWeekRests,
                        previousWeekActivity.StartTime, firstWeekActivity.EndTime,
                        weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(previousWeekActivity)),
                        weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity))));

                violationAfterRemove.AddRange(_weekRestViolationChecker.ChcekViolation(previousTwoWeekRestsTmp,
                    previousWeekActivity.StartTime, firstWeekActivity.EndTime,
                    weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(previousWeekActivity)),
                    weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity))));
            }

            // The week after the second week, at index + 2; null when the second week is the last
            // one, in which case the 1-3 window is not checked.
            var nextWeekActivity = index + 2 <= weekActivities.Count - 1 ? weekActivities[index + 2] : null;
            if (nextWeekActivity != null && nextTwoWeekRests != null)
            {
                // in order to remove we should check if violations was not added to next two weeks ( 1 - 3 )
                var nextTwoWeekRestsTmp = nextTwoWeekRests.ToList();
                nextTwoWeekRestsTmp.Remove(removedRest);

                // check if daily rest violation is caused by removing
                if (IsDailyRestViolationAfterWeekRestRemove(nextTwoWeekRestsTmp, removedRest))
                    return true;

                violationsBeforeRemove.AddRange(_weekRestViolationChecker.ChcekViolation(nextTwoWeekRests,
                        secondWeekActivity.StartTime, nextWeekActivity.EndTime,
                        weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)),
                        weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(nextWeekActivity))));

                violationAfterRemove.AddRange(_weekRestViolationChecker.ChcekViolation(nextTwoWeekRestsTmp,
                        secondWeekActivity.StartTime, nextWeekActivity.EndTime,
                        weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity)),
                        weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(nextWeekActivity))));
            }

            if (ignoreDistanceViolation)
            {
                violationsBeforeRemove.RemoveAll(x => x is WeekRestTimeDistanceViolation);
                violationAfterRemove.RemoveAll(x => x is WeekRestTimeDistanceViolation);
            }

            // Distinct is applied so the same violation reported by two overlapping two-week
            // windows is counted once on each side.
            return !AreViolationsEqual(violationsBeforeRemove.Distinct().ToList(), violationAfterRemove.Distinct().ToList(), removedRestWeekEndDate, removedRest);
        }

        private bool IsDailyRestViolationAfterWeekRestRemove(List<WeeklyRestActivity> weekRests, WeeklyRestActivity removedRest)
        {
            var orderedWeekRests = weekRests.OrderBy(x => x.StartTime).ToList();

            // The rest list is ordered by start time, so this takes the nearest rest before the
            // removed one.
            var beforeRest = orderedWeekRests.LastOrDefault(x => x.StartTime < removedRest.StartTime);
            var nextRest = orderedWeekRests.FirstOrDefault(x => x.StartTime > removedRest.StartTime);

            // When the removed rest has no neighbour on either side, no daily-rest span is checked
            // and removal is not blocked by daily rests.
            if (beforeRest == null || nextRest == null)
                return false;

            // Daily rests are taken between the end of the rest before and the end of the rest
            // after, the span that would no longer be split by a weekly rest.
            var dailyRestsInScope = _dailyRests.Where(x => x.StartTime >= beforeRest.RestActivityEndTime &&
                                                           x.StartTime <= nextRest.RestActivityEndTime).Cast<RestEvent>();

            var algorithmCore = _dailyRestViolationAlgo.AlgorithmCore;
            // Without an algorithm core no daily rest violation is reported, so removal is decided
            // by weekly checks alone.
            if (algorithmCore == null)
                return false;

            var result = algorithmCore.TryViolations(dailyRestsInScope.ToList(), beforeRest.RestActivityEndTime, nextRest.RestActivityEndTime);

            return result?.Violations?.Any() == true;
        }

        private bool AreViolationsEqual(List<IDriverViolation> violationsBeforeRemove, List<IDriverViolation> violationsAfterRemove, DateTime removedRestWeekEndDate, WeeklyRestActivity removedRest)
        {
            if (violationsBeforeRemove.Count == 0 && violationsAfterRemove.Count == 0)
                return true;

            // Rule: removal is accepted only if it does not raise the violation count and, unless
            // a subclass allows equal counts, does not raise the summed violation size in ticks.
            // Example: before 2 violations of 3h and 1h (4h), after 2 violations of 2h and 2h (4h)
            // is accepted, after 1 of 5h is rejected.
            if (violationsBeforeRemove.Count < violationsAfterRemove.Count)
                return false;
            
            // With equal counts a subclass can accept the removal outright, skipping the size
            // comparison.
            if (violationsBeforeRemove.Count == violationsAfterRemove.Count && AllowRemoveForViolationCountEquality(removedRestWeekEndDate, removedRest))
                return true;

            var violationBeforeRemoveSize = violationsBeforeRemove.Sum(i => i.ViolationSize.Ticks);
            var violationAfterRemoveSize = violationsAfterRemove.Sum(i => i.ViolationSize.Ticks);

            if (violationBeforeRemoveSize < violationAfterRemoveSize)
                return false;

            return true;
        }

        /// <summary>
        /// By default equal counts fall through to the size check; subclasses may relax this per
        /// rest type or week.
        /// </summary>
        protected virtual bool AllowRemoveForViolationCountEquality(DateTime removedRestWeekEndDate, WeeklyRestActivity removedRest)
        {
            return false;
        }

        private bool IsDistanceBetweenRestCorrectAfterRestRemove(List<WeeklyRestActivity> threeWeekRestsBeforeRemove, List<WeeklyRestActivity> threeWeekRestsAfterRemove)
        {
            var violationBeforeRemove = _weekRestViolationChecker.IsDistanceBetweenRestCorrect(threeWeekRestsBeforeRemove);
            var violationAfterRemove = _weekRestViolationChecker.IsDistanceBetweenRestCorrect(threeWeekRestsAfterRemove);

            // DateTime.MinValue and a null rest are passed, so overrides of
            // AllowRemoveForViolationCountEquality must cope with a null rest here.
            return AreViolationsEqual(violationBeforeRemove, violationAfterRemove, DateTime.MinValue, null);
        }

        private List<WeeklyRestActivity> GetThreeWeekRests(List<WeeklyRestActivity> twoWeekRestsFirstPart, List<WeeklyRestActivity> twoWeekRestsSecondPart)
        {
            // Copies the first list so callers' lists are not changed; the second may be null when
            // there is no third week.
            var allRests = new List<WeeklyRestActivity>(twoWeekRestsFirstPart);

            if (twoWeekRestsSecondPart != null)
                allRests.AddRange(twoWeekRestsSecondPart);

            return allRests.OrderBy(i => i.StartTime).ToList();
        }

        private List<WeeklyRestActivity> GetCandidatesToRemove(List<WeeklyRestActivity> allRestsOrdered, List<WeeklyRestActivity> secondWeekRests)
        {
            // crete rest candidates to remove
            var candidateToRemove = new List<WeeklyRestActivity>();

            // iterate all rests (all rests of three weeks)
            foreach (var rest in allRestsOrdered)
            {
                // skip last rest (end time is equal to DateTime.MaxValue)
                if (rest.EndTime == DateTime.MaxValue)
                    continue;

                // the algorithm search for rests which are possible to remove
                // there 3 weeks are in the scope and in extreme cases the rest to remove can be in third week
                // it means that search range is limited by 3 week (1 previous, actual and next) which can be 672h
                // Rule:
                // we have to find combination of rests which is closer 567h (mobility package rest + 24)
                // firstly we need to put in the candidate list all typed rests with various length 
                // (eg. from 63 to 66 for MobilityPackageWeekRestActivity)
                // then rests is sorted by duration (smallest at beginning). then the algorithm temporarily remove rest from the candidates
                // and check for some violation. if there is no violation after rest remove, then check if rests are closer each other
                // if there is no violation, and rest distances after rest remove is ok, then the rest is appended to the output list
                // in the end the list with rests is returned 
                var endTime = rest.EndTime;
                // Only rests starting within the maximum allowed distance after this rest's end
                // are considered, the rests that could replace it.
                var endTimeSearchRange = endTime + _weekRestViolationChecker.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;

                // take rest between rest end time and end time search limit (EndTime + MaxDistanceBetweenWeekRests)
                var weekRests = allRestsOrdered.SortedListGetEventsBetween(endTime, endTimeSearchRange, SearchMode.StartTimeBased);

                // if there is no typed rest do nothing
                if (!IsThereAnyTypedRestToRemove(weekRests)) continue;

                // get typed rests only for week rests
                var typedRestWeekRests = GetTypedRestsOnlyForGivenWeek(weekRests, secondWeekRests);

                // add unique to the candidate list
                AddUniqueItems(candidateToRemove, typedRestWeekRests);
            }

            return candidateToRemove;
        }

        private bool IsThereAnyPotentialRestToRemove(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity)
        {
            // If the two weeks together hold no more than the minimal required number of weekly
            // rests, removing any would drop below that minimum.
            if (firstWeekActivity.WeekRests.Count() + secondWeekActivity.WeekRests.Count() <=
                _weekRestViolationChecker.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod)
            {
                return false;
            }

            if (!IsThereAnyTypedRestToRemove(secondWeekActivity.WeekRests))
                return false;

            return true;
        }

        private List<WeeklyRestActivity> GetAllRestsOrdered(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity, WeekActivity thirdWeekActivity)
        {
            var allRests = new List<WeeklyRestActivity>();

            allRests.AddRange(firstWeekActivity.WeekRests);
            allRests.AddRange(secondWeekActivity.WeekRests);

            if (thirdWeekActivity != null)
                allRests.AddRange(thirdWeekActivity.WeekRests);

            return allRests.OrderBy(i => i.StartTime).ToList();
        }

        private List<WeeklyRestActivity> GetTypedRestsOnlyForGivenWeek(List<WeeklyRestActivity> rests, List<WeeklyRestActivity> weekRests)
        {
            var tmpList = new List<WeeklyRestActivity>();

            foreach (var weeklyRestActivity in rests)
            {
                if (IsTypedRest(weeklyRestActivity) && weekRests.Contains(weeklyRestActivity))
                    tmpList.Add(weeklyRestActivity);
            }

            return tmpList;
        }

        private void AddUniqueItems(List<WeeklyRestActivity> collection, List<WeeklyRestActivity> toAddItems)
        {
            foreach (var toAddItem in toAddItems)
            {
                if (!collection.Contains(toAddItem))
                    collection.Add(toAddItem);
            }
        }

        private List<WeeklyRestActivity> Backup(List<WeeklyRestActivity> twoWeekRests)
        {
            // Copies keep the working lists independent of the snapshots, so later removals do not
            // alter the backups.
            return twoWeekRests == null ? null : new List<WeeklyRestActivity>(twoWeekRests);
        }

        private List<WeeklyRestActivity> RestoreBackup(List<WeeklyRestActivity> twoWeekRestsBackup)
        {
            return twoWeekRestsBackup == null ? null : new List<WeeklyRestActivity>(twoWeekRestsBackup);
        }

        protected abstract bool IsTypedRest(WeeklyRestActivity rest);

        protected abstract bool IsThereAnyTypedRestToRemove(List<WeeklyRestActivity> rests);
    }
}
