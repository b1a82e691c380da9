/*
 * Moves a weekly rest back into the preceding week when the move does not raise penalties.
 * RevertWeekRests rebuilds weeks from the WeeklyRestActivity events of the injected algorithm,
 * split at the ordered week starts, then walks them from the second-last down to the second so
 * each week has a neighbour on both sides. For each week it takes the earliest-starting rest and,
 * only if that rest begins at or before the week's start, compares penalties for the
 * current-and-next and previous-and-current windows before and after the move. The rest object is
 * mutated and moved between the week lists in place.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestRevertPostProcess
    {
        private readonly WeekRestViolationAlgo _weekRestViolationAlgo;
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        private readonly bool _combinePenalties;
        private readonly List<StartOfWeekActivity> _startOfWeeksOrdered;

        public WeekRestRevertPostProcess(IWeekRestViolationChecker weekRestViolationChecker, bool comobinePenalties, WeekRestViolationAlgo weekRestViolationAlgo, List<StartOfWeekActivity> startOfWeeksOrdered)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _combinePenalties = comobinePenalties;
            _weekRestViolationAlgo = weekRestViolationAlgo;
            _startOfWeeksOrdered = startOfWeeksOrdered;
        }

        public void RevertWeekRests()
        {
            var weeks = _weekRestViolationAlgo.AlgorithmEvents.ToList().FindAll(i=>i is WeeklyRestActivity).Cast<WeeklyRestActivity>().ToList().CreateWeeksFromRests(_startOfWeeksOrdered);
            // Walking backwards means a rest moved into week i-1 can be considered again when i-1
            // becomes the current week.
            for (var weekIndex = weeks.Count - 2; weekIndex >= 1; weekIndex--)
            {
                var previousWeek = weeks[weekIndex-1];
                var currentWeek = weeks[weekIndex];
                var nextWeek = weeks[weekIndex + 1];
                if (!currentWeek.WeekRests.Any()) continue;
                var twoWeekRests = new List<WeeklyRestActivity>(currentWeek.WeekRests);
                twoWeekRests.AddRange(nextWeek.WeekRests);
                var twoWeekRests2 = new List<WeeklyRestActivity>(previousWeek.WeekRests);
                twoWeekRests2.AddRange(currentWeek.WeekRests);
                // Despite its name this is the earliest rest by start time; a rest starting after
                // the week start is not moved.
                var lastRest = currentWeek.WeekRests.OrderBy(x=>x.StartTime).First();
                if (lastRest.StartTime>currentWeek.StartTime) continue;
                var recompenceFinder = new WeekRestRecompenseFinderAlgo();
                var lastRest2 = lastRest as WeeklyReducedRestActivity;
                // A reduced rest with a recompense date stays put when the latest allowed
                // recompense end, moved back 7 days, falls before the end of its recompense.
                if (lastRest2!=null && (lastRest2.RecompenseDate!=null))
                {
                    var maumunEndTime = recompenceFinder.GetMaximumEndTimeToAccomplishRecompensate(lastRest2);                                        
                    var date = maumunEndTime.AddDays(-7);
                    if (date<lastRest2.RecompenseDate+lastRest2.GetRecompenseDuration())continue;
                }
                // Baseline penalties are taken before the lists change; both windows use the same
                // neighbouring two-week context as the comparison afterwards.
                var oldPenaltyForLastRest = _weekRestViolationChecker.ChcekViolation(twoWeekRests,currentWeek.StartTime, nextWeek.EndTime, weeks.GetPreviousTwoWeeksActivity(weekIndex), weeks.GetNextTwoWeeksActivity(weekIndex + 1)).CalculatePenaltyForViolations(_combinePenalties);
                var oldPenaltyNextWeek = _weekRestViolationChecker.ChcekViolation(twoWeekRests2, previousWeek.StartTime, currentWeek.EndTime, weeks.GetPreviousTwoWeeksActivity(weekIndex - 1), weeks.GetNextTwoWeeksActivity(weekIndex)).CalculatePenaltyForViolations(_combinePenalties);
                twoWeekRests.Remove(lastRest);
                if (!twoWeekRests2.Contains(lastRest)) twoWeekRests2.Add(lastRest);
                twoWeekRests2 = twoWeekRests2.OrderBy(x => x.StartTime).ToList();
                // Skipped when removing the rest would leave the current-and-next window with no
                // rests.
                if (!twoWeekRests.Any()) continue;
                if (_weekRestViolationChecker.ChcekViolation(twoWeekRests, currentWeek.StartTime, nextWeek.EndTime, weeks.GetPreviousTwoWeeksActivity(weekIndex), weeks.GetNextTwoWeeksActivity(weekIndex + 1)).CalculatePenaltyForViolations(_combinePenalties) > oldPenaltyForLastRest) continue;
                if (_weekRestViolationChecker.ChcekViolation(twoWeekRests2, previousWeek.StartTime, currentWeek.EndTime, weeks.GetPreviousTwoWeeksActivity(weekIndex-1), weeks.GetNextTwoWeeksActivity(weekIndex)).CalculatePenaltyForViolations(_combinePenalties) > oldPenaltyNextWeek) continue;
                // Reached only when neither window's penalty rose; equal penalties still move the
                // rest.
                lastRest.FirstDayOfWeekTheRestBelongsTo = previousWeek.StartTime;
                currentWeek.WeekRests.Remove(lastRest);
                previousWeek.WeekRests.Add(lastRest);
            }
        }
    }
}
