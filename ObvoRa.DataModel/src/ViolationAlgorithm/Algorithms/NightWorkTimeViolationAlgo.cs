/*
 * Flags days on which a driver's combined driving and work go over ten hours while some of that
 * work falls inside a configured night interval. Processs walks driver days from a day-boundaries
 * calculator. The calculator is fed the activities and the daily rests taken from
 * PostAlgorithmEventsOrdered, so that property must be set before the call. Each day that is
 * checked becomes a 24-hour NightWorkDayActivity that starts at the calculated day start. The
 * activities clipped to that window are tested for night work, and then CheckViolation sums them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.DayBoundriesCalculators;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;


namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class NightWorkTimeViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
    {
        /// <summary>
        /// Limit for the summed driving and work of one day. Only the amount above it becomes the
        /// violation size.
        /// </summary>
        public static readonly TimeSpan MaxWorkTimeWithNightTimeWork = new TimeSpan(10, 0, 0);

        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Driver _driver;

        /// <summary>
        /// Both lists are replaced at the start of each Processs call, so they hold only that
        /// call's results. They are null before the first call.
        /// </summary>
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _dayActivities;
        
        public NightWorkTimeViolationAlgo(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driver = driver;
        }

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _dayActivities;

        /// <summary>
        /// Returns a new empty list on every read, because this algorithm produces no conditions.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions => new List<EventCondition>();

        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }
        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _dayActivities = new List<BaseEvent>();


            // With zero or one activity, the method ends here with empty result lists.
            if (driverActivities.Count <= 1)
            {
                return;
            }

            var configuration = _modelCreator.Create<TimesheetDriverConfigurationModel>().Configuration;

            var dailyRestActivities =
                PostAlgorithmEventsOrdered.Where(x => x is DailyRestActivity).Cast<DailyRestActivity>();


            // The period runs from the end of the first activity to the start of the last one.
            var dayBoundariesCalculator = new TimesheetDayBoundariesCalculatorBasedOnActivity(_unitOfWorkFactory, _driver,
                null, null, new DriverActivityForAllVehiclesValidator())
            {
                PeriodActivities = driverActivities,
                PeriodDayRests = dailyRestActivities.SelectMany(TimesheetCalculatorDayRest.CreateFromDailyRest).ToList(),
                PeriodUtcStartDate = driverActivities.First().EndTime,
                PeriodUtcEndDate = driverActivities.Last().StartTime
            };       
            // Moves the calculator to its first day before the loop reads CurrentDay.
            dayBoundariesCalculator.CalculateNextDay();

            while (dayBoundariesCalculator.CurrentDay <= DrivingAnalizator.AnalizatorMaxDate)
            {
                // Days with no resolved boundaries, or before the first amounts change, are
                // skipped. The calculator still moves to the next day so the loop does not repeat
                // the same day.
                if (dayBoundariesCalculator.CurrentDayStart == null ||
                    dayBoundariesCalculator.CurrentDayEnd == null ||
                    dayBoundariesCalculator.CurrentDay < ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                {
                    dayBoundariesCalculator.CalculateNextDay();
                    continue;
                }

                // From the second mobility package change onward this rule is not checked. Days
                // only move forward, so the whole run ends here.
                if (dayBoundariesCalculator.CurrentDay >= ViolationAmountsChangesHistory.MobilityPackageSecondChange)
                    return;

                var newDay = new NightWorkDayActivity
                {
                    StartTime = dayBoundariesCalculator.CurrentDayStart.Value,
                    EndTime = dayBoundariesCalculator.CurrentDayStart.Value.AddHours(24)
                };
                _dayActivities.Add(newDay);

                // Activities that overlap the window are clipped at its borders, so later sums
                // count only time inside these 24 hours.
                var activitiesIn24Period = driverActivities
                    .SortedListGetEventsBetweenCutAtBorder(newDay.StartTime, newDay.EndTime);

                var today = dayBoundariesCalculator.CurrentDay.Value;
                // Despite their names, firstDayTimeStart and nextDayTimeStart are the start and
                // end of the calendar day's night interval, in UTC. For example, with a configured
                // start of 00:00 and end of 04:00, it covers today from 00:00 to 04:00 local time.
                var firstDayTimeStart = GetFirstDayNightTimeStart(today, configuration);
                var nextDayTimeStart =  GetFirstDayNightTimeEnd(today, configuration);

                // The same interval one day later, because a 24-hour window that starts mid-day
                // can reach the next day's night hours.
                var firstDayTimeEnd = firstDayTimeStart.AddDays(1);
                var nextDayTimeEnd = nextDayTimeStart.AddDays(1);

                if (AnyWorkActivitiesInPeriod(firstDayTimeStart, nextDayTimeStart, activitiesIn24Period) ||
                    AnyWorkActivitiesInPeriod(firstDayTimeEnd, nextDayTimeEnd, activitiesIn24Period))
                {
                    // Night work alone is not a violation. It only triggers the ten-hour check on
                    // the whole window.
                    CheckViolation(newDay.StartTime, newDay.EndTime, activitiesIn24Period);
                }

                dayBoundariesCalculator.CalculateNextDay();
            }
        }

        private void CheckViolation(
            DateTime dayStartTime,
            DateTime dayEndTime,
            IEnumerable<DriverActivity> activitiesIn24Period)
        {
            // Only Driving and Work count. For example, 6h driving plus 5h30 work gives 11h30,
            // which is 1h30 over the limit.
            TimeSpan workTime = activitiesIn24Period
                .Where(x => x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work)
                .ToList()
                .Aggregate(TimeSpan.Zero, (sum, activity) => activity.Duration + sum);

            // Exactly ten hours is still allowed.
            if (workTime <= MaxWorkTimeWithNightTimeWork)
                return;

            // The violation covers the whole 24-hour window, not only the activities that caused
            // it.
            _violation.Add(new NightTimeWorkViolation
            {
                ViolationStartTime = dayStartTime,
                ViolationEndTime = dayEndTime,
                ViolationSize = workTime - MaxWorkTimeWithNightTimeWork
            });
        }

        /// <summary>
        /// Adds the configured time of day to the date and converts the result to UTC.
        /// GetFirstDayNightTimeEnd does the same with the configured end time.
        /// </summary>
        private DateTime GetFirstDayNightTimeStart(DateTime dayDate, TimesheetConfiguration configuration)
        {
            return (dayDate + configuration.WorkTimeLimitIntervalStartTime).ProcessInvalidLocalDate().ConvertToUniversalTime();
        }

        private DateTime GetFirstDayNightTimeEnd(DateTime dayDate, TimesheetConfiguration configuration)
        {
            return (dayDate + configuration.WorkTimeLimitIntervalEndTime).ProcessInvalidLocalDate().ConvertToUniversalTime();
        }

        private bool AnyWorkActivitiesInPeriod(DateTime nightTimeStart,
            DateTime nightTimeEnd, List<DriverActivity> activities)
        {
            // Clips the day's activities again to the night interval and reports whether any
            // Driving or Work piece remains.
            return activities
                .SortedListGetEventsBetweenCutAtBorder(nightTimeStart, nightTimeEnd)
                .Any(x => x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work);
        }
    }
}
