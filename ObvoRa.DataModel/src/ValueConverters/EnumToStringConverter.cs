namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using ObvoRa.DataModel.Helpers;

    /// <summary>
    /// Konwertuje wartość enum'a na jego opis.
    /// </summary>
    public class EnumToStringConverter : IValueConverter
    {
        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu enum.</param>
        /// <param name="targetType">Typ docelowy binding z wartością string.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Null shows as empty. A value that is not an enum throws on the cast.
            return ((Enum)value).GetDescription();
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu string.</param>
        /// <param name="targetType">Typ docelowy binding z wartością enum.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var description = value as string;

            // For Nullable<TEnum> the underlying enum type is searched.
            if (targetType.IsGenericType)
            {
                targetType = targetType.GenericTypeArguments.FirstOrDefault() ?? targetType;
            }

            // This is a linear scan. If two values share a description, the first in
            // Enum.GetValues order wins.
            foreach (var enumValue in Enum.GetValues(targetType))
            {
                if (((Enum)enumValue).GetDescription() == description)
                {
                    return enumValue;
                }
            }

            // Text that matches no description, including null, gives null.
            return null;
        }
    }
}
