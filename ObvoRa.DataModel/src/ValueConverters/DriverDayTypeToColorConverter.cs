/*
 * Picks a hex background colour string for a driver day type. When the converter parameter is the
 * int 1, it uses a slightly darker shade so alternating months can be told apart. The checks run
 * in order and the first match wins.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.ValueConverters
{
    public class DriverDayTypeToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be null or a boxed int. Any value other than 1, null included,
            // selects the lighter shade.
            var isOddMonth = (int?)(parameter ?? default(int?));
            if (value == null)
            {
                return isOddMonth != 1 ? "#FEFEFE" : "#F1F1F1";
            }

            // A non-null value must be a DriverDayType, because unboxing any other type throws.
            var dayType = (DriverDayType)value;

            // Np is excluded from the leave colour and goes on to the later checks.
            if(dayType.IsLeaveDayType() && dayType != DriverDayType.Np)
            {
                return isOddMonth != 1 ? "#FFBEBE" : "#F5B4B4";
            }

            if(dayType.IsSickDayType())
            {
                return isOddMonth != 1 ? "#BEFFBE" : "#B4F5B4";
            }
            if (dayType == DriverDayType.Ws)
            {
                return isOddMonth != 1 ? "#82B3F7" : "#78A9ED";
            }
            if (dayType == DriverDayType.Wn)
            {
                return isOddMonth != 1 ? "#FFAF01" : "#F5A500";
            }
            if (dayType == DriverDayType.Wx)
            {
                return isOddMonth != 1 ? "#A2FFA2" : "#98F598";
            }
            if (dayType == DriverDayType.NoContract)
            {
                return isOddMonth != 1 ? "#D2D2D2" : "#C8C8C8";
            }
            // This catches only not-working types that were not matched above. A type that is both
            // sick and not-working therefore gets the sick colour.
            if (dayType.IsNotWorkingDayType())
            {
                return isOddMonth != 1 ? "#D5EEFF" : "#CBE4F5";
            }
            return isOddMonth != 1 ? "#FEFEFE" : "#F1F1F1";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
