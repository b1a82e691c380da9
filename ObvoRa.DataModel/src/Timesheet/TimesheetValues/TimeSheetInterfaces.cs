/*
 * Formats timesheet values for WPF bindings and creates timesheet value objects. The cell
 * converter adds an exclamation mark when the cell's parent has non-blank tooltip text for the
 * cell's day, and another converter turns any non-blank value into that mark alone. The
 * value-to-text converter writes time spans as hours and minutes in one of three formats chosen by
 * static TimesheetTimeSpanValue settings, and date times as local hours and minutes, with a dash
 * for empty values; its ConvertBack parses text back. The creator classes wrap a given value, or
 * none, in the matching timesheet value type.
 */
using System;
using System.Windows.Data;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetValues
{
    public class TimesheetCellToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            var returnedValue = value.ToString();

            // Only a TimesheetCell<string> can get the mark; any other value is returned as its
            // text.
            var castValue = value as TimesheetCell<string>;
            if (castValue?.Parent?.TimesheetToolTipArray != null)
            {
                // The tooltip array is read at index Day - 1, so day 31 needs at least 31 entries;
                // a shorter array leaves the text unmarked.
                if (castValue.Parent.TimesheetToolTipArray.Length >= castValue.DaySettings.DayDate.Day)
                {
                    if (!string.IsNullOrWhiteSpace(castValue.Parent.TimesheetToolTipArray[castValue.DaySettings.DayDate.Day - 1]?.ToString()))
                        return returnedValue + "!";
                }
            }
            return returnedValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TimesheetValueToExclamationMarkConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // Whitespace-only text counts as empty.
            if (!string.IsNullOrWhiteSpace(value.ToString()))
                return "!";

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    
    public class TimesheetValueToTextConverter : IValueConverter
    {
        public object Convert(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return "-";

            if (value is TimeSpan)
            {
                var prefix = string.Empty;
                var valueTimeSpan = (TimeSpan)value;

                // Zero, like null, shows as a dash; a negative span is shown as its absolute value
                // after a minus sign.
                if (valueTimeSpan == TimeSpan.Zero)
                    return "-";

                if (valueTimeSpan < TimeSpan.Zero)
                {
                    prefix = "-";
                    valueTimeSpan = valueTimeSpan.Negate();
                }

                // Whole days are folded into hours, and minutes become truncated hundredths after
                // a comma: 1 day 2 hours 45 minutes gives 26,75, and 7 hours 20 minutes gives
                // 7,33.
                if (TimesheetTimeSpanValue.DisplayTimeInDecimalFormt)
                {
                    return
                        $"{prefix}{valueTimeSpan.Days * 24 + valueTimeSpan.Hours},{(valueTimeSpan.Minutes*100/60).ToString("D2")}";
                }

                if (TimesheetTimeSpanValue.ShowSeconds)
                {
                    // Hours are not padded and seconds always show as 00, so 8 hours 5 minutes
                    // gives 8:05:00.
                    return
                        $"{prefix}{valueTimeSpan.Days * 24 + valueTimeSpan.Hours}:{valueTimeSpan.Minutes.ToString("D2")}:00";
                }
                // Hours are padded to two digits: 7 hours 5 minutes gives 07:05, and minus 1 hour
                // 30 minutes gives -01:30.
                return $"{prefix}{valueTimeSpan.Days * 24 + valueTimeSpan.Hours:00}:{valueTimeSpan.Minutes.ToString("D2")}";
            }

            if (value is DateTime)
            {
                var valueDateTime = (DateTime)value;

                // MinValue and MaxValue show as a dash; other times are converted to local time.
                if (valueDateTime == DateTime.MinValue || valueDateTime == DateTime.MaxValue)
                    return "-";
                return valueDateTime.ConvertToLocalTime().ToString(@"HH\:mm");
            }

            return value.ToString();
        }

        public object ConvertBack(object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(TimeSpan))
            {
                TimeSpan returnValue;

                // Text that does not parse, or a value that is not a string, gives a zero span
                // rather than an error.
                if (!TimeSpan.TryParse(value as string, out returnValue))
                    return new TimeSpan();
                return returnValue;
            }

            if (targetType == typeof(DateTime))
            {
                DateTime returnValue;

                if (!DateTime.TryParse(value as string, out returnValue))
                    return DateTime.MinValue;
                // Convert shows local time, so the parsed time is converted back to UTC. The date is
                // today's: the stored value is not passed to this method.
                return returnValue.ConvertToUniversalTime();
            }

            // Values for any other target type are returned unchanged.
            return value;
        }
    }

    /// <summary>
    /// Returns a new TimesheetDateTimeValue, either wrapping the given time or from its
    /// parameterless constructor.
    /// </summary>
    public class TimesheetDateTimeValueCreator : ITimesheetValueCreator<DateTime>
    {
        public ITimesheetValue<DateTime> CreateValue(DateTime value)
        {
            return new TimesheetDateTimeValue(value);
        }

        public ITimesheetValue<DateTime> CreateValue()
        {
            return new TimesheetDateTimeValue();
        }
    }

    /// <summary>
    /// Returns a new TimesheetStringValue, either wrapping the given text or from its parameterless
    /// constructor.
    /// </summary>
    public class TimesheetStringValueCreator : ITimesheetValueCreator<string>
    {
        public ITimesheetValue<string> CreateValue(string value)
        {
            return new TimesheetStringValue(value);
        }

        public ITimesheetValue<string> CreateValue()
        {
            return new TimesheetStringValue();
        }
    }

    /// <summary>
    /// Returns a new TimesheetTimeSpanValue, either wrapping the given span or from its
    /// parameterless constructor.
    /// </summary>
    public class TimesheetTimeSpanValueCreator : ITimesheetValueCreator<TimeSpan>
    {
        public ITimesheetValue<TimeSpan> CreateValue(TimeSpan value)
        {
            return new TimesheetTimeSpanValue(value);
        }

        public ITimesheetValue<TimeSpan> CreateValue()
        {
            return new TimesheetTimeSpanValue();
        }
    }
}
