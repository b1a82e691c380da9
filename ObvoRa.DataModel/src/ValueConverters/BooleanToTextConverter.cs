namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using ObvoRa.Localization.Properties;

    /// <summary>
    /// Konwerter wartości logicznej na tekst Tak/Nie.
    /// </summary>
    public class BooleanToTextConverter : IValueConverter
    {
        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu bool.</param>
        /// <param name="targetType">Nieobsługiwany typ docelowy binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, shows as "-".
            var result = "-";
            if (value is bool)
            {
                result = System.Convert.ToBoolean(value) ? Resources.Yes : Resources.No;
            }

            return result;
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu string.</param>
        /// <param name="targetType">Nieobsługiwany typ docelowy binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the exact localized Yes text maps to true. "-", null and any other text give
            // false.
            return Resources.Yes.Equals(value);
        }
    }
}
