/*
 * Wraps one daily rest with what is needed to judge it: its duration counted only up to the
 * analyzed period's end, whether it is split, crew or ferry/train rest, and the period bounds.
 * Callers compare GetExpectedRestDuration or GetReducedExpectedRestDuration with
 * ActualRestDuration. CreateConcreteRest then turns the generic rest into a concrete regular,
 * split, crew or reduced rest object. The static helpers measure any rest against an end time and
 * give zero for a null rest.
 */
using System;
using System.Runtime.Remoting.Messaging;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DailyRestDescription
    {
        /// <summary>
        /// Initializes the DailyRestDescription with data describing the modified daily rest
        /// </summary>
        /// <param name="dailyRest">The modified daily rest</param>
        /// <param name="isCrewDriving">Determines if the daily rest is part of a crew driving</param>
        /// <param name="analyzedPeriodStartDate"></param>
        /// <param name="analyzedPeriodEndDate"></param>
        public DailyRestDescription(DailyRestActivity dailyRest, bool isCrewDriving, DateTime analyzedPeriodStartDate, DateTime analyzedPeriodEndDate)
        {
            DailyRest = dailyRest;
            // Cut at the analyzed period's end, so rest after the period's border does not count
            // toward this period.
            ActualRestDuration = GetRestDuration(dailyRest, analyzedPeriodEndDate);
            // Exact runtime type comparison: a subclass of DailyPartialRegularRestActivity is not
            // treated as a split rest here.
            IsDailyPartialRegularRest = (dailyRest.GetType() == typeof(DailyPartialRegularRestActivity));
            IsCrewDriving = isCrewDriving;
            IsFerryTrainRest = DailyRest?.IsFerryTrainRest ?? false;
            AnalyzedPeriodStartDate = analyzedPeriodStartDate;
            AnalyzedPeriodEndDate = analyzedPeriodEndDate;
        }

        /// <summary>
        /// The original daily rest activity
        /// </summary>
        public DailyRestActivity DailyRest { get; private set; }

        /// <summary>
        /// Gets the daily rest duration
        /// </summary>
        public TimeSpan ActualRestDuration { get; private set; }

        /// <summary>
        /// Determines if the daily rest is a "split in two" daily rest
        /// </summary>
        public bool IsDailyPartialRegularRest { get; private set; }

        /// <summary>
        /// Determines if the daily rest is part of a crew driving
        /// </summary>
        public bool IsCrewDriving { get; private set; }

        /// <summary>
        /// Determines if the daily rest is part of a ferry / train crossing
        /// </summary>
        public bool IsFerryTrainRest { get; private set; }

        /// <summary>
        /// Determines the Analyzed Period's Start Date
        /// </summary>
        public DateTime AnalyzedPeriodStartDate { get; private set; }

        /// <summary>
        /// Determines the Analyzed Period's End Date
        /// </summary>
        public DateTime AnalyzedPeriodEndDate { get; private set; }

        /// <summary>
        /// Not the span between the two dates: it is the border time from
        /// DailyRestViolationCompute, chosen by crew or single driving.
        /// </summary>
        public TimeSpan AnalyzedPeriodDuration => IsCrewDriving ? DailyRestViolationCompute.CrewDailyRestBorderTime : DailyRestViolationCompute.SingleDailyRestBorderTime;

        /// <summary>
        /// Gets the daily rest's expected duration
        /// </summary>
        public TimeSpan GetExpectedRestDuration()
        {
            return GetExpectedRestDuration(IsCrewDriving, IsDailyPartialRegularRest);
        }

        private TimeSpan GetExpectedRestDuration(bool crewDriving, bool dailyPartialRegularRest)
        {
            // Crew driving is checked first, so a split crew rest still expects the reduced time.
            // A ferry/train crossing is the only thing that sends a crew rest on to the split or
            // regular expectation.
            if ((crewDriving)&&(!IsFerryTrainRest)) return DailyReducedRestActivity.DailyReducedRestTime;
            if (dailyPartialRegularRest) return DailyPartialRegularRestActivity.DailyPartialRegularRestTime;
            return DailyRegularRestActivity.DailyRegularRestTime;
        }

        public TimeSpan GetReducedExpectedRestDuration(int dailyReducedRestCount)
        {
            // A count up to and including the permitted weekly number still allows the reduced
            // time. With a permitted count of N, count N gives the reduced time and N+1 the
            // regular time.
            if (dailyReducedRestCount <= DailyRestViolationCompute.PermissibleDailyReducedRestPerWeekCount) return DailyReducedRestActivity.DailyReducedRestTime;
            return DailyRegularRestActivity.DailyRegularRestTime;
        }

        public static TimeSpan GetRestDuration(DailyRestActivity dailyRestActivity, DateTime endOfDay)
        {
            if (dailyRestActivity == null) return TimeSpan.Zero;

            return dailyRestActivity.GetRestDurationLimitedToTime(endOfDay);
        }

        public static TimeSpan GetRestDurationMajorPartOnly(DailyRestActivity dailyRestActivity, DateTime endOfDay)
        {
            if (dailyRestActivity == null) return TimeSpan.Zero;

            var time = GetRestDuration(dailyRestActivity, endOfDay);
            // For split rests only the major second part counts. With first-part time F and
            // second-part time S, a measured time below F gives zero, F plus half of S gives half
            // of S, and F plus S or more is returned whole.
            if (dailyRestActivity is DailyPartialRegularRestActivity)
            {
                if (time < FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime)
                    return TimeSpan.Zero;

                if (time < (FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime + SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime))
                    return time - FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime;
            }
            return time;
        }


        public BaseEvent CreateConcreteRest(int dailyReducedRestCount, bool isDayWithoutDriving)
        {
            // Builds a new rest object from the description's state. DailyRest itself is not
            // modified here.
            var dailyRest = DailyRest;
            var crewDriving = IsCrewDriving;
            var actualRestDuration = ActualRestDuration;
            var periodEndTime = AnalyzedPeriodEndDate;

            var restStartTime = dailyRest.StartTime;
            var restEndTime = dailyRest.EndTime;
            // The earlier of period end and rest end, so a rest running past the period is
            // accepted only up to the border.
            var restAcceptableEndTime = periodEndTime < dailyRest.EndTime ? periodEndTime : dailyRest.EndTime;

            // Split rests are handled first and keep both part boundaries, whatever the crew or
            // duration settings.
            if (dailyRest is DailyPartialRegularRestActivity dailyPartialRegularRest)
            {
                return new DailyPartialRegularRestActivity
                {
                    StartTime = restStartTime,
                    FirstPartRestEndTime = dailyPartialRegularRest.FirstPartRestEndTime,
                    SecondPartRestStartTime = dailyPartialRegularRest.SecondPartRestStartTime,
                    EndTime = restEndTime,
                    RestAcceptableEndTime = restAcceptableEndTime
                };
            }

            var dailyRegularRest = dailyRest as DailyRegularRestActivity;
            // && binds tighter than ||, so a ferry/train regular rest becomes regular even under
            // crew driving or when short. Otherwise a single driver needs the full regular time.
            if (((!crewDriving) && (actualRestDuration >= DailyRegularRestActivity.DailyRegularRestTime) || (dailyRegularRest?.IsFerryTrainRest == true)))
            {
                var restActivity = new DailyRegularRestActivity
                {
                    StartTime = restStartTime,
                    EndTime = restEndTime,
                    RestAcceptableEndTime = restAcceptableEndTime
                };
                // Ferry/train data is copied only from a regular source rest. For other types it
                // stays null, zero or false.
                restActivity.FerryTrainEntryStartTime = dailyRegularRest?.FerryTrainEntryStartTime;
                restActivity.FerryTrainExitStartTime = dailyRegularRest?.FerryTrainExitStartTime;
                restActivity.FerryTrainEntryDuration = dailyRegularRest?.FerryTrainEntryDuration ?? TimeSpan.Zero;
                restActivity.FerryTrainExitDuration = dailyRegularRest?.FerryTrainExitDuration ?? TimeSpan.Zero;
                restActivity.IsFerryTrainRest = dailyRegularRest?.IsFerryTrainRest ?? false;
                return restActivity;
            }

            // A crew rest that reaches the reduced time is crew regular; a shorter one is
            // irregular.
            if (crewDriving)
            {
                if (actualRestDuration >= DailyReducedRestActivity.DailyReducedRestTime)
                {
                    return new DailyCrewRegularRestActivity
                    {
                        StartTime = restStartTime,
                        EndTime = restEndTime,
                        RestAcceptableEndTime = restAcceptableEndTime
                    };
                }

                return new DailyCrewIrregularRestActivity
                {
                    StartTime = restStartTime,
                    EndTime = restEndTime,
                    RestAcceptableEndTime = restAcceptableEndTime
                };
            }

            // || binds loosest, so a day without driving alone yields a regular rest. Otherwise
            // the weekly reduced quota must be used up and the rest must strictly exceed the
            // reduced time. A rest of exactly the reduced time stays reduced.
            if ((isDayWithoutDriving == true) || (GetReducedExpectedRestDuration(dailyReducedRestCount) == DailyRegularRestActivity.DailyRegularRestTime) && dailyRest.GetRestDurationLimitedToTime(periodEndTime) > DailyReducedRestActivity.DailyReducedRestTime)
            {
                return new DailyRegularRestActivity
                {
                    StartTime = restStartTime,
                    EndTime = restEndTime,
                    RestAcceptableEndTime = restAcceptableEndTime
                };
            }

            // Single driver below the regular time with quota left: the count passed in becomes
            // this rest's reduced rest number.
            return new DailyReducedRestActivity
            {
                StartTime = restStartTime,
                EndTime = restEndTime,
                RestAcceptableEndTime = restAcceptableEndTime,
                DailyReducedRestNumber = dailyReducedRestCount
            };


        }
    }
}
