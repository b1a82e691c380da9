namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Data;

    /// <summary>
    /// Converter kwoty wyrażonej w złotówkach.
    /// </summary>
    public class AmountWithCurrencyConverter : IValueConverter
    {
        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu decimal.</param>
        /// <param name="targetType">Typ docelowy binding z wartością w postaci '999 999 999,99 zł'.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // This always uses Polish currency formatting and ignores the binding culture. A value
            // that is not a decimal throws on the cast.
            return ((decimal)value).ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu string z wartością w postaci '999 999 999,99 zł'.</param>
        /// <param name="targetType">Typ docelowy binding z wartością typu decimal.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty text gives null, so the bound property has to accept null.
            if (string.IsNullOrEmpty((string)value))
            {
                return null;
            }

            decimal result;
            // All whitespace is stripped before parsing, so "1 234,50" gives 1234.50. Text that
            // still fails to parse becomes 0 and does not throw.
            if (!decimal.TryParse(Regex.Replace((string)value, @"\s+", string.Empty), NumberStyles.Number | NumberStyles.AllowCurrencySymbol, CultureInfo.GetCultureInfo("pl-PL"), out result))
            {
                return 0.0M;
            }

            return result;
        }
    }
}
