/*
 * Finds weekly-rest violations for a driver over a two-week period: rests that are too short, too
 * few rests, and gaps between consecutive rests that are too long. ChcekViolation drives the
 * check: IsCorrectRegularRestQuantity and the mobility-package flags choose the minimum length for
 * each rest, the count helpers compare the number of rests, and the distance check walks the rests
 * in start order. The CreateViolation overloads build every violation object.
 * IsRestViolationAfterRestCut reuses ChcekViolation to test a shortened rest in place of the
 * original in the two two-week windows that hold the rest's week.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestViolationChecker : IWeekRestViolationChecker
    {
        /// <summary>
        /// Week counts for the date arithmetic; TwoWeeks is also used as the number of
        /// regular-length rests needed across two periods.
        /// </summary>
        private const int OneWeek = 1;
        private const int TwoWeeks = 2;

        /// <summary>
        /// When set, a non-mobility-package rest that directly follows a mobility-package rest must
        /// reach the regular rest time.
        /// </summary>
        private readonly bool _forceRegularRestInMobilityPackage;
        /// <summary>
        /// When set, the gap after a mobility-package rest may be measured to the next rest's
        /// ConditionalStartTime instead of its StartTime.
        /// </summary>
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        private readonly int _minimalWeekRestDuration;

        public int MinimalWeekRestDuration => _minimalWeekRestDuration;

        /// <summary>
        /// The determinants supply the minimum rest count per two-week period and the maximum gap
        /// between rests; the booleans switch the two mobility-package rules.
        /// </summary>
        public WeekRestViolationChecker(
            IWeekRestViolationDeterminants weekRestViolationDeterminants,
            int minimalWeekRestDuration,
            bool forceRegularRestInMobilityPackage,
            bool mobilityPackageWeeklyRestsAllowActivityStartTime)
        {
            this.WeekRestViolationDeterminants = weekRestViolationDeterminants;
            _minimalWeekRestDuration = minimalWeekRestDuration;
            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;
        }

        public IWeekRestViolationDeterminants WeekRestViolationDeterminants { get; private set; }

        /// <summary>
        /// Sets ExpectedRestDuration on each rest in twoWeekRests as a side effect. The returned
        /// list holds time violations first, then at most one count violation, then distance
        /// violations.
        /// </summary>
        public List<IDriverViolation> ChcekViolation(List<WeeklyRestActivity> twoWeekRests, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate, List<WeeklyRestActivity> previousTwoWeekRests, List<WeeklyRestActivity> nextTwoWeekRests)
        {
            var violations = new List<IDriverViolation>();
            // Longest rests are checked first (latest first on ties), so the demand for the
            // regular time falls on the longest rest.
            var weekRestsOrdered = twoWeekRests.OrderByDescending(i => i.Duration).ThenByDescending(i => i.StartTime).ToList();
            // True means the regular-rest rule is met, so rests in this period only need the
            // reduced time.
            var newMobilityPackage = this.IsCorrectRegularRestQuantity(analyzedPeriodStartDate, twoWeekRests, previousTwoWeekRests, nextTwoWeekRests);
            var hasAtLeastOneMobilityPackagerest = twoWeekRests.Any(i => i.IsMobilityPackageRest);
            var minimalWeekRestDuration = (newMobilityPackage | hasAtLeastOneMobilityPackagerest) ? WeeklyReducedRestActivity.WeeklyReducedRestTime : WeeklyRegularRestActivity.WeeklyRegularRestTime;
            foreach (var weeklyRest in weekRestsOrdered)
            {
                // A rest that directly follows a mobility-package rest is always held to the
                // regular time, whatever the current minimum is.
                weeklyRest.ExpectedRestDuration = this.IsRestAfterMobilityPackage(weeklyRest, previousTwoWeekRests, twoWeekRests)
                    ? WeeklyRegularRestActivity.WeeklyRegularRestTime
                    : minimalWeekRestDuration;
                if (weeklyRest.RestDuration < weeklyRest.ExpectedRestDuration)
                {
                    var violation = this.CreateViolation(weeklyRest, weeklyRest.ExpectedRestDuration, analyzedPeriodStartDate, analyzedPeriodEndDate);
                    violations.Add(violation);
                    // After the first shortfall, later rests are judged only against the reduced
                    // time. With rests A longer than B, if A is short of the regular time it is
                    // reported and B then only needs the reduced time; if A passes, B is still
                    // held to the current minimum.
                    minimalWeekRestDuration = WeeklyReducedRestActivity.WeeklyReducedRestTime;
                }
            }

            // Both helpers test the previous period before the next one. They must keep that same
            // order so that the count and the minimum always cover the same window.
            if (this.GetTotalNumberOfWeekRests(twoWeekRests, previousTwoWeekRests, nextTwoWeekRests) < this.GetMinimalNumberOfRests(previousTwoWeekRests, nextTwoWeekRests))
            {
                var minimalRestDuration = WeeklyRegularRestActivity.WeeklyRegularRestTime;
                // A null rest makes the violation span the whole analysed period, and its size
                // equals the full regular rest time.
                var violation = this.CreateViolation(null, minimalRestDuration, analyzedPeriodStartDate, analyzedPeriodEndDate);
                violations.Add(violation);
            }

            // Distance checks need start order, not the duration order used above.
            var weekRestsOrderedByDate = twoWeekRests.OrderBy(i => i.StartTime).ToList();


            for (int i = 1; i < weekRestsOrderedByDate.Count(); i++)
            {
                var firstRest = weekRestsOrderedByDate[i - 1];
                var secondRest = weekRestsOrderedByDate[i];
                var violation = this.IsDistanceBetweenRestCorrect(firstRest, secondRest);
                if (violation != null)
                {
                    violations.Add(violation);
                }
            }

            return violations;
        }

        /// <summary>
        /// Merges both lists and sorts them by start time, then looks at the rest just before
        /// restToCheck. Because both lists are merged, the order of the two list arguments does not
        /// change the result.
        /// </summary>
        bool IsRestAfterMobilityPackage(WeeklyRestActivity restToCheck, List<WeeklyRestActivity> twoWeekRests, List<WeeklyRestActivity> previousWeeklyRests)
        {
            // A mobility-package rest, or a disabled rule, never triggers the forced regular time.
            if (restToCheck.IsMobilityPackageRest || !this._forceRegularRestInMobilityPackage)
                return false;
            var orderedWeeklyRests = previousWeeklyRests.ToList();
            orderedWeeklyRests.AddRange(twoWeekRests);
            orderedWeeklyRests = orderedWeeklyRests.OrderBy(x => x.StartTime).ToList();
            var indexOfTestedRest = orderedWeeklyRests.IndexOf(restToCheck);
            // If the rest is not found (-1) or is the earliest one (0), it has no predecessor, so
            // the result is false.
            if (indexOfTestedRest == -1 || indexOfTestedRest == 0)
                return false;
            var previous = orderedWeeklyRests[indexOfTestedRest - 1];
            return previous.IsMobilityPackageRest;
        }



        /// <summary>
        /// If a neighbouring period has exactly two mobility-package rests, the two periods are
        /// counted together. Example: if the per-period minimum is 2, the required count becomes 4.
        /// </summary>
        private int GetMinimalNumberOfRests(List<WeeklyRestActivity> previousTwoWeekRests, List<WeeklyRestActivity> nextTwoWeekRests)
        {
            if (previousTwoWeekRests != null && previousTwoWeekRests.Count(x => x.IsMobilityPackageRest) == 2)
                return 2 * this.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod;
            if (nextTwoWeekRests != null && nextTwoWeekRests.Count(x => x.IsMobilityPackageRest) == 2)
                return 2 * this.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod;
            return this.WeekRestViolationDeterminants.MinimalNumberOfWeekRestsPerTwoWeekPeriod;
        }

        /// <summary>
        /// Matches the branches of GetMinimalNumberOfRests. Example: 1 rest here plus 2 in a
        /// qualifying previous period gives 3, which is below a doubled minimum of 4, so one count
        /// violation follows.
        /// </summary>
        private int GetTotalNumberOfWeekRests(List<WeeklyRestActivity> twoWeekRests, List<WeeklyRestActivity> previousTwoWeekRests, List<WeeklyRestActivity> nextTwoWeekRests)
        {
            if (previousTwoWeekRests != null && previousTwoWeekRests.Count(x => x.IsMobilityPackageRest) == 2)
                return twoWeekRests.Count + previousTwoWeekRests.Count;
            if (nextTwoWeekRests != null && nextTwoWeekRests.Count(x => x.IsMobilityPackageRest) == 2)
                return twoWeekRests.Count + nextTwoWeekRests.Count;
            return twoWeekRests.Count;
        }

        /// <summary>
        /// Decides whether enough rests reach the regular rest time. When a period holds two or
        /// more mobility-package rests, the count is pooled with a neighbouring period and must
        /// reach TwoWeeks. Otherwise a single regular-length rest in this period is enough.
        /// </summary>
        private bool IsCorrectRegularRestQuantity(DateTime periodStartDate, List<WeeklyRestActivity> twoWeekRests, List<WeeklyRestActivity> previousTwoWeekRests, List<WeeklyRestActivity> nextTwoWeekRests)
        {
            // Current period has two or more mobility-package rests and at least one starts in its
            // first 7 days. The regular rests must reach two when combined with the previous
            // period and also when combined with the next.
            if (twoWeekRests.Count(x => x.IsMobilityPackageRest) >= 2 && twoWeekRests.Any(x => x.StartTime < periodStartDate.AddDays(7)))
            {
                if (twoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime)
                    + previousTwoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) >= TwoWeeks)
                    return twoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) +
                           nextTwoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) >= TwoWeeks;
                return false;
            }
            // Previous period qualifies when it has two or more mobility-package rests and one
            // starts more than 7 days before periodStartDate.
            if (previousTwoWeekRests != null && previousTwoWeekRests.Count(x => x.IsMobilityPackageRest) >= 2 && previousTwoWeekRests.Any(x => x.StartTime < periodStartDate.AddDays(-7)))
            {
                return twoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) +
                       previousTwoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) >= TwoWeeks;
            }
            // Next period qualifies when it has two or more mobility-package rests and one starts
            // before day 21 from periodStartDate.
            if (nextTwoWeekRests != null && nextTwoWeekRests.Count(x => x.IsMobilityPackageRest) >= 2 && nextTwoWeekRests.Any(x => x.StartTime < periodStartDate.AddDays(21)))
            {
                return twoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) +
                       nextTwoWeekRests.Count(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime) >= TwoWeeks;
            }

            // Fallback with no qualifying mobility-package periods; an empty list gives false.
            return twoWeekRests.Any(i => i.RestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime);
        }

        /// <summary>
        /// Measures from the end of the first rest's activity to the start of the second rest and
        /// returns a distance violation only when the gap exceeds the maximum; otherwise it returns
        /// null.
        /// </summary>
        private IDriverViolation IsDistanceBetweenRestCorrect(
            WeeklyRestActivity firstRest, WeeklyRestActivity secondRest)
        {
            var secondRestStartTime = secondRest.StartTime;
            if (firstRest.IsMobilityPackageRest && !secondRest.IsMobilityPackageRest
                && this._mobilityPackageWeeklyRestsAllowActivityStartTime)
            {
                if (secondRest.ConditionalStartTime.HasValue)
                    secondRestStartTime = secondRest.ConditionalStartTime.Value;
            }

            var maxDistanceBetweenWeekRests = WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests;
            // A negative value, for overlapping rests, never exceeds the maximum.
            var distanceBetweenWeekRests = (secondRestStartTime - firstRest.RestActivityEndTime);

            if (distanceBetweenWeekRests > WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests)
            {
                // The excess is passed as the expected duration and no rest is given, so the size
                // equals the excess. Example: maximum M and gap M plus 6 hours gives size 6 hours.
                // The violation spans the gap itself.
                WeekRestTimeDistanceViolation violation = (WeekRestTimeDistanceViolation)this.CreateViolation<WeekRestTimeDistanceViolation>(
                    null,
                    distanceBetweenWeekRests - maxDistanceBetweenWeekRests,
                    firstRest.RestActivityEndTime, secondRestStartTime);
                // The original start and end of both rests are recorded, not the conditional start
                // used for the gap.
                violation.FirstRestStartTime = firstRest.StartTime;
                violation.FirstRestEndTime = firstRest.EndTime;
                violation.SecondRestStartTime = secondRest.StartTime;
                violation.SecondRestEndTime = secondRest.EndTime;
                return violation;
            }

            return null;
        }

        /// <summary>
        /// The list is not sorted here, so the caller must pass it in start order. An empty list or
        /// a single rest gives no violations.
        /// </summary>
        public List<IDriverViolation> IsDistanceBetweenRestCorrect(List<WeeklyRestActivity> weekRestsOrdered)
        {
            List<IDriverViolation> violations = new List<IDriverViolation>();
            for (int i = 0; i < weekRestsOrdered.Count - 1; i++)
            {
                var firstRest = weekRestsOrdered[i];
                var secondRest = weekRestsOrdered[i + 1];
                var violation = this.IsDistanceBetweenRestCorrect(firstRest, secondRest);
                if (violation != null)
                {
                    violations.Add(violation);
                }
            }

            return violations;
        }

        /// <summary>
        /// Default overload; it builds a plain rest-time violation.
        /// </summary>
        private IDriverViolation CreateViolation(RestEvent weeklyRest, TimeSpan expectedRestDuration, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate)
        {
            return this.CreateViolation<WeekRestTimeViolation>(weeklyRest, expectedRestDuration, analyzedPeriodStartDate, analyzedPeriodEndDate);
        }

        /// <summary>
        /// With a rest, the size is the expected time minus the actual rest time, and the end is
        /// clipped to the analysed period end; the start is not clipped. With null, the rest time
        /// counts as zero and the violation covers the whole analysed period.
        /// </summary>
        private IDriverViolation CreateViolation<T>(RestEvent weeklyRest, TimeSpan expectedRestDuration, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate)
            where T : WeekRestTimeViolation, new()
        {
            var duration = weeklyRest != null ? weeklyRest.RestDuration : TimeSpan.Zero;

            var violationSize = (expectedRestDuration - duration);
            var violationStart = weeklyRest != null ? weeklyRest.StartTime : analyzedPeriodStartDate;
            var violationEnd = weeklyRest != null ? (analyzedPeriodEndDate < weeklyRest.EndTime ? analyzedPeriodEndDate : weeklyRest.EndTime) : analyzedPeriodEndDate;


            T violation = new T
            {
                ViolationStartTime = violationStart,
                ViolationEndTime = violationEnd,
                ViolationSize = violationSize,
                ExpectedRestDuration = expectedRestDuration,
                MaxDistanceBetweenWeekRests = this.WeekRestViolationDeterminants.MaxDistanceBetweenWeekRests
            };
            return violation;
        }

        /// <summary>
        /// Tests whether cutting restToCut down to restCuted creates a time or count violation. It
        /// checks the two-week window made of the previous week and the rest's week, then the
        /// window made of the rest's week and the next week. Distance violations are ignored, and
        /// true is returned at the first window that fails.
        /// </summary>
        public bool IsRestViolationAfterRestCut(WeeklyRestActivity restToCut, WeeklyRestActivity restCuted, AlgorithmRests postAlgorithmRests)
        {
            var weeksBeforePeriodToCheck = restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(OneWeek);
            var weeksAfterPeriodToCheck = restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(OneWeek);
            var periodToCheckStart = restToCut.FirstDayOfWeekTheRestBelongsTo;
            var periodToCheckEnd = restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(TwoWeeks);

            var twoWeekWindowBeforePeriodToCheck = new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(OneWeek), restToCut.FirstDayOfWeekTheRestBelongsTo };
            var twoWeekWindowAfterPeriodToCheck = new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo, restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(OneWeek) };

            var twoWeeksRestsBeforePeriodToCheck = postAlgorithmRests.GetWeekRestsForWeeks(twoWeekWindowBeforePeriodToCheck);
            var twoWeeksRestsAfterPeriodToCheck = postAlgorithmRests.GetWeekRestsForWeeks(twoWeekWindowAfterPeriodToCheck);

            // The cut rest replaces the original in both windows before they are checked.
            twoWeeksRestsBeforePeriodToCheck.Remove(restToCut);
            twoWeeksRestsAfterPeriodToCheck.Remove(restToCut);

            twoWeeksRestsBeforePeriodToCheck.Add(restCuted);
            twoWeeksRestsAfterPeriodToCheck.Add(restCuted);

            // First window is analysed from one week before the rest's week to one week after it.
            // Its neighbours are the weeks three and two before the rest's week, and the weeks one
            // and two after it.
            var pastViolations = this.ChcekViolation(twoWeeksRestsBeforePeriodToCheck,
                                                     weeksBeforePeriodToCheck,
                                                     weeksAfterPeriodToCheck,
                                                     postAlgorithmRests.GetWeekRestsForWeeks(new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(TwoWeeks + OneWeek), restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(TwoWeeks)}),
                                                     postAlgorithmRests.GetWeekRestsForWeeks(new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(OneWeek), restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(TwoWeeks) })
                                                     );
            // Only violations other than WeekRestTimeDistanceViolation count here; time and count
            // violations both qualify.
            if (pastViolations.Any(x => x is WeekRestTimeDistanceViolation == false))
                return true;


            // Second window runs from the rest's week for two weeks. Its neighbours are the two
            // weeks before it and the two weeks after it.
            var futureViolations = this.ChcekViolation(twoWeeksRestsAfterPeriodToCheck,
                                                       periodToCheckStart,
                                                       periodToCheckEnd,
                                                       postAlgorithmRests.GetWeekRestsForWeeks(new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(TwoWeeks), restToCut.FirstDayOfWeekTheRestBelongsTo.SubstractWeeksUtcIncludingDts(OneWeek) }),
                                                       postAlgorithmRests.GetWeekRestsForWeeks(new List<System.DateTime>() { restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(TwoWeeks), restToCut.FirstDayOfWeekTheRestBelongsTo.AddWeeksUtcIncludingDts(TwoWeeks + OneWeek) })
                                                       );
            if (futureViolations.Any(x => x is WeekRestTimeDistanceViolation == false))
                return true;


            return false;
        }
    }
}
