/*
 * Stores a from/to date range and returns it widened to whole days. The start is cut back to
 * midnight of its day and the end is moved to 23:59 of its day. Each getter comes in a plain form
 * and in a form passed through ConvertToUniversalTime. The setters store raw values; trimming
 * happens only when a value is read, so later reads see any change.
 */
using System;

using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Context
{
    public class ContextInfo
    {
        /// <summary>
        /// Readonly only fixes the reference; the setters below change the dates inside this one
        /// instance.
        /// </summary>
        private readonly DateRange _dateRange;

        public ContextInfo(DateTime dateFrom, DateTime dateTo)
        {
            _dateRange = new DateRange(dateFrom, dateTo);
        }

        public void SetDateFrom(DateTime date)
        {
            _dateRange.DateFrom = date;
        }

        public void SetDateTo(DateTime date)
        {
            _dateRange.DateTo = date;
        }

        public DateTime GetDateFrom()
        {
            return AdjustDateFrom(_dateRange.DateFrom);
        }

        public DateTime GetDateTo()
        {
            return AdjustDateTo(_dateRange.DateTo);
        }
        
        public DateTime GetUtcDateFrom()
        {
            return AdjustDateFrom(_dateRange.DateFrom).ConvertToUniversalTime();
        }

        public DateTime GetUtcDateTo()
        {
            return AdjustDateTo(_dateRange.DateTo).ConvertToUniversalTime();
        }

        /// <summary>
        /// Keeps only year, month and day, so 17:30 on any day becomes 00:00 of that day; the new
        /// DateTime has Kind Unspecified, whatever the input's Kind.
        /// </summary>
        private DateTime AdjustDateFrom(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day);
        }

        /// <summary>
        /// Example: 17:30 becomes 00:00 of that day, then 00:00 of the next day, then 23:59:00 of
        /// the original day; times after 23:59:00 fall outside.
        /// </summary>
        private DateTime AdjustDateTo(DateTime date)
        {
            var dto = AdjustDateFrom(date);
            dto = dto.AddDays(1);
            return dto.AddMinutes(-1);
        }

    }

    /// <summary>
    /// Plain holder; nothing checks that DateFrom is not after DateTo.
    /// </summary>
    public class DateRange
    {
        public DateTime DateFrom{get; set;}
        public DateTime DateTo{get; set;}

        public DateRange()
        {
        }

        public DateRange(DateTime dateFrom, DateTime dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }
    }
}
