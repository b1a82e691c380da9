/*
 * Shows one of the PPK amounts of a driver contract, formatted by NullableAmountConverter. It
 * takes the employee amount when the binding parameter converts to true, otherwise the employer
 * amount. Contracts with PPK disabled, and values that are not a DriverContract, show '-'.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.ValueConverters
{
    public class ContractPpkToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            if (value is DriverContract driverContract)
            {
                var _nullableAmountConverter = new NullableAmountConverter();

                // A null or false parameter picks the employer amount.
                var isEmployee = System.Convert.ToBoolean(parameter);

                // When PPK is disabled, the amounts are not shown at all, whatever they hold.
                if (driverContract.IsPpkEnabled)
                {
                    if (isEmployee)
                    {
                        result = _nullableAmountConverter.Convert(driverContract.PpkEmployee, typeof(string), null, null).ToString();
                    }
                    else
                    {
                        result = _nullableAmountConverter.Convert(driverContract.PpkEmployer, typeof(string), null, null).ToString();
                    }
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
