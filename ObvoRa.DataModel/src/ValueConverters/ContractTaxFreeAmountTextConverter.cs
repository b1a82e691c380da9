/*
 * Turns a DriverContract into display text for its tax-free amount in one-way bindings;
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    public class ContractTaxFreeAmountTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any value that is not a contract keeps this dash.
            var result = "-";

            if (value is DriverContract driverContract)
            {
                // An included tax-free amount shows its size (full, half, one third); otherwise No.
                result = driverContract.IncludeTaxFreeAmount
                    ? new EnumToStringConverter().Convert(driverContract.TaxFreeAmount, typeof(string), null, null).ToString()
                    : Resources.No;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
