/*
 * Detects daily rest violations across an analysis window by walking it one rest period at a time.
 * Initialize must run first: it merges the activities, builds the crew-only subset and creates the
 * violation creator that TryViolations relies on. Each step of TryViolations asks
 * CreateDailyRestDescription for the rest closing a 24-hour window, or a 30-hour window when crew
 * driving is confirmed. It then compares the actual rest with the expected one, counts reduced
 * rests, records violations and rest events, and jumps to the next start date. Virtual hooks let
 * subclasses change the violation creator, the window ends and the emitted events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Base compute methods.
    /// </summary>
    public class DailyRestViolationCompute : IDailyRestViolationCompute
    {
        /// <summary>
        /// Result of checking a period for crew driving. Unknown means no crew activity touches the
        /// period; the other two come from the IsCorrectCrewDrivingPeriod extension.
        /// </summary>
        enum CrewDrivingPeriod
        {
            CorrectCrewDrivingPeriod, Unknown, IncorrectCrewDrivingPeriod
        }

        /// <summary>
        /// Length of a single-driver window, measured from the start of the analysed period.
        /// </summary>
        public static readonly TimeSpan SingleDailyRestBorderTime = new TimeSpan(24, 0, 0);
        /// <summary>
        /// Longer window used only when the period is confirmed as correct crew driving.
        /// </summary>
        public static readonly TimeSpan CrewDailyRestBorderTime = new TimeSpan(30, 0, 0);
        public static readonly int PermissibleDailyReducedRestPerWeekCount = 3;

        #region Configurable Properties
        /// <summary>
        /// Passed unchanged to IsCorrectCrewDrivingPeriod, together with IgnoreOneMinuteDriving,
        /// whenever a period is tested for crew driving.
        /// </summary>
        public bool RequierDrivingBeforeCrewWork { get; set; }

        public bool IgnoreOneMinuteDriving { get; set; }

        /// <summary>
        /// Tachograph is always do calcuation by resting with ferry train. But we have to training drivers at 15 days regular rest. This option is because of that. With this options ViolationFerryTrainRest dissapear from results.
        /// </summary>
        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        /// <summary>
        /// This will force regular day rest for each day without driving (availability time doesn't count as driving).
        /// </summary>
        public bool ForceRegularRestForDaysWithNoDriving { get; set; }
        /// <summary>
        /// if zero, whole rest day is checked
        /// </summary>
        public TimeSpan? MinimalValidDailyRestDuration { get; set; }

        /// <summary>
        /// Method for calculation driving time. Default is StandardDrivingCalculationMethod.
        /// </summary>
        public IDrivingCalculationMethod DrivingCalculationMethod
        {
            get { return _drivingCalculationMethod; }
            set { _drivingCalculationMethod = value; }
        }

        #endregion

        #region protected properties

        /// <summary>
        /// Crew-flagged driving, work and availability activities taken from
        /// DriverActivitiesOrdered; built in Initialize.
        /// </summary>
        protected List<DriverActivity> CrewDriverActivitiesOrdered;

        /// <summary>
        /// Decides, in IsDayWithoutDriving, which activities count as driving.
        /// </summary>
        private IDrivingCalculationMethod _drivingCalculationMethod = new StandardDrivingCalculationMethod();

        /// <summary>
        /// Activities after merging; set in Initialize and read by every search below.
        /// </summary>
        protected List<DriverActivity> DriverActivitiesOrdered { get; set; }

        /// <summary>
        /// Set by the virtual GetViolationCreator during Initialize.
        /// </summary>
        protected IDailyRestViolationCreator DailyRestViolationCreator;

        #endregion

        #region public methods

        /// <summary>
        /// Initializes algorithm.
        /// </summary>
        /// <param name="driverActivitiesOrdered">All driver activities ordered by StartTime</param>
        public void Initialize(List<DriverActivity> driverActivitiesOrdered)
        {
            // NoData and rest are merged as one type, while crew and non-crew stretches stay
            // separate. This lets the crew filter below still tell them apart.
            DriverActivitiesOrdered = driverActivitiesOrdered.MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew); //all driver type activities ordered by StartTime
            // Must run after the merge, because it filters the merged list.
            CrewDriverActivitiesOrdered = CrewDriverActivities(DriverActivitiesOrdered); //all crew activities ordered by StartTime as (A), is correct only when DriverActivitiesOrdered is sorted
            DailyRestViolationCreator = GetViolationCreator();
        }

        /// <summary>
        /// Compute daily rest violations in period specified by day rest ordered list.
        /// </summary>
        /// <param name="dailyRestsInWeekOrdered">Daily rest activities ordered by StartTime.</param>
        /// <param name="startOfWeekDate">Used as beggining point of analysis. If null, the start of the first known activity is used.</param>
        /// <param name="endOfWeekDate">Analysis period ending point. If null, the data end is used.</param>
        /// <returns></returns>
        public DailyRestViolationComputeResult TryViolations(List<RestEvent> dailyRestsInWeekOrdered, DateTime? startOfWeekDate, DateTime? endOfWeekDate) {
            // An empty rest list yields null rather than an empty result.
            if (!dailyRestsInWeekOrdered.Any()) 
                {return null; }

            // The methods below receive this copy rather than the caller's list.
            List<RestEvent> dailyRestListInWeekRestList = new List<RestEvent>(dailyRestsInWeekOrdered);
            List<IDriverViolation> analyseResult = new List<IDriverViolation>();
            List<BaseEvent> restEventsList = new List<BaseEvent>();

            // Without an explicit start, the first activity that is neither NoData nor UnknownCode
            // is used. If there is none, the method returns null.
            if (!startOfWeekDate.HasValue)
            {
                DriverActivity firstActivity =
                    DriverActivitiesOrdered.FirstOrDefault(
                        i => i.Type != DriverActivity.ActivityTypes.NoData && i.Type != DriverActivity.ActivityTypes.UnknownCode);

                if (firstActivity == null) { return null; }
                startOfWeekDate = firstActivity.StartTime;
            }

            // Without an explicit end, the last activity with a real end time is used, skipping
            // MinValue and MaxValue ends. If there is none, the method returns null.
            if (!endOfWeekDate.HasValue)
            {
                DriverActivity lastActivity =
                DriverActivitiesOrdered.LastOrDefault(i => i.EndTime != DateTime.MinValue && i.EndTime != DateTime.MaxValue);

                if (lastActivity == null) { return null; }
                endOfWeekDate = lastActivity.EndTime;
            }


            DateTime currentDate = startOfWeekDate.Value;
            int dailyReducedRestCounter1 = 0;
            // Each pass moves currentDate to the end of the chosen rest, so the loop moves forward
            // as long as that rest ends after the period start.
            // DrivingAnalizator.AnalizatorMaxDate caps the loop regardless of the week end.
            while (currentDate < endOfWeekDate && currentDate < DrivingAnalizator.AnalizatorMaxDate)
            {
                DailyRestDescription dailyRestDescription = CreateDailyRestDescription(dailyRestListInWeekRestList, currentDate, endOfWeekDate.Value);

                TimeSpan expectedRestDuration = dailyRestDescription.GetExpectedRestDuration();
                DateTime nextdetectedDayStartTime = GetNextStartDate(dailyRestListInWeekRestList, dailyRestDescription, endOfWeekDate.Value);
                bool isDayWithoutDriving = IsDayWithoutDriving(dailyRestDescription, nextdetectedDayStartTime);

                #region Violation
                // Reduced rest allowances are only considered once the rest is already shorter
                // than the full expectation.
                if (dailyRestDescription.ActualRestDuration < expectedRestDuration)
                {
                    // A rest starting beyond the week end restarts the reduced-rest count.
                    if (dailyRestDescription.DailyRest != null && dailyRestDescription.DailyRest.StartTime > endOfWeekDate)
                    {
                        dailyReducedRestCounter1 = 0;
                    }

                    // Only a plain short rest uses up a reduced-rest allowance. Partial (split)
                    // rests, crew periods, ferry/train rests and forced no-driving days are not
                    // counted.
                    if (!dailyRestDescription.IsDailyPartialRegularRest && !dailyRestDescription.IsCrewDriving && !dailyRestDescription.IsFerryTrainRest && !isDayWithoutDriving)
                    {
                        dailyReducedRestCounter1++;
                        // The counter value is passed in, so the reduced expectation depends on
                        // how many reduced rests have already occurred in this call.
                        expectedRestDuration = dailyRestDescription.GetReducedExpectedRestDuration(dailyReducedRestCounter1);
                    }

                    if (dailyRestDescription.ActualRestDuration < expectedRestDuration) // recompute because of reduced count could change violation state
                    {
                        // The chosen rest may have been built from raw activities, so the
                        // violation is linked to the input rest that spans its real end.
                        DailyRestActivity originalRestActivity = GetOriginalRest(dailyRestListInWeekRestList, dailyRestDescription.DailyRest);

                        DailyRestViolation violation = DailyRestViolationCreator.CreateViolation(dailyRestDescription, originalRestActivity, expectedRestDuration);
                        analyseResult.Add(violation);
                    }
                }
                #endregion

                #region RestEvents
                // Rest events are added for every period, whether or not it produced a violation.
                restEventsList.AddRange(CreateConcreteRestList(dailyRestDescription, dailyReducedRestCounter1, isDayWithoutDriving));
                #endregion

                currentDate = nextdetectedDayStartTime;
            }

            // NextStartDate can lie past endOfWeekDate, because the last rest may end after it.
            // The caller can continue from there.
            return new DailyRestViolationComputeResult
            {
                Violations = analyseResult,
                AlgorithmEvents = restEventsList,
                NextStartDate = currentDate
            };
        }

        #endregion

        #region Public helper methods

        /// <summary>
        /// Created description for period described with startDate and endOfWeekDate.
        /// </summary>
        /// <param name="dailyRestsInWeek">Daily rest activities ordered by StartTime.</param>
        /// <param name="startDate"></param>
        /// <param name="endOfWeekDate"></param>
        /// <returns></returns>
        public DailyRestDescription CreateDailyRestDescription(List<RestEvent> dailyRestsInWeek, DateTime startDate, DateTime endOfWeekDate)
        {
            // Example: a start at 06:00 gives a single-driver window ending at 06:00 on the next
            // day.
            DateTime endDate = startDate + SingleDailyRestBorderTime; // 00:00 + 24
            // Partial regular rests are allowed in the 24-hour search.
            DailyRestActivity dailyRest = GetBestMatchedDailyRestInRange(dailyRestsInWeek, startDate, endDate, false);

            // After this fallback dailyRest is never null, because GetFirstRestAfterDate returns a
            // synthetic rest when nothing follows.
            if (dailyRest == null)
            {
                dailyRest = GetFirstRestAfterDate(dailyRestsInWeek, startDate, endOfWeekDate, false);
            }

            //is crew activty
            DateTime crewEndDate = GetCrewDrivingEndDate(dailyRest, endDate);
            // Crew driving is tested from the period start to the end of the chosen rest.
            CrewDrivingPeriod crewActivityState = IsCrewDrivingPeriod(startDate, crewEndDate, DriverActivitiesOrdered,CrewDriverActivitiesOrdered);

            // Unknown is also retried, because crew activity may only appear inside the longer
            // 30-hour window. Example: a start at 06:00 gives an extended window ending at 12:00
            // on the next day.
            if (crewActivityState == CrewDrivingPeriod.CorrectCrewDrivingPeriod || crewActivityState == CrewDrivingPeriod.Unknown)
            {
                DateTime extendedEndDate = startDate + CrewDailyRestBorderTime; // 00:00 + 30

                // Split partial rests are excluded from the crew search.
                DailyRestActivity dailyRestExtended = GetBestMatchedDailyRestInRange(dailyRestsInWeek, startDate, extendedEndDate, true);

                if (dailyRestExtended == null)
                {
                    dailyRestExtended = GetFirstRestAfterDate(dailyRestsInWeek, startDate, endOfWeekDate, true);
                }

                crewEndDate = GetCrewDrivingEndDate(dailyRestExtended, extendedEndDate);
                crewActivityState = IsCrewDrivingPeriod(startDate, crewEndDate, DriverActivitiesOrdered, CrewDriverActivitiesOrdered);

                // The extended window and rest replace the 24-hour ones only when crew driving is
                // confirmed. Otherwise the 24-hour rest is kept, and the crew flag follows this
                // second check.
                if (crewActivityState == CrewDrivingPeriod.CorrectCrewDrivingPeriod)
                {
                    endDate = extendedEndDate;
                    dailyRest = dailyRestExtended;
                }
            }

            return new DailyRestDescription(dailyRest, crewActivityState == CrewDrivingPeriod.CorrectCrewDrivingPeriod, startDate, endDate);
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Override to supply a different violation creator; it is called once per Initialize.
        /// </summary>
        protected virtual IDailyRestViolationCreator GetViolationCreator()
        {
            return new DailyRestViolationCreator();
        }

        /// <summary>
        /// By default the crew check ends at the rest's end and endDate is ignored.
        /// </summary>
        protected virtual DateTime GetCrewDrivingEndDate(DailyRestActivity dailyRest, DateTime endDate)
        {
            return dailyRest.EndTime;
        }

        /// <summary>
        /// By default the next period starts where the chosen rest ends, whatever other rests
        /// exist.
        /// </summary>
        protected virtual DateTime GetNextStartDate(List<RestEvent> dailyRestsInWeek, DailyRestDescription dailyRestDescr, DateTime endOfWeekDate)
        {
            return dailyRestDescr.DailyRest.EndTime;
        }

        

        #endregion

        #region private helper methods

        /// <summary>
        /// Returns true only when the no-driving option is on and the period from the analysed
        /// start to the next start contains activities without any driving.
        /// </summary>
        private bool IsDayWithoutDriving(DailyRestDescription dailyRestDescription, DateTime nextDayStartTime)
        {
            if (!ForceRegularRestForDaysWithNoDriving) { return false; }

            // Covering search, so activities crossing either border are included.
            List<DriverActivity> dayDriverActivities = DriverActivitiesOrdered.SortedListGetEventsBetweenCovering(
                new DateTime?(dailyRestDescription.AnalyzedPeriodStartDate),
                new DateTime?(nextDayStartTime));


            // A period made only of NoData or UnknownCode is not a no-driving day. An empty list
            // makes the second All true and so also returns false.
            if (dayDriverActivities.All(x => !DrivingCalculationMethod.IsDriving(x)) && !dayDriverActivities.All(x=> x.Type == DriverActivity.ActivityTypes.UnknownCode || x.Type == DriverActivity.ActivityTypes.NoData))
            {
                return true;
            }

            return false;
        }

        private CrewDrivingPeriod IsCrewDrivingPeriod(DateTime beginTime, DateTime endTime, List<DriverActivity> driverActivitiesOrdered, List<DriverActivity> crewDriverActivitiesOrdered)
        {
            //crew crossing period should be at least intersects with crewDrivingActivities
            if (crewDriverActivitiesOrdered.SortedListGetEventsBetweenContactBorder(new DateTime?(beginTime), new DateTime?(endTime)).Count == 0)
            {
                // Without any crew activity touching the window, the period cannot be judged
                // either way.
                return CrewDrivingPeriod.Unknown;
            }

            if (driverActivitiesOrdered.IsCorrectCrewDrivingPeriod(beginTime, endTime, RequierDrivingBeforeCrewWork, IgnoreOneMinuteDriving))
            {
                return CrewDrivingPeriod.CorrectCrewDrivingPeriod;
            }

            return CrewDrivingPeriod.IncorrectCrewDrivingPeriod;
        }

        /// <summary>
        /// Returns the first rest starting at or after afterDate whose type is not exactly
        /// DailyPartialRegularRestActivity, or null. The cast expects daily rest instances.
        /// </summary>
        protected DailyRestActivity GetFirstCorrectDailyRestOccuredAfterDate(List<RestEvent> dailyRestsInWeek, DateTime afterDate)
        {
            return (DailyRestActivity)dailyRestsInWeek.FirstOrDefault(i => i.StartTime >= afterDate && i.GetType() != typeof(DailyPartialRegularRestActivity));

        }

        protected virtual DailyRestActivity GetBestMatchedDailyRestInRange(List<RestEvent> dailyRestsInWeekOrdered, DateTime startDate, DateTime endDate, bool dontReturnDailyPartialRegularRest)
        {
            // Picks rests whose start falls in the window; every element is cast to
            // DailyRestActivity.
            List<DailyRestActivity> restInRange = dailyRestsInWeekOrdered.SortedListGetEventsBetween(new DateTime?(startDate), new DateTime?(endDate), SearchMode.StartTimeBased).Cast<DailyRestActivity>().ToList();

            if (dontReturnDailyPartialRegularRest)
            {
                restInRange.RemoveAll(i => i.GetType() == typeof(DailyPartialRegularRestActivity));
            }

            // Regular rests of full length are preferred. Only if none qualifies is the rest of
            // the group searched, where short ferry rests can also win.
            DailyRestActivity resultRest = GetBestMatchInGroup(restInRange.Where(x => x is DailyRegularRestActivity).ToList(), endDate, false);

            if (resultRest == null)
            {
                resultRest = GetBestMatchInGroup(restInRange, endDate, true);
            }

            TimeSpan resultRestDuration = DailyRestDescription.GetRestDurationMajorPartOnly(resultRest, endDate);
            // When MinimalValidDailyRestDuration is null the lifted comparison is false, so only
            // the ferry rule can trigger the raw-activity search. That rule covers ferry rests
            // shorter than a regular rest.
            if (resultRestDuration < MinimalValidDailyRestDuration ||
                (resultRest != null && resultRest.IsFerryTrainRest && resultRest.Duration < DailyRegularRestActivity.DailyRegularRestTime))
            {
                // Looks through raw activities in the window for a longer rest, excluding the one
                // already chosen.
                DailyRestActivity regularRestBetweenRests = GetMaximalRestBetween(DriverActivitiesOrdered, resultRest, startDate, endDate,
                    dontReturnDailyPartialRegularRest);

                // The replacement must be strictly longer within endDate; otherwise the original
                // choice, possibly null, is kept.
                if (regularRestBetweenRests != null && regularRestBetweenRests.GetRestDurationLimitedToTime(endDate) > resultRestDuration)
                {
                    return regularRestBetweenRests;
                }
            }

            return resultRest;
        }

        /// <summary>
        /// Returns the rest with the longest duration counted up to endDate, or null. Ties keep the
        /// earlier rest, and zero-length rests never win, because the comparison is strict.
        /// </summary>
        private DailyRestActivity GetBestMatchInGroup(List<DailyRestActivity> dailyRests, DateTime endDate, bool includeShortFerryRest)
        {
            DailyRestActivity resultRest = null;
            TimeSpan maxRestDuration = TimeSpan.Zero;

            foreach (DailyRestActivity currentRest in dailyRests)
            {
                TimeSpan restDuration = DailyRestDescription.GetRestDurationMajorPartOnly(currentRest, endDate);

                DailyRegularRestActivity regularRest = currentRest as DailyRegularRestActivity;
                // A regular rest shorter than the regular time is skipped. The exception is a
                // ferry rest when the treat-as-regular option is on and this search allows short
                // ferry rests.
                if (regularRest != null && restDuration < DailyRegularRestActivity.DailyRegularRestTime && (!regularRest.IsFerryTrainRest || !TreatAllFerryTrainRestAsRegularDailyRest || includeShortFerryRest == false)) continue;

                if (restDuration > maxRestDuration)
                {
                    maxRestDuration = restDuration;
                    resultRest = currentRest;
                }
            }

            if (resultRest != null)
            {
                return resultRest;
            }

            return null;
        }

        private DailyRestActivity GetFirstRestAfterDate(List<RestEvent> dailyRestsInWeek, DateTime afterDate, DateTime endOfWeekDate, bool dontReturnDailyPartialRegularRest)
        {
            // The removal below works on this copy, so the caller's list keeps its partial rests.
            List<RestEvent> dailyRestCorrectTimeOnly = new List<RestEvent>(dailyRestsInWeek);

            if (dontReturnDailyPartialRegularRest)
            {
                dailyRestCorrectTimeOnly.RemoveAll(i => i.GetType() == typeof(DailyPartialRegularRestActivity));
            }

            // Relies on the list being ordered by start time to get the earliest match.
            RestEvent dailyRest = dailyRestCorrectTimeOnly.FirstOrDefault(i => i.StartTime >= afterDate);

            if (dailyRest == null)
            {
                // The synthetic rest starts at the week end. Its end, used as the next start, lies
                // past the week end and so stops the loop in TryViolations.
                return new DailyRegularRestActivity() { StartTime = endOfWeekDate, EndTime = endOfWeekDate + DailyRegularRestActivity.DailyRegularRestTime };
            }

            return (DailyRestActivity)dailyRest;
        }

        public DailyRestActivity GetMaximalRestBetween(List<DriverActivity> sortedDriverActivities, RestEvent ignoreThisRest, DateTime startTime, DateTime endTime, bool dontReturnDailyPartialRegularRest)
        {
            // Raw rest activities between the times, not cut at the borders, and without
            // ignoreThisRest.
            List<DriverActivity> restActivities = sortedDriverActivities.SortedListGetAllRestsBetweenNotCutted(ignoreThisRest, startTime, endTime);

            if (restActivities.Count > 0)
            {
                DriverActivity longestActivity;

                // A split rest made of two qualifying parts is preferred over a single longest
                // rest when partial rests are allowed.
                if (!dontReturnDailyPartialRegularRest)
                {
                    DailyPartialRegularRestActivity partialRest = TryGetPartialRest(restActivities, endTime);
                    if (partialRest != null)
                    {
                        return partialRest;
                    }
                }

                // Ranks rests by the length counted only up to endTime. Ties keep list order,
                // because OrderByDescending is stable.
                longestActivity = restActivities.OrderByDescending(i =>
                    // recompute duration only if regular daily rest could be check with those activities
                    GetActivityDurationLimitedToTime(i, endTime)
                ).First();

                // With the option on, a ferry/train rest is reported as a regular rest flagged as
                // ferry.
                if (longestActivity.FerryTrainCrossing && TreatAllFerryTrainRestAsRegularDailyRest)
                {
                    return new DailyRegularRestActivity { StartTime = longestActivity.StartTime, EndTime = longestActivity.EndTime, IsFerryTrainRest = true };
                }

                // Any other longest rest is reported as reduced, keeping its full uncut bounds.
                return new DailyReducedRestActivity()
                {
                    StartTime = longestActivity.StartTime,
                    EndTime = longestActivity.EndTime,
                };
            }

            return null;
        }

        /// <summary>
        /// Example: an activity from 20:00 to 06:00 with a limit of 04:00 gives 8 hours. A limit at
        /// or before 20:00 gives zero, and one at or after 06:00 gives the full duration.
        /// </summary>
        public TimeSpan GetActivityDurationLimitedToTime(DriverActivity activity, DateTime timeLimit)
        {
            if (timeLimit >= activity.EndTime)
            {
                return activity.Duration;
            }

            if (timeLimit <= activity.StartTime)
            {
                return TimeSpan.Zero;
            }

            return timeLimit - activity.StartTime;
        }

        private DailyPartialRegularRestActivity TryGetPartialRest(List<DriverActivity> restActivities, DateTime endTime)
        {
            // Returns null unless two rests can form a first part followed by a longer second
            // part.
            if (restActivities.Count < 2) { return null; }

            // Qualification uses the full duration, but ranking uses the duration cut at endTime.
            List<DriverActivity> restActivitiesOrderedDesc = restActivities.
                Where(i => i.Duration >= FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime).
                OrderByDescending(i => GetActivityDurationLimitedToTime(i, endTime)).ToList();

            if (restActivitiesOrderedDesc.Count < 2) { return null; }

            // The longest rest becomes the second part. The first part is the longest other rest
            // that ends before it starts.
            DriverActivity secondPart = restActivitiesOrderedDesc.First();
            DriverActivity firstPart = restActivitiesOrderedDesc.FirstOrDefault(i => i.EndTime < secondPart.StartTime);

            if (firstPart == null) { return null; }

            // The first part's end is set to its start plus the minimal first-part time, not to
            // its actual end.
            return new DailyPartialRegularRestActivity
            {
                StartTime = firstPart.StartTime,
                FirstPartRestEndTime = firstPart.StartTime + FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime,
                SecondPartRestStartTime = secondPart.StartTime,
                EndTime = secondPart.EndTime,
            };
        }

        private List<DriverActivity> CrewDriverActivities(List<DriverActivity> driverActivitiesOrdered)
        {
            // Only crew-flagged driving, work and availability count. The result is sorted again
            // by start time.
            return driverActivitiesOrdered.FindAll(i => i.Crew &&
                                                        (i.Type == DriverActivity.ActivityTypes.Driving ||
                                                         i.Type == DriverActivity.ActivityTypes.Work ||
                                                         i.Type == DriverActivity.ActivityTypes.Availability)).OrderBy(i => i.StartTime).ToList();
        }

        /// <summary>
        /// One concrete rest event per period; overriding it can emit more or different events.
        /// </summary>
        protected virtual List<BaseEvent> CreateConcreteRestList(DailyRestDescription dailyRestDescr, int dailyReducedRestCount, bool isDayWithoutDriving)
        {
            return new List<BaseEvent> { dailyRestDescr.CreateConcreteRest(dailyReducedRestCount, isDayWithoutDriving) };
        }

        /// <summary>
        /// Considers only input rests whose type derives from DailyRestActivity and that span the
        /// detected rest's real end. The lowest RestTypeOrderIndex wins, and null means no match.
        /// </summary>
        private DailyRestActivity GetOriginalRest(List<RestEvent> dailyRestsInWeek, DailyRestActivity dailyRestDetected)
        {
            return dailyRestsInWeek.
                Where(i => i.GetType().IsSubclassOf(typeof(DailyRestActivity))).ToList().Cast<DailyRestActivity>().
                Where(i => i.StartTime <= dailyRestDetected.RealRestEndTime && i.EndTime >= dailyRestDetected.RealRestEndTime).
                OrderBy(i => i.RestTypeOrderIndex).
                FirstOrDefault();
        }

        #endregion
    }
}
