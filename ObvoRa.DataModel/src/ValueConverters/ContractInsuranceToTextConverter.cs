/*
 * Shows Yes or No for the social or sick insurance flag of a driver contract, with the binding
 * parameter choosing which flag. Contracts of other types, and values that are not a
 * DriverContract, show '-'.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    public class ContractInsuranceToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = "-";

            if (value is DriverContract driverContract)
            {
                // A parameter of true, or the string 'True', selects social insurance; a null or
                // false parameter selects sick insurance.
                var onlySocialInsurance = System.Convert.ToBoolean(parameter);

                // Only civil-law and self-employment contracts show these flags; every other
                // contract type keeps '-'.
                if (driverContract.Type == DriverContractEntity.ContractType.CivilLawAgreement || driverContract.Type == DriverContractEntity.ContractType.SelfEmployment)
                {
                    if (onlySocialInsurance)
                    {
                        result = driverContract.IncludeSocialInsurance ? Resources.Yes : Resources.No;
                    }
                    else
                    {
                        result = driverContract.IncludeSickInsurance ? Resources.Yes : Resources.No;
                    }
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
