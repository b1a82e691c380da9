/*
 * Renders an amount component's duration as text. The Hour unit with at least one day shows a day
 * count with "szt.", and the Hours unit shows formatted hours. Anything else, including a null
 * component, is empty.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.TimesheetValues;

namespace ObvoRa.DataModel.ValueConverters
{
    public class TimesheetAmountComponentToHoursString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var amountComponent = value as ITimesheetAmountComponent;

            if (amountComponent == null)
            {
                return string.Empty;
            }

            // Hour with 2 days 3 hours gives "2 szt.", ignoring the hours part. Hour with less
            // than a day falls through and returns empty, because its unit is not Hours.
            if (amountComponent.CalculationUnit == TimesheetAmountCalculationUnitType.Hour &&
                amountComponent.Duration.Days > 0)
            {
                return $"{amountComponent.Duration.Days} szt.";
            }

            if (amountComponent.CalculationUnit != TimesheetAmountCalculationUnitType.Hours)
            {
                return string.Empty;
            }

            if (amountComponent.Duration == TimeSpan.MinValue || amountComponent.Duration <= TimeSpan.Zero)
            {
                // A zero or negative duration shows zero in whichever format the static flag
                // selects: decimal "0,00" or clock "00:00".
                return TimesheetTimeSpanValue.DisplayTimeInDecimalFormt ? "0,00" : "00:00";
            }

            // Positive durations are formatted by the ToTimesheetHoursString extension.
            return amountComponent.Duration.ToTimesheetHoursString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
