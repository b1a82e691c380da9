/*
 * Converts nullable numeric amounts to Polish-formatted text and back. Convert shows null as empty
 * and rounds decimals and floats to two places away from zero. Any other type shows as 0,00.
 * Example: 2.345m gives "2,35", and 1234.5m gives "1 234,50".
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace ObvoRa.DataModel.ValueConverters
{
    public class NullableAmountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            decimal returnValue;

            if (value is decimal)
            {
                returnValue = Math.Round((decimal)value, 2, MidpointRounding.AwayFromZero);
            }
            else if (value is float)
            {
                returnValue = Math.Round((decimal)(float)value, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                // Types such as int or double are not recognised and display as zero.
                returnValue = 0;
            }

            return returnValue.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is cast, so it must be a string. Empty text maps back to null, keeping the
            // amount unset.
            if (string.IsNullOrEmpty((string)value))
            {
                return null;
            }

            decimal number;

            // Whitespace is stripped so grouped text like "1 234,50" parses. Text that still fails
            // to parse becomes 0 instead of raising a binding error.
            if (!decimal.TryParse(Regex.Replace((string)value, @"\s+", string.Empty), NumberStyles.Number, CultureInfo.GetCultureInfo("pl-PL"), out number))
            {
                return 0.0m;
            }

            return number;
        }
    }
}
