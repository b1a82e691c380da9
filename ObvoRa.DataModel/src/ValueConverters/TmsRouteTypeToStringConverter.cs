/*
 * Turns a TmsRouteType into its localized display name from Resources, for one-way bindings.
 * Several route types share one text: the three cross-trade kinds show the cross-trade name, and
 * both empty cross-trade kinds show the cross-trade-empty name. Because the text cannot identify a
 * single type, ConvertBack throws NotSupportedException.
 */
namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using ObvoRa.DataAccess.Entities;

    /// <summary>
    /// Konwerter TmsRouteType do Stringa.
    /// </summary>
    public class TmsRouteTypeToStringConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Wartość wejściowa typu TmsRouteType.</param>
        /// <param name="targetType">Nieobsługiwany typ docelowy binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null gives empty text, while a type with no case below gives '-', so the two cases
            // stay distinguishable on screen.
            if (value == null)
            {
                return string.Empty;
            }

            var result = "-";
            // The cast expects a boxed TmsRouteType; any other type fails here.
            var type = (TmsRouteType)value;
            switch (type)
            {
                case TmsRouteType.Bilateral:
                    result = Localization.Properties.Resources.TmsRouteTypeBillateral;
                    break;
                case TmsRouteType.Import:
                    result = Localization.Properties.Resources.TmsRouteTypeImport;
                    break;
                case TmsRouteType.Export:
                    result = Localization.Properties.Resources.TmsRouteTypeExport;
                    break;
                case TmsRouteType.Cabotage:
                    result = Localization.Properties.Resources.TmsRouteTypeCabotage;
                    break;
                case TmsRouteType.CabotageEmpty:
                    result = Localization.Properties.Resources.TmsRouteTypeCabotageEmpty;
                    break;
                // CrossTrade, CrossTradeBillateral and CrossTradeWrong all share one label.
                case TmsRouteType.CrossTrade:
                case TmsRouteType.CrossTradeBillateral:
                case TmsRouteType.CrossTradeWrong:
                    result = Localization.Properties.Resources.TmsRouteTypeCrossTrade;
                    break;
                // Both empty cross-trade kinds share the cross-trade-empty label.
                case TmsRouteType.CrossTradeBillateralEmpty:
                case TmsRouteType.CrossTradeWrongEmpty:
                    result = Localization.Properties.Resources.TmsRouteTypeCrossTradeEmpty;
                    break;
                case TmsRouteType.Transit:
                    result = Localization.Properties.Resources.TmsRouteTypeTransit;
                    break;
                case TmsRouteType.PolishTransit:
                    result = Localization.Properties.Resources.TmsRouteTypePolishTransit;
                    break;
                case TmsRouteType.Empty:
                    result = Localization.Properties.Resources.TmsRouteTypeEmpty;
                    break;
                case TmsRouteType.Domestic:
                    result = Localization.Properties.Resources.TmsRouteTypeDomestic;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="value">Nieobsługiwana wartość wejściowa.</param>
        /// <param name="targetType">Nieobsługiwany typ docelowy binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text is never converted back, because shared labels map to more than one route type.
            throw new NotSupportedException();
        }
    }
}
