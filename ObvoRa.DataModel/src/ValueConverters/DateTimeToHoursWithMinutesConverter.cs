/*
 * Shows the time of day of a DateTime as hh:mm, and parses such text back into a DateTime on the
 * date of DateTime.MinValue. Only the hour and minute carry meaning in either direction.
 */
namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Data;

    /// <summary>
    /// Konwerter wartości DateTime do napisu w formacie hh:mm.
    /// </summary>
    public class DateTimeToHoursWithMinutesConverter : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime))
            {
                return string.Empty;
            }

            // MinValue and MaxValue both show as 00:00; without this check, MaxValue would show as
            // 23:59.
            if (((DateTime)value) == DateTime.MinValue || ((DateTime)value) == DateTime.MaxValue)
            {
                return "00:00";
            }

            DateTime dt = (DateTime)value;            
            // Seconds are dropped, so 9:05:40 shows as 09:05.
            return $"{dt.Hour.ToString("D2")}:{dt.Minute.ToString("D2")}";
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueString = value as string;
            if (string.IsNullOrWhiteSpace(valueString))
            {
                // Empty text clears a nullable target, but gives MinValue, shown as 00:00, for a
                // plain DateTime target.
                if (targetType == typeof(DateTime?))
                {
                    return null;
                }
                else
                {
                    return DateTime.MinValue;
                }
            }

            string hours = "hours";
            string minutes = "minutes";
            // Accepts digits with an optional ':' followed by more digits, such as '7' or '07:30';
            // hours and minutes have no upper limit.
            var regex =
                new Regex(string.Format(@"^(?<{0}>[0-9]+)(:(?<{1}>[0-9]+))?$", hours, minutes));

            var match = regex.Match(valueString);
            
            // Text such as '7:' or '07:30:00' does not match, and it gives MinValue even for a
            // nullable target.
            if (!match.Success)
            {
                // incorrect string
                return DateTime.MinValue;
            }

            var hoursGroup = match.Groups[hours];
            var minutesGroup = match.Groups[minutes];
            int hoursValue;
            // TryParse fails here only on numbers too large for int, and such a part then counts
            // as zero.
            if (!hoursGroup.Success || !int.TryParse(hoursGroup.Value, out hoursValue))
            {
                hoursValue = 0;
            }

            int minutesValue;
            if (!minutesGroup.Success || !int.TryParse(minutesGroup.Value, out minutesValue))
            {
                minutesValue = 0;
            }

            // Overflowing parts roll over into days: '25:70' gives 02:10 on the second day of year
            // 1, which is displayed as 02:10.
            return DateTime.MinValue.AddHours(hoursValue).AddMinutes(minutesValue);
        }
    }
}
