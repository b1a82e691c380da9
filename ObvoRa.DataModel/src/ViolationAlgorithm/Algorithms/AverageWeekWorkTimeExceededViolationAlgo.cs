/*
 * Checks each settlement period that does not end before the first activity, and compares its
 * total driving and work time with 48 hours per week, counting partial weeks as fractions.
 * Processs loads the settlement configuration and checks the periods already defined there. It
 * then keeps generating periods of the current configured length in months until they reach the
 * end of the last activity. CheckViolationForPeriod sums the time inside one period and records a
 * violation sized by the average excess per week, rounded up to whole hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class AverageWeekWorkTimeExceededViolationAlgo : IDriverViolationAlgo
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Rebuilt on each Processs call; Violations is null before the first call.
        /// </summary>
        private List<IDriverViolation> _violations;

        private static readonly TimeSpan MaxAverageWeekWorkTime = new TimeSpan(48, 0, 0);

        public IEnumerable<IDriverViolation> Violations => _violations;

        /// <summary>
        /// This algorithm produces no conditions or events; each access returns a new empty list.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions => new List<EventCondition>();

        public IEnumerable<BaseEvent> AlgorithmEvents => new List<BaseEvent>();

        public AverageWeekWorkTimeExceededViolationAlgo(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void Processs(List<DriverActivity> driverActivities,
            List<BaseEvent> algorithmEventsOrdered)
        {
            _violations = new List<IDriverViolation>();
            TimesheetSettlementPeriodConfigurationModel timesheetSettlementPeriodConfigurationModel = new TimesheetSettlementPeriodConfigurationModel(_unitOfWorkFactory);
            timesheetSettlementPeriodConfigurationModel.RefreshModel();

            // Only driving and work with real start and end times count. The first and last of
            // these give the range to check, so the input is expected in time order.
            var activities = driverActivities
                .Where(x => x.StartTime > DateTime.MinValue && x.EndTime < DateTime.MaxValue &&
                            (x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work)).ToList();
            // With no qualifying activity, the violation list stays empty.
            if (!activities.Any()) return;
            var startTime = activities.First().StartTime.ConvertToLocalTime();
            var endTime = activities.Last().EndTime.ConvertToLocalTime();

            var config = timesheetSettlementPeriodConfigurationModel.SettlementPeriodConfiguration;
            var periodStartDate = config.SettlementFirstDay;
            
            foreach (var period in config.ExistingPeriods)
            {
                // Set before the skip, so new periods after the loop start the day after the last
                // existing period, whether or not that period was checked.
                periodStartDate = period.PeriodEndDate.AddDays(1);
                // Periods ending before the first activity are skipped.
                if (period.PeriodEndDate < startTime)
                    continue;
                CheckViolationForPeriod(period.PeriodStartDate, period.PeriodEndDate, activities);
            }

            while (periodStartDate < endTime)
            {
                var firstDay = periodStartDate;
                // For example, a start on the 1st of a month with a 3-month duration ends on the
                // last day of the third month, and the next period starts the day after.
                var lastDay = periodStartDate.AddMonths(config.GetCurrentPeriodDuration()).AddDays(-1);
                CheckViolationForPeriod(firstDay, lastDay, activities);
                periodStartDate = lastDay.AddDays(1);
            }
        }

        private void CheckViolationForPeriod(DateTime periodStartDate, DateTime periodEndDate, List<DriverActivity> workActivities)
        {
            var periodFirstDayForGoodWeek = GetFirstDayForPeriodForGoodWeek(periodStartDate);
            var periodLastDayForGoodWeek = GetLastDayForPeriodForGoodWeek(periodEndDate);
            // Sums activity time from the UTC start of the first day to the UTC start of the day
            // after the last day, so the whole last day counts.
            var workTimeForPeriod =
                TimeSpan.FromTicks(
                    workActivities.SortedListGetEventsBetweenCutAtBorder(periodStartDate.ConvertToUniversalTime(),
                            periodEndDate.AddDays(1).ConvertToUniversalTime()).ToList().Sum(x => x.Duration.Ticks));
            // Full Monday-to-Sunday weeks plus the leading and trailing days as sevenths; for
            // whole-day dates these add up to the period's day count divided by 7. For example, a
            // 31-day period starting on a Thursday gives 4/7 + 3 + 6/7 = 31/7, about 4.43 weeks,
            // so the limit is about 212.6 hours.
            var numberOfWeeksInPeriod = GetNumberOfComplitedWeeksInMonth(periodFirstDayForGoodWeek, periodLastDayForGoodWeek) +
                                             GetFirstIncompleteWeek(periodStartDate, periodFirstDayForGoodWeek) +
                                             GetLastIncompleteWeek(periodEndDate, periodLastDayForGoodWeek);
            var maximumTimeForPeriod = numberOfWeeksInPeriod * MaxAverageWeekWorkTime.TotalHours;
            if (workTimeForPeriod.TotalHours > maximumTimeForPeriod)
            {
                // Average excess per week, rounded up. With 230 hours in the period above, (230 -
                // 212.6) / 4.43 is about 3.9, so the violation size is 4 hours.
                var timeOver =(int)Math.Ceiling((workTimeForPeriod.TotalHours - maximumTimeForPeriod) / numberOfWeeksInPeriod);
                // The violation runs from the period's first day to the start of its last day, in
                // UTC.
                _violations.Add(new AverageWeekWorkTimeExceededViolation()
                {
                    ViolationStartTime = periodStartDate.ConvertToUniversalTime(),
                    ViolationEndTime = periodEndDate.ConvertToUniversalTime(),
                    ViolationSize = TimeSpan.FromHours(timeOver)
                });
            }
        }

        private double GetNumberOfComplitedWeeksInMonth(DateTime periodFirstDay, DateTime periodEndDate)
        {
            // Inclusive day count of the Monday-to-Sunday span divided by 7. It is negative when
            // the period holds no full week, and the leading and trailing parts make up the
            // difference.
            return ((double)((periodEndDate - periodFirstDay).Days + 1)) / (double)7;
        }

        private double GetFirstIncompleteWeek(DateTime periodFirstDay, DateTime periodStartDateForGoodWeek)
        {
            // Zero when the period starts on a Monday; otherwise the days before the first Monday,
            // as a fraction of a week.
            if (periodFirstDay == periodStartDateForGoodWeek)
                return 0;
            return (double)((periodStartDateForGoodWeek - periodFirstDay).Days) / (double)7;
        }

        private double GetLastIncompleteWeek(DateTime periodLastDay, DateTime periodLastDateForGoodWeek)
        {
            // Zero when the period ends on a Sunday; otherwise the days after the last Sunday, as
            // a fraction of a week.
            if (periodLastDay == periodLastDateForGoodWeek)
                return 0;
            return (double)((periodLastDay - periodLastDateForGoodWeek).Days) / (double)7;
        }

        private DateTime GetFirstDayForPeriodForGoodWeek(DateTime periodFirstDay)
        {
            // Moves forward at most six days, to the first Monday on or after the period start.
            while (periodFirstDay.DayOfWeek != DayOfWeek.Monday)
            {
                periodFirstDay = periodFirstDay.AddDays(1);
            }
            return periodFirstDay;
        }

        private DateTime GetLastDayForPeriodForGoodWeek(DateTime periodLastDay)
        {
            // Moves back at most six days, to the last Sunday on or before the period end.
            while (periodLastDay.DayOfWeek != DayOfWeek.Sunday)
            {
                periodLastDay = periodLastDay.AddDays(-1);
            }
            return periodLastDay;
        }
    }
}
