/*
 * Maps DriverDayType to display text and back, delegating both directions entirely to
 * DayTypeHelper.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.UI.Infrastructure.Helpers;

namespace ObvoRa.DataModel.ValueConverters
{
    public class TimesheetDayTypeToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a DriverDayType; null or another type makes the unboxing cast
            // throw.
            return DayTypeHelper.GetDayTypeText((DriverDayType) value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value reaches the helper as null.
            return DayTypeHelper.GetDayType(value as string);
        }
    }
}
