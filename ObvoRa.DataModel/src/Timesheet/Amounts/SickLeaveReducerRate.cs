/*
 * Counts, over an inclusive date range, the working days (days the FreeDaysChecker does not mark
 * free), the sick days, and the sick days that fall on working days. All three counters are reset
 * at the start of each call, so one instance can be reused, and the results are read from the
 * properties afterwards.
 */
using System;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class SickLeaveReducerRate
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public SickLeaveReducerRate(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public int DaysToReduce { get; private set; }
        public int WorkingDays { get; private set; }
        public int WorkingDaysToReduce { get; private set; }

        public void CalculateReducerRate(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart)
        {
            var attributeTimesheetEvent = timesheetPart.GetEvent<AttributeTimesheetEvent>();

            var freeDayChecker = new FreeDaysChecker(_timesheetConfiguration);

            DaysToReduce = 0;
            WorkingDays = 0;
            WorkingDaysToReduce = 0;

            // Both ends are inclusive: equal dates count one day, and a start after the end leaves
            // all counters at zero.
            for (var day = periodStartDate; day <= periodEndDate; day = day.AddDays(1))
            {
                var value = attributeTimesheetEvent.TimesheetDateToValue[day];
                var dayType = value.DaySettings.DayType;

                var isWorkingDay = !freeDayChecker.IsFreeDay(day);

                if (isWorkingDay)
                {
                    WorkingDays++;
                }

                // Free sick days still count toward DaysToReduce. For example, a Mon–Sun week with
                // a free weekend and sickness Fri–Sun gives WorkingDays 5, DaysToReduce 3 and
                // WorkingDaysToReduce 1.
                if (!dayType.IsSickDayType()) continue;
                DaysToReduce++;

                if (!isWorkingDay) continue;
                WorkingDaysToReduce++;
            }
        }
    }
}
