namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Data;

    /// <summary>
    /// Konwerter kwoty dodatniej wyrażonej w złotówkach.
    /// </summary>
    public class OnlyPositiveValueAmountConverter : IValueConverter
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

            decimal valueDecimal;
            if (value is decimal)
            {
                // The value is rounded to two places with halves going away from zero, so 2.345
                // gives 2.35, not 2.34.
                valueDecimal = decimal.Round((decimal)value, 2, MidpointRounding.AwayFromZero);
            }
            else if (value is float)
            {
                // A float is converted to decimal before rounding.
                valueDecimal = decimal.Round((decimal)(float)value, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                // Any other type shows as 0,00.
                valueDecimal = 0.0M;
            }

            // Negatives show as blank. That includes -1, which ConvertBack returns for empty text,
            // so an empty field stays empty.
            if (valueDecimal < 0.0M)
            {
                return string.Empty;
            }

            // Thousands are grouped and the decimal mark is a comma, with no currency symbol.
            // 1234.5 becomes "1 234,50".
            return valueDecimal.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL"));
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
            if (string.IsNullOrEmpty((string)value))
            {
                // Empty text becomes the -1 marker, not null.
                return -1.0M;
            }

            decimal result;
            if (!decimal.TryParse(Regex.Replace((string)value, @"\s+", string.Empty), NumberStyles.Number, CultureInfo.GetCultureInfo("pl-PL"), out result))
            {
                return 0.0M;
            }

            return result;
        }
    }
}
