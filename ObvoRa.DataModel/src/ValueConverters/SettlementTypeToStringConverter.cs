/*
 * Maps driver contract settlement types to localized labels and back for WPF bindings. Convert
 * gives Month, ForContract and Hour their resource text and gives empty text for null or any other
 * value. ConvertBack matches text exactly against the same three resources, so only labels that
 * Convert produced under the current UI language round-trip, and anything else becomes NotSet.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    public class SettlementTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // A non-null value of another type throws on this cast.
            var settlementType = (DriverContractEntity.SettlementType)value;

            if (settlementType == DriverContractEntity.SettlementType.Month)
            {
                return Resources.Monthly;
            }

            if (settlementType == DriverContractEntity.SettlementType.ForContract)
            {
                return Resources.SettlementTypeForContract;
            }

            if (settlementType == DriverContractEntity.SettlementType.Hour)
            {
                return Resources.Hourly;
            }

            // MonthAndContractSettlement and other values have no label.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string becomes null here, so it also maps to NotSet instead of
            // throwing.
            var settlementType = value as string;

            // Null and any unrecognised text both map back to MonthAndContractSettlement, so a
            // round trip of that value through "" restores it.
            if (settlementType == null)
            {
                return DriverContractEntity.SettlementType.NotSet;
            }

            if (settlementType == Resources.Monthly)
            {
                return DriverContractEntity.SettlementType.Month;
            }

            if (settlementType == Resources.SettlementTypeForContract)
            {
                return DriverContractEntity.SettlementType.ForContract;
            }

            // Any text matching none of the three labels, such as the empty text Convert gives
            // unlisted values, ends here as NotSet.
            return settlementType == Resources.Hourly ? DriverContractEntity.SettlementType.Hour : DriverContractEntity.SettlementType.NotSet;
        }
    }
}
