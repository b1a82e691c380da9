/*
 * Turns a DriverContract into display text for one-way bindings; ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    public class ContractNewOrderEnabledToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            // Without a contract the converter shows "-"; otherwise the middle-class relief flag
            // as Yes/No.
            if (value is DriverContract driverContract)
            {
                // Yes and No come from the localized resources, so the text follows the UI
                // language.
                result = driverContract.IsNewOrderEnabled ? Resources.Yes : Resources.No;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text cannot be turned back into a contract, so two-way bindings fail on write-back.
            throw new NotSupportedException();
        }
    }
}
