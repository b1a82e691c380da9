/*
 * Formats a DriverContract's rate as display text. A null contract shows "-", and a minimal-rate
 * contract shows a localized label instead of a number. Other rates are formatted either
 * invariantly or in Polish style; the binding's culture argument is ignored.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    public class DriverContractToContractAmountConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DriverContract driverContract = value as DriverContract;

            if (driverContract == null)
            {
                return "-";
            }

            // The label is used for monthly or per-contract settlement only when the contract is
            // not civil-law or self-employment, and for hourly settlement only when it is. Any
            // other combination falls through to the number even if IsMinimalContractRate is true.
            if ((driverContract.Settlement == DriverContractEntity.SettlementType.Month || driverContract.Settlement == DriverContractEntity.SettlementType.ForContract) && !driverContract.Type.IsCivilLawAgreementOrSelfEmployment() && driverContract.IsMinimalContractRate)
            {
                return Resources.MinimalRate;
            }

            if (driverContract.Settlement == DriverContractEntity.SettlementType.Hour && driverContract.Type.IsCivilLawAgreementOrSelfEmployment() && driverContract.IsMinimalContractRate)
            {
                return Resources.MinimalRate;
            }

            // The parameter is cast, so it must be null or a string. With "invariant", 1234.5
            // gives "1234.50"; otherwise it gives "1 234,50" using pl-PL grouping and a decimal
            // comma.
            if (parameter != null && (string)parameter == "invariant")
            {
                return driverContract.ContractRate.ToString("0.00", CultureInfo.InvariantCulture);
            }

            return driverContract.ContractRate.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
