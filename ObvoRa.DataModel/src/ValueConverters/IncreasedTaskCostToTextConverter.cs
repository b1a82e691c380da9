/*
 * Shows the income-cost setting of a driver contract as an enum description through
 * EnumToStringConverter. It takes CivilLawIncomeCosts for civil-law and self-employment contracts
 * and IncreasedTaxCosts for every other contract type. Values that are not a DriverContract show
 * '-'.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.ValueConverters
{
    public class IncreasedTaskCostToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            if (value is DriverContract driverContract)
            {
                // EnumToStringConverter turns a null enum property into empty text rather than
                // '-'.
                var enumConverter = new EnumToStringConverter();

                if (driverContract.Type == DriverContractEntity.ContractType.CivilLawAgreement || driverContract.Type == DriverContractEntity.ContractType.SelfEmployment)
                {
                    result = enumConverter.Convert(driverContract.CivilLawIncomeCosts, typeof(string), null, null).ToString();
                }
                else
                {
                    result = enumConverter.Convert(driverContract.IncreasedTaxCosts, typeof(string), null, null).ToString();
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is display only; edits are not converted back.
            throw new NotSupportedException();
        }
    }
}
