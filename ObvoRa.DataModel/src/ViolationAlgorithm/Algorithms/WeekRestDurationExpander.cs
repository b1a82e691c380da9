/*
 * Decides whether a regular weekly rest that runs past the end of one week can be split so that
 * its tail counts toward the next week, and performs that split. GetRestToBecomeExpandedBorderRest
 * is the entry point and needs a bounded middle week and a following week. It then asks
 * AreTherePotentialConditionsToExpandRest, which picks the candidate rest and uses the injected
 * violation checker to confirm that dropping that rest from the first two weeks causes no
 * violation. ExpandRest then sizes the tail and returns it beside the original rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestDurationExpander
    {
        /// <summary>
        /// Pairs the rest that was split with the tail piece that SplitMeAtEnd cut from its end.
        /// </summary>
        public class ExpandedRest
        {
            public WeeklyRestActivity OryginalWeekRest { get; set; }

            public WeeklyPartialRegularRestActivity ExpandedWeekRest { get; set; }
        }

        /// <summary>
        /// Used only to test whether the two-week window still has violations once the candidate
        /// rest is taken out.
        /// </summary>
        readonly IWeekRestViolationChecker _weekRestViolationChecker;

        public WeekRestDurationExpander(IWeekRestViolationChecker weekRestViolationChecker)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
        }

        /// <summary>
        /// Returns null when the middle week is open-ended (EndTime at DateTime.MaxValue), when
        /// there is no following week, when no regular rest crosses the middle week's end, or when
        /// removing that rest would cause a violation. Otherwise it returns the split result,
        /// measured against the middle week's end.
        /// </summary>
        public ExpandedRest GetRestToBecomeExpandedBorderRest(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity, WeekActivity thirdWeekActivity, List<WeekActivity> weekActivities)
        {
            if (secondWeekActivity.EndTime == DateTime.MaxValue || thirdWeekActivity == null)
            {
                return null;
            }

            if (!AreTherePotentialConditionsToExpandRest(firstWeekActivity, secondWeekActivity, weekActivities))
            {
                return null;
            }

            var restToExpand = GetRestCanBeExpandedForNextWeek(secondWeekActivity);

            return ExpandRest(restToExpand, secondWeekActivity.EndTime);
        }

        private bool AreTherePotentialConditionsToExpandRest(WeekActivity firstWeekActivity, WeekActivity secondWeekActivity, List<WeekActivity> weekActivities)
        {
            var restToExpand = GetRestCanBeExpandedForNextWeek(secondWeekActivity);

            if (restToExpand == null)
            {
                return false;
            }

            // With no preceding week there is no earlier two-week window to recheck, so the
            // candidate is accepted as is.
            if (firstWeekActivity == null)
            {
                return true;
            }

            var twoWeekRests = WeekRestHelper.GetTwoWeekRests(firstWeekActivity, secondWeekActivity);

            // The window runs from the first week's start to the second week's end. The
            // neighbouring two-week sets are looked up by the positions of those weeks in
            // weekActivities.
            if (IsViolationAfterRestRemove(restToExpand, twoWeekRests, firstWeekActivity.StartTime, secondWeekActivity.EndTime,
                weekActivities.GetPreviousTwoWeeksActivity(weekActivities.IndexOf(firstWeekActivity)),
                weekActivities.GetNextTwoWeeksActivity(weekActivities.IndexOf(secondWeekActivity))))
            {
                return false;
            }

            return true;
        }

        private ExpandedRest ExpandRest(WeeklyRegularRestActivity restThatCanBeExpanded,DateTime weekEndTime)
        {
            // The part of the rest after its real end, which is the part that gets moved to the
            // next week.
            var restDurationToExtendRestTo = (restThatCanBeExpanded.EndTime - restThatCanBeExpanded.RealRestEndTime);

            //wartośc maxvalue jest charakterystyczną wartością dla dostractu odpinającego odpowiedzialność kodu zawierającego reguły biznesowe od warst odpowiedzialności, 
            //tak wiec użycie jej jest akciptowalne
            if (restThatCanBeExpanded.EndTime == DateTime.MaxValue)
            {
                // An open-ended rest has no measurable tail, so exactly WeeklyRegularRestTime is
                // cut off.
                restDurationToExtendRestTo = WeeklyRegularRestActivity.WeeklyRegularRestTime;
            }
            else
            {
                // A tail longer than WeeklyRegularRestTime is cut down to exactly that length only
                // when the real end plus that length passes the week end. A shorter tail, or one
                // that would end inside the week, is kept in full.
                if (restDurationToExtendRestTo > WeeklyRegularRestActivity.WeeklyRegularRestTime && (restThatCanBeExpanded.RealRestEndTime + WeeklyRegularRestActivity.WeeklyRegularRestTime) > weekEndTime)
                {
                    restDurationToExtendRestTo = WeeklyRegularRestActivity.WeeklyRegularRestTime;
                }
            }

            // SplitMeAtEnd cuts restDurationToExtendRestTo off the end of the rest, and its
            // SplitedRest is the piece handed to the next week.
            var restSplitResult = restThatCanBeExpanded.SplitMeAtEnd(restDurationToExtendRestTo, null, true);

            return new ExpandedRest {OryginalWeekRest = restThatCanBeExpanded, ExpandedWeekRest = restSplitResult.SplitedRest };
        }

        private bool IsViolationAfterRestRemove(WeeklyRestActivity restToRemove,
            List<WeeklyRestActivity> twoWeekRests, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate,
            List<WeeklyRestActivity> previousTwoWeeks, List<WeeklyRestActivity> nextTwoWeeks)
        {
            // Removes the rest from the given list itself, so the list passed in no longer holds
            // it after this call.
            twoWeekRests.Remove(restToRemove);

            // Any reported violation, whatever its kind, counts as a reason to refuse the
            // expansion.
            return _weekRestViolationChecker.ChcekViolation(twoWeekRests, analyzedPeriodStartDate, analyzedPeriodEndDate, previousTwoWeeks, nextTwoWeeks).Any();
        }

        private WeeklyRegularRestActivity GetRestCanBeExpandedForNextWeek(WeekActivity weekActivity)
            {
                if (weekActivity == null)
                {
                    return null;
                }

                // Matches the exact type WeeklyRegularRestActivity, so derived rest types are
                // skipped. Among rests ending after the week's end it takes the one with the
                // earliest start, or null if there are none.
                return weekActivity.WeekRests.Where(i => i.GetType() == typeof(WeeklyRegularRestActivity)).Cast<WeeklyRegularRestActivity>().ToList().Where(i => i.EndTime > weekActivity.EndTime).OrderBy(i => i.StartTime).FirstOrDefault();
            }



        }
}
