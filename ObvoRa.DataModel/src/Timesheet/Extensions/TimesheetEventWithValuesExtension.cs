/*
 * Sums the TimeSpan cell values stored per date in a timesheet event, either over all dates or
 * over a date range. Both sums start from TimeSpan.Zero, so an event with no entries sums to zero.
 */
using System;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class TimesheetEventWithValuesExtension
    {
        public static TimeSpan GetValuesSum(this TimesheetEventBase<TimeSpan> eventWithValues)
        {
            TimeSpan sum = TimeSpan.Zero;
            return eventWithValues.TimesheetDateToValue.Aggregate(sum,
                (current, value) => current + value.Value.CellValue.Value);
        }

        /// <summary>
        /// Keys are compared as full DateTime values with both bounds inclusive, and no matching
        /// key yields TimeSpan.Zero.
        /// </summary>
        public static TimeSpan GetValuesSum(this TimesheetEventBase<TimeSpan> eventWithValues, DateTime startDate, DateTime endDate)
        {
            TimeSpan sum = TimeSpan.Zero;
            return eventWithValues.TimesheetDateToValue.Where(x => x.Key >= startDate && x.Key <= endDate).Aggregate(sum,
                (current, value) => current + value.Value.CellValue.Value);
        }
    }
}
