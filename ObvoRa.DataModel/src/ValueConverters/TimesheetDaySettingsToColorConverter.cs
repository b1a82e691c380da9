/*
 * Chooses a background colour for a timesheet day's settings. It adds one case, a scheduled
 * working day of type W, and otherwise delegates to DriverDayTypeToColorConverter with the same
 * parameter. This keeps the odd-month shading consistent between both converters.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet;

namespace ObvoRa.DataModel.ValueConverters
{
    public class TimesheetDaySettingsToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isOddMonth = (int?)(parameter ?? default(int?));

            var timesheetDaySettings = value as TimesheetDaySettings;

            if (timesheetDaySettings == null)
            {
                return isOddMonth != 1 ? "#FEFEFE" : "#F1F1F1";
            }

            var dayType = timesheetDaySettings.DayType;

            // A W day that is not scheduled as working falls through to the ordinary day-type
            // colour.
            if (dayType == DriverDayType.W && timesheetDaySettings.IsScheduledWorkingDay)
            {
                return isOddMonth != 1 ? "#E1EBF2" : "#D7E1F2";
            }

            // The delegate has no fields, so creating one per call carries no state between calls.
            var converter = new DriverDayTypeToColorConverter();
            return converter.Convert(dayType, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
