using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    /// <summary>
    /// Formats a WorkTimeFraction for display as "-", the localized whole-time text, or the
    /// fraction's own ToString.
    /// </summary>
    public class WorkTimeToStringConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        ///     Converter for WorkTimeFraction.
        /// </summary>
        /// <param name="value">WorkTimeFraction model.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>String used for working time.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var workTimeFraction = value as WorkTimeFraction;

            // A zero or negative part gives "-", so the ToString below never sees a zero
            // denominator.
            if (workTimeFraction == null || workTimeFraction.NumeratorPart <= 0 || workTimeFraction.DenominatorPart <= 0)
            {
                return "-";
            }
            // Only equal parts count as whole time; 2/2 shows the Entire text, while 4/2 still
            // goes to ToString.
            if (workTimeFraction.NumeratorPart == workTimeFraction.DenominatorPart)
            {
                return Resources.Entire;
            }

            return workTimeFraction.ToString();
        }

        /// <summary>
        ///     Convert value back to source. Not implemented.
        /// </summary>
        /// <param name="value">Null.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
