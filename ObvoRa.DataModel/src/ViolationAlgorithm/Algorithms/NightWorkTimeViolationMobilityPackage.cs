/*
 * Flags day activities that include driving or work inside the configured night window and more
 * than ten hours of driving plus work in total, for day activities ending on or after
 * MobilityPackageSecondChange. Processs reads the day activities from PostAlgorithmEventsOrdered
 * rather than from its algorithmEventsOrdered argument, so that property must be assigned before
 * the call. CheckViolationForDayActivity scans the local dates of each day activity for night
 * work, and on the first hit CheckViolation totals the working time and records at most one
 * NightTimeWorkViolation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.ViolationsCharges;


namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class NightWorkTimeViolationMobilityPackage : IPostViolationProcessAlgo
    {
        #region Constructors

        public NightWorkTimeViolationMobilityPackage(IModelCreator modelCreator)
        {
            _modelCreator = modelCreator;
        }

        #endregion

        #region Public Properties

        public IEnumerable<IDriverViolation> Violations
        {
            get
            {
                return _violation;
            }
        }

        public IEnumerable<BaseEvent> AlgorithmEvents
        {
            get { return _dayActivities; }
        }

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get { return new List<EventCondition>(); }
        }

        #endregion

        #region Public Methods

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            // Both lists are recreated on every call, so Violations reflects only the latest run,
            // including runs that end at the early return below.
            _violation = new List<IDriverViolation>();
            _dayActivities = new List<BaseEvent>();

            // With one activity or none, the method returns early and Violations is an empty list
            // rather than null.
            if (driverActivities.Count <= 1)
                return;

            var configuration = _modelCreator.Create<TimesheetDriverConfigurationModel>().Configuration;

            // Keeps only events whose runtime type is exactly DayActivity, so subclasses are
            // excluded. The cutoff is converted to UTC so it can be compared with the UTC end
            // times.
            var dayActivities = PostAlgorithmEventsOrdered.FindAll(i => i.GetType() == typeof (DayActivity))
                .Cast<DayActivity>().Where(
                    x => x.EndTime >= ViolationAmountsChangesHistory.MobilityPackageSecondChange.ConvertToUniversalTime())
                .ToList();

            foreach (var dayActivity in dayActivities)
            {
                CheckViolationForDayActivity(dayActivity, configuration);
            }
        }

        #endregion
        
        #region Privae Methods

        private void CheckViolationForDayActivity(DayActivity dayActivity, TimesheetConfiguration timesheetConfiguration )
        {
            // A day activity whose StartTime is DateTime.MaxValue is skipped before its local date
            // is used as the loop start.
            if(dayActivity.StartTime == DateTime.MaxValue)
                return;

            // Steps through local calendar dates inclusively. For example, a day activity from
            // 22:00 on the 3rd to 08:00 on the 4th checks the 3rd and the 4th.
            for (var dayDate = dayActivity.StartTime.ConvertToLocalTime().Date;
                dayDate <= dayActivity.EndTime.ConvertToLocalTime().Date;
                dayDate = dayDate.AddDays(1))
            {
                var firstDayNightTimeStart = GetFirstDayNightTimeStart(dayDate, timesheetConfiguration);
                var firstDayNightTimeEnd = GetFirstDayNightTimeEnd(dayDate, timesheetConfiguration);

                // The same window one day later is also tested, so the night after the last local
                // date is covered too.
                var secondDayNightTimeStart = firstDayNightTimeStart.AddDays(1);
                var secondDayNightTimeEnd = firstDayNightTimeEnd.AddDays(1);
                
                // Activities are cut at the window borders before the type test, so any overlap
                // counts. The return after CheckViolation stops the scan at the first matching
                // date.
                if (AnyWorkActivitiesInPeriod(firstDayNightTimeStart, firstDayNightTimeEnd,
                           dayActivity.DayActivities) ||
                       AnyWorkActivitiesInPeriod(secondDayNightTimeStart, secondDayNightTimeEnd,
                           dayActivity.DayActivities))
                {
                    CheckViolation(dayActivity.StartTime, dayActivity.EndTime, dayActivity.DayActivities);
                    return;
                }
            }
        }

        private void CheckViolation(DateTime dayStartTime, DateTime dayEndTime, List<DriverActivity> activitiesInPeriod)
        {
            // Sums Driving and Work across the whole day activity, not only its night portion.
            var workingTimeDuration = activitiesInPeriod
                .Where(
                    x =>
                        x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work)
                .Aggregate(TimeSpan.Zero, (sum, activity) => activity.Duration + sum);


            // Exactly ten hours is still allowed. For example, 11h30m of work gives a violation of
            // size 1h30m spanning the whole day activity.
            if (workingTimeDuration <= MaxWorkTimeWithNightTimeWork)
                return;

            _violation.Add(new NightTimeWorkViolation
            {
                ViolationStartTime = dayStartTime,
                ViolationEndTime = dayEndTime,
                ViolationSize = workingTimeDuration - MaxWorkTimeWithNightTimeWork
            });
        }

        private DateTime GetFirstDayNightTimeStart(DateTime dayDate, TimesheetConfiguration configuration)
        {
            // The configured time of day is added to the local date, adjusted by
            // ProcessInvalidLocalDate, then converted to UTC to match the activity times.
            return (dayDate + configuration.WorkTimeLimitIntervalStartTime).ProcessInvalidLocalDate()
                .ConvertToUniversalTime();
        }

        private DateTime GetFirstDayNightTimeEnd(DateTime dayDate, TimesheetConfiguration configuration)
        {
            return (dayDate + configuration.WorkTimeLimitIntervalEndTime).ProcessInvalidLocalDate().ConvertToUniversalTime();
        }
        

        private bool AnyWorkActivitiesInPeriod(DateTime nightTimeStart, DateTime nightTimeEnd,
            List<DriverActivity> activities)
        {
            return
                activities.SortedListGetEventsBetweenCutAtBorder(nightTimeStart,
                    nightTimeEnd)
                    .Any(
                        x =>
                            x.Type == DriverActivity.ActivityTypes.Driving ||
                            x.Type == DriverActivity.ActivityTypes.Work);
        }
        #endregion

        #region Commons

        public static readonly TimeSpan MaxWorkTimeWithNightTimeWork = new TimeSpan(10, 0, 0);
        private readonly IModelCreator _modelCreator;
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _dayActivities;

        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        #endregion



        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }
    }
}
