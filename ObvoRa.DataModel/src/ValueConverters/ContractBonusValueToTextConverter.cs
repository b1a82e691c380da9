/*
 * Formats the bonus rate of a driver contract for display, with each amount formatted by
 * NullableAmountConverter. It shows a single amount for contracts that are not gross, or the
 * contract rate and the additional rate joined as 'contract / additional' for gross ones. Any
 * value that is not a DriverContract shows '-'.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.ValueConverters
{
    public class ContractBonusValueToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            if (value is DriverContract driverContract)
            {
                // A new amount converter is created on each call and is given no parameter or
                // culture.
                var _nullableAmountConverter = new NullableAmountConverter();

                // Only Gross contracts show the additional rate; every other NettoType shows the
                // contract rate alone.
                if (driverContract.NettoType != NettoRateType.Gross)
                {
                    result = _nullableAmountConverter.Convert(driverContract.ContractNettoRate, typeof(string), null, null).ToString();
                }
                else
                {
                    result = string.Format("{0} / {1}",
                        _nullableAmountConverter.Convert(driverContract.ContractNettoRate, typeof(string), null, null),
                        _nullableAmountConverter.Convert(driverContract.AdditionalNettoRate, typeof(string), null, null));
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is display only; edited text is never converted back.
            throw new NotSupportedException();
        }
    }
}
