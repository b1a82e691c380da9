/*
 * Reassigns weekly rests that cross a week boundary to the following week when doing so does not
 * raise penalties. ExpandWeekRests builds weeks from the weekly rest events held by the violation
 * algorithm, then slides a window of three consecutive weeks over them. For the latest rest of the
 * middle week that ends after that week, it compares the penalties of the earlier and the later
 * two-week windows before and after moving the rest. Weeks are changed in place as it goes, so a
 * rest moved into a week is seen when that week becomes the middle one on the next step.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestExpandPostProcess
    {
        readonly WeekRestViolationAlgo _weekRestViolationAlgo;
        readonly IWeekRestViolationChecker _weekRestViolationChecker;
        /// <summary>
        /// Passed to CalculatePenaltyForViolations to choose how several violations add up to one
        /// penalty.
        /// </summary>
        readonly bool _combinePenalties;
        /// <summary>
        /// Week start markers that CreateWeeksFromRests uses to group the rests into weeks.
        /// </summary>
        readonly List<StartOfWeekActivity> _startOfWeeksOrdered;

        public WeekRestExpandPostProcess(IWeekRestViolationChecker weekRestViolationChecker,
            bool comobinePenalties, WeekRestViolationAlgo weekRestViolationAlgo, List<StartOfWeekActivity> startOfWeeksOrdered)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _combinePenalties = comobinePenalties;
            _weekRestViolationAlgo = weekRestViolationAlgo;
            _startOfWeeksOrdered = startOfWeeksOrdered;
        }

        public void ExpandWeekRests()
        {
            var weeksWithWeekRests = (_weekRestViolationAlgo.AlgorithmEvents.ToList().FindAll(i => i is WeeklyRestActivity).
                Cast<WeeklyRestActivity>().ToList()).CreateWeeksFromRests(_startOfWeeksOrdered);
            // Stops one before the last week because each step needs a following week. With fewer
            // than two weeks nothing is done.
            for (var i = 0; i < weeksWithWeekRests.Count - 1; i++)
            {
                // At index 0 there is no earlier week, so the earlier-window penalties below are
                // taken as zero and never block a move.
                var firstWeek = i - 1 >= 0 ? weeksWithWeekRests[i - 1] : null;
                var secondWeek = weeksWithWeekRests[i];
                var thirdWeek = weeksWithWeekRests[i + 1];
                if (secondWeek.WeekRests.Any())
                {
                    // Earlier window: rests of the previous and the middle week, checked from the
                    // previous week's start to the middle week's end.
                    var restsInTwoWeeksWindow = new List<WeeklyRestActivity>();
                    if (firstWeek != null)
                    {
                        restsInTwoWeeksWindow.AddRange(firstWeek.WeekRests);
                    }
                    restsInTwoWeeksWindow.AddRange(secondWeek.WeekRests);

                    // Later window: rests of the middle and the next week, checked from the middle
                    // week's start to the next week's end.
                    var restsInTwoWeeksWindowWithExpande = new List<WeeklyRestActivity>(secondWeek.WeekRests);
                    restsInTwoWeeksWindowWithExpande.AddRange(thirdWeek.WeekRests);
                    // First cannot throw here because the middle week was just checked to hold at
                    // least one rest.
                    var restWithHighestStartTime = secondWeek.WeekRests.OrderByDescending(x => x.StartTime).First();

                    // Only a rest whose real end passes the middle week's end is a candidate to be
                    // moved.
                    if (restWithHighestStartTime.RealRestEndTime > secondWeek.EndTime)
                    {

                        // Baseline penalties, with the rest still counted in the middle week.
                        var collidingViolationPenalty =
                        firstWeek != null ? _weekRestViolationChecker.ChcekViolation(restsInTwoWeeksWindow,
                            firstWeek.StartTime, secondWeek.EndTime, weeksWithWeekRests.GetPreviousTwoWeeksActivity(i - 1), weeksWithWeekRests.GetNextTwoWeeksActivity(i)).CalculatePenaltyForViolations(_combinePenalties) : 0.0M;
                        var expandedViolationPenalty = _weekRestViolationChecker
                            .ChcekViolation(restsInTwoWeeksWindowWithExpande, secondWeek.StartTime,
                                thirdWeek.EndTime, weeksWithWeekRests.GetPreviousTwoWeeksActivity(i), weeksWithWeekRests.GetNextTwoWeeksActivity(i + 1)).CalculatePenaltyForViolations(_combinePenalties);

                        // Simulates the move: the rest leaves the earlier window and is counted in
                        // the later one.
                        restsInTwoWeeksWindow.Remove(restWithHighestStartTime);
                        if (!restsInTwoWeeksWindowWithExpande.Contains(restWithHighestStartTime))
                            restsInTwoWeeksWindowWithExpande.Add(restWithHighestStartTime);
                        // Kept ordered by start time because an added rest goes to the end of the
                        // list.
                        restsInTwoWeeksWindowWithExpande = restsInTwoWeeksWindowWithExpande.OrderBy(x => x.StartTime).ToList();

                        var collidingViolationPenaltyWithExtendedRest =
                        firstWeek != null
                            ? _weekRestViolationChecker.ChcekViolation(restsInTwoWeeksWindow, firstWeek.StartTime,
                                secondWeek.EndTime, weeksWithWeekRests.GetPreviousTwoWeeksActivity(i - 1),
                                weeksWithWeekRests.GetNextTwoWeeksActivity(i))
                                .CalculatePenaltyForViolations(_combinePenalties)
                            : 0.0M;
                        var expandedViolationPenaltyWithExtendedRest = _weekRestViolationChecker
                            .ChcekViolation(restsInTwoWeeksWindowWithExpande, secondWeek.StartTime,
                                thirdWeek.EndTime, weeksWithWeekRests.GetPreviousTwoWeeksActivity(i),
                                weeksWithWeekRests.GetNextTwoWeeksActivity(i + 1))
                            .CalculatePenaltyForViolations(_combinePenalties);
						// The move is kept only if the earlier window still holds a rest and
						// neither penalty grows. Ties are accepted: for example, penalties of 2
						// and 5 before and 2 and 4 after lead to the move.
						if (restsInTwoWeeksWindow.Any() && collidingViolationPenaltyWithExtendedRest <= collidingViolationPenalty && expandedViolationPenaltyWithExtendedRest <= expandedViolationPenalty)
                        {

                            // The rest is relabelled and moved between the week lists, so the next
                            // step, where this week is the middle one, sees it.
                            restWithHighestStartTime.FirstDayOfWeekTheRestBelongsTo = thirdWeek.StartTime;
                            secondWeek.WeekRests.Remove(restWithHighestStartTime);
                            thirdWeek.WeekRests.Add(restWithHighestStartTime);
                        }
                    }


                }
            }
        }
    }
}
