/*
 * Tests whether dropping reduced weekly rests lowers the total penalty compared with keeping them
 * along with their unmet compensation violations. Compensation violations after the first amounts
 * change date are handled one at a time, largest first. For each one, the published weekly rests
 * are regrouped into weeks and two-week rest violations are recalculated before and after a rest
 * is taken out. A removal is accepted when the new penalty is below the old penalty plus the
 * penalty of the compensation violation. One entry point removes the reduced rest tied to the
 * violation and records the outcome in the public lists. The other looks for a different reduced
 * rest in that week or the next two, and returns its choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{


    public class WeekRestRecompensePostProcessReducerAlgo
    {
        public List<WeeklyRestActivity> RestsToRemove { get { return _restsToRemove; } }
        public List<IDriverViolation> RecompenseViolationsToRemove { get { return _recompenseViolationsToRemove; } }
        /// <summary>
        /// Stays null until TryToReduceViolation accepts a removal; after that it holds the full
        /// recalculated violation list from the most recent accepted removal.
        /// </summary>
        public List<IDriverViolation> WeekRestViolationsToReplace;
        private readonly List<WeeklyRestActivity> _restsToRemove = new List<WeeklyRestActivity>();
        private readonly List<IDriverViolation> _recompenseViolationsToRemove = new List<IDriverViolation>();

        private readonly WeekRestViolationAlgo _weekRestViolationAlgo;
        private readonly WeekRestRecompenseAlgo _weekRestRecompenseAlgo;
        private readonly IWeekRestViolationChecker _violationChecker;
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        private readonly List<DailyRestActivity> _dailyRests;
        private readonly bool _combinePenalties;
        private readonly List<StartOfWeekActivity> _startOfWeeksOrdered;

        public WeekRestRecompensePostProcessReducerAlgo(WeekRestViolationAlgo weekRestViolationAlgo, WeekRestRecompenseAlgo weekRestRecompenseAlgo, List<StartOfWeekActivity> startOfWeeksOrdered,
                                                        IWeekRestViolationChecker violationChecker, List<DailyRestActivity> dailyRests,
                                                        DailyRestViolationAlgo dailyRestViolationAlgo, bool combinePenalties)
        {
            _weekRestViolationAlgo = weekRestViolationAlgo;
            _weekRestRecompenseAlgo = weekRestRecompenseAlgo;
            _violationChecker = violationChecker;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _dailyRests = dailyRests;
            _startOfWeeksOrdered = startOfWeeksOrdered;
            _combinePenalties = combinePenalties;
        }

        /// <summary>
        /// Uses a local result list and does not touch RestsToRemove, RecompenseViolationsToRemove
        /// or WeekRestViolationsToReplace.
        /// </summary>
        public List<WeeklyRestActivity> GetRestToRemoveToFitRecompense()
        {
            var result = new List<WeeklyRestActivity>();
            var allWeeklyRestsOrdered = _weekRestViolationAlgo.AlgorithmEvents.ToList().FindAll(i => i is WeeklyRestActivity).Cast<WeeklyRestActivity>().ToList();
            // Largest violations are tried first, so a rest chosen for them is already excluded
            // when smaller violations are evaluated.
            var recompenseViolationOrdered =
                _weekRestRecompenseAlgo.Violations.Where(x => x.ViolationStartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate).OrderByDescending(x => x.ViolationSize).ToList();
            foreach (var violation in recompenseViolationOrdered)
            {
                // The weeks are rebuilt from a fresh copy on each pass, so only rests accepted in
                // result stay removed; a rejected trial removal does not carry over to the next
                // violation.
                var weeklyRestsOrderedWithoutDepublishedRests = allWeeklyRestsOrdered.ToList();
                weeklyRestsOrderedWithoutDepublishedRests.RemoveAll(x => result.Contains(x)); //these rests woun't be published so remove them for the calculations
                var weekActivities = weeklyRestsOrderedWithoutDepublishedRests.CreateWeeksFromRests(_startOfWeeksOrdered);
                var sumOfPenaltiesBeforeRestRemove = CalculateViolations(weekActivities).CalculatePenaltyForViolations(_combinePenalties);
                // The penalty this compensation violation adds on its own. It is the extra cost
                // that a removal must beat.
                var sumOfPenaltiesForViolationWhereRecompenseIsntEnought = violation.CalculatePenaltyForViolation(_combinePenalties);
                // Finds the reduced weekly rest the violation belongs to: it starts exactly when
                // the violation starts and lasts at least until the violation ends.
                var restToRemove = _weekRestRecompenseAlgo.PostAlgorithmEventsOrdered
                                                .FirstOrDefault(x => x is WeeklyReducedRestActivity && x.StartTime == violation.ViolationStartTime && x.EndTime >= violation.ViolationEndTime)
                                            as WeeklyReducedRestActivity;

                if (restToRemove != null)
                {
                    // The search is anchored on the week that the reduced rest is assigned to, not
                    // on the week its dates fall in.
                    var weekActivityToCheck = weekActivities.FirstOrDefault(x => x.StartTime == restToRemove.FirstDayOfWeekTheRestBelongsTo);
                    if (weekActivityToCheck != null)
                    {
                        var restToRemoveToFitRecompense = GetRestToRemoveToReduceViolation(violation, weekActivityToCheck, weekActivities, weeklyRestsOrderedWithoutDepublishedRests) as WeeklyReducedRestActivity;
                        if (restToRemoveToFitRecompense != null)
                        {
                            // The candidate's own week is looked up again and the candidate is
                            // removed from it.
                            weekActivityToCheck = weekActivities.First(x => x.StartTime == restToRemoveToFitRecompense.FirstDayOfWeekTheRestBelongsTo);
                            weekActivityToCheck.WeekRests.Remove(restToRemoveToFitRecompense);
                            var sumOfPenaltiesAfterRestRemove = CalculateViolations(weekActivities).CalculatePenaltyForViolations(_combinePenalties);
                            // Example: a penalty of 100 before, 50 for the compensation violation
                            // and 120 after removal gives 120 < 150, so the rest is kept in the
                            // result.
                            if (sumOfPenaltiesAfterRestRemove < (sumOfPenaltiesBeforeRestRemove + sumOfPenaltiesForViolationWhereRecompenseIsntEnought))
                            {
                                result.Add(restToRemoveToFitRecompense);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Fills RestsToRemove, RecompenseViolationsToRemove and WeekRestViolationsToReplace. A
        /// violation is listed for removal together with the reduced rest that caused it.
        /// </summary>
        public void TryToReduceViolation()
        {
            var allWeeklyRestsOrdered = _weekRestViolationAlgo.AlgorithmEvents.ToList().FindAll(i => i is WeeklyRestActivity).Cast<WeeklyRestActivity>().ToList();
            var recompenseViolationOrdered =
                _weekRestRecompenseAlgo.Violations.Where(x => x.ViolationStartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate).OrderByDescending(x => x.ViolationSize).ToList();
            foreach (var violation in recompenseViolationOrdered)
            {
                var weeklyRestsOrderedWithoutDepublishedRests = allWeeklyRestsOrdered.ToList();
                weeklyRestsOrderedWithoutDepublishedRests.RemoveAll(x => _restsToRemove.Contains(x)); //these rests woun't be published so remove them for the calculations
                var weekActivities = weeklyRestsOrderedWithoutDepublishedRests.CreateWeeksFromRests(_startOfWeeksOrdered);
                var sumOfPenaltiesBeforeRestRemove = CalculateViolations(weekActivities).CalculatePenaltyForViolations(_combinePenalties);
                var sumOfPenaltiesForViolationWhereRecompenseIsntEnought = violation.CalculatePenaltyForViolation(_combinePenalties);
                var restToRemove = _weekRestRecompenseAlgo.PostAlgorithmEventsOrdered
                                                .FirstOrDefault(x => x is WeeklyReducedRestActivity && x.StartTime == violation.ViolationStartTime && x.EndTime >= violation.ViolationEndTime)
                                            as WeeklyReducedRestActivity;

                if (restToRemove != null)
                {
                    var weekActivityToCheck = weekActivities.FirstOrDefault(x => x.StartTime == restToRemove.FirstDayOfWeekTheRestBelongsTo);
                    if (weekActivityToCheck != null)
                    {
                        // Here the reduced rest itself is removed, so its compensation violation
                        // disappears with it, and only the resulting two-week rest violations are
                        // counted.
                        weekActivityToCheck.WeekRests.Remove(restToRemove);
                        var weekRestViolationsAfterRestRemove = CalculateViolations(weekActivities);
                        var sumOfPenaltiesAfterRestRemove = weekRestViolationsAfterRestRemove.CalculatePenaltyForViolations(_combinePenalties);
                        if (sumOfPenaltiesAfterRestRemove < (sumOfPenaltiesBeforeRestRemove + sumOfPenaltiesForViolationWhereRecompenseIsntEnought))
                        {
                            // The field is replaced on each accepted removal, so it reflects the
                            // week state computed for the last accepted violation.
                            WeekRestViolationsToReplace = weekRestViolationsAfterRestRemove;
                            _recompenseViolationsToRemove.Add(violation);
                            _restsToRemove.Add(restToRemove);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers redundant reduced rest candidates from the given week and the two weeks after
        /// it. It keeps those whose length above a daily regular rest is at least the violation
        /// size. Of these it returns the one whose neighbouring rests are closest together, or null
        /// when none qualifies.
        /// </summary>
        private WeeklyRestActivity GetRestToRemoveToReduceViolation(IDriverViolation noRecompenseViolation, WeekActivity weekActivityToCheck, List<WeekActivity> weekActivities, List<WeeklyRestActivity> weeklyRestsOrdered)
        {
            int weekActivityToCheckIndex = weekActivities.IndexOf(weekActivityToCheck);
            var restToRemoveToReduceViolation = GetRestToRemoveToReduceViolation(weekActivityToCheckIndex, weekActivities);
            restToRemoveToReduceViolation.AddRange(GetRestToRemoveToReduceViolation(weekActivityToCheckIndex + 1, weekActivities));
            restToRemoveToReduceViolation.AddRange(GetRestToRemoveToReduceViolation(weekActivityToCheckIndex + 2, weekActivities));
            WeeklyRestActivity restWithLowestOffsetToAvoidDay = null;
            var lowestOffset = TimeSpan.MaxValue;
            foreach (var rest in restToRemoveToReduceViolation.Where(x => x.Duration - DailyRegularRestActivity.DailyRegularRestTime >= noRecompenseViolation.ViolationSize).ToList())
            {
                int restIndex = weeklyRestsOrdered.IndexOf(rest);
                // The first and last rests are skipped because both neighbours are needed. A rest
                // not found in the list gives an index of -1 and is skipped as well.
                if (restIndex > 0 && restIndex != weeklyRestsOrdered.Count - 1)
                {
                    // The gap from the end of the previous rest to the start of the next one.
                    // Example: neighbours ending at Mon 06:00 and starting at Tue 18:00 give 36h,
                    // which wins over a rest whose neighbours are 48h apart.
                    var actualRestOffset = weeklyRestsOrdered[restIndex + 1].StartTime - weeklyRestsOrdered[restIndex - 1].EndTime;
                    if (actualRestOffset < lowestOffset)
                    {
                        lowestOffset = actualRestOffset;
                        restWithLowestOffsetToAvoidDay = rest;
                    }
                }
            }

            return restWithLowestOffsetToAvoidDay;
        }

        /// <summary>
        /// Returns an empty list when the index is past the last week or the remover finds nothing,
        /// so the caller can always call AddRange.
        /// </summary>
        private List<WeeklyRestActivity> GetRestToRemoveToReduceViolation(int weekActivityToCheckIndex, List<WeekActivity> weekActivities)
        {
            if (weekActivityToCheckIndex >= weekActivities.Count)
            {
                return new List<WeeklyRestActivity>();
            }

            var weekActivityToCheck = weekActivities[weekActivityToCheckIndex];
            // At the edges of the week list the missing neighbours are passed as null.
            var prevWeekActivity = weekActivityToCheckIndex >= 1 ? weekActivities[weekActivityToCheckIndex - 1] : null;
            var nextWeekActivity = weekActivityToCheckIndex + 1 < weekActivities.Count ? weekActivities[weekActivityToCheckIndex + 1] : null;
            var nextNextWeekActivity = weekActivityToCheckIndex + 2 < weekActivities.Count ? weekActivities[weekActivityToCheckIndex + 2] : null;

            // A new remover is built for each call and is given no value for its second argument;
            // it is only used to ask which reduced rests are redundant.
            var tempRemover = new WeekRestRedundandReducedRemover(_violationChecker, null, _dailyRestViolationAlgo, _dailyRests);
            var restToRemoveToReduceViolation = tempRemover.GetRedundandReducedRestToRemove(prevWeekActivity, weekActivityToCheck, nextWeekActivity, nextNextWeekActivity, weekActivities, true);
            if (restToRemoveToReduceViolation == null)
            {
                return new List<WeeklyRestActivity>();
            }

            return restToRemoveToReduceViolation;
        }

        /// <summary>
        /// Checks each pair of adjacent weeks over the span from the first week's start to the
        /// second week's end. It passes the two-week blocks before and after as context, and then
        /// removes duplicates.
        /// </summary>
        private List<IDriverViolation> CalculateViolations(List<WeekActivity> weekActivities)
        {
            var violations = new List<IDriverViolation>();
            // With fewer than two weeks the loop does not run and no violation is produced. With
            // three weeks the checked pairs are (0,1) and (1,2).
            for (int i = 0; i < weekActivities.Count - 1; i++)
            {
                var firstWeekActivity = weekActivities[i];
                var secondWeekActivity = weekActivities[i + 1];
                var twoWeeksRests = WeekRestHelper.GetTwoWeekRests(firstWeekActivity, secondWeekActivity);
                var weekRestViolations = _violationChecker.ChcekViolation(twoWeeksRests, firstWeekActivity.StartTime, secondWeekActivity.EndTime,
                    weekActivities.GetPreviousTwoWeeksActivity(i), weekActivities.GetNextTwoWeeksActivity(i + 1));
                if (weekRestViolations.Any())
                {
                    violations.AddRange(weekRestViolations);
                }
            }

            // Overlapping pairs share a week, so the same violation can be reported twice;
            // duplicates are dropped before the penalties are summed.
            return violations.RemoveSameViolations();
        }
    }
}
