namespace ObvoRa.DataModel.Extensions
{
    using System;

    /// <summary>
    /// DateTime extender allowing to add & subtract periods in UTC using CET timezone as base
    /// and calculating with DST condition inside.
    /// </summary>
    /// <remarks>
    /// Used to add & subtracting DateTime periods outside bussiness logic.
    /// This is utility class with extensions only, so inside business logic the common
    /// operations with DateTimes should be used.
    ///
    /// This class will save your time. If you are confused with datetimes ranges, and DateTime UTC
    /// usage, just use this class.
    /// </remarks>
    public static class DateTimeAdderExtension
    {
        /// <summary>
        /// Adds to provided DateTime weeks in UTC and also respects DST change.
        /// </summary>
        /// <remarks>
        /// This is utility class with extensions only, so inside business logic the common
        /// operations with DateTimes should be used.
        /// </remarks>
        /// <param name="dateTimeUtc">DateTime to which the weeks should be added.</param>
        /// <param name="numberOfWeeks">Number of weeks to be added to given DateTime.</param>
        /// <returns>DateTime having added the weeks in UTC and also respects DST change.</returns>
        public static DateTime AddWeeksUtcIncludingDts(this DateTime dateTimeUtc, int numberOfWeeks)
        {
            // Weeks are added as days in Central European local time, so across a DST change the
            // UTC result moves by 7 days plus or minus an hour.
            var timeSpan = new TimeSpan(7 * numberOfWeeks, 0, 0, 0);
            return AddUtcIncludingDts(dateTimeUtc, timeSpan);
        }

        /// <summary>
        /// Subtracts from provided DateTime weeks in UTC and also respects DST change.
        /// </summary>
        /// <remarks>
        /// This is utility class with extensions only, so inside business logic the common
        /// operations with DateTimes should be used.
        /// </remarks>
        /// <param name="dateTimeUtc">DateTime from which might be subtraction made.</param>
        /// <param name="numberOfWeeks">Number of weeks to be subtracted from given DateTime.</param>
        /// <returns>DateTime having subtracted the weeks in UTC and also respects DST change.</returns>
        public static DateTime SubstractWeeksUtcIncludingDts(this DateTime dateTimeUtc, int numberOfWeeks)
        {
            // The subtraction is done in local time so the wall-clock time of day is kept across a
            // DST change.
            var localTime = dateTimeUtc.ConvertToLocalTime();
            var subtractedTime = localTime.Subtract(new TimeSpan(numberOfWeeks * 7, 0, 0, 0));
            return subtractedTime.ConvertToUniversalTime();
        }

        /// <summary>
        /// Adds to provided DateTime some period in UTC and also respects DST change.
        /// </summary>
        /// <remarks>
        /// This is utility class with extensions only, so inside business logic the common
        /// operations with DateTimes should be used.
        /// </remarks>
        /// <param name="dateTimeUtc">DateTime to which should be period added.</param>
        /// <param name="timeOffset">Period to be added.</param>
        /// <returns>DateTime having added the period in UTC and also respects DST change.</returns>
        public static DateTime AddUtcIncludingDts(this DateTime dateTimeUtc, TimeSpan timeOffset)
        {
            // The offset is added to the local time and then changed back, so a day added across a
            // DST change keeps the same local hour.
            var localTime = dateTimeUtc.ConvertToLocalTime();
            var addedTime = localTime.Add(timeOffset);
            return addedTime.ConvertToUniversalTime();
        }
    }
}
