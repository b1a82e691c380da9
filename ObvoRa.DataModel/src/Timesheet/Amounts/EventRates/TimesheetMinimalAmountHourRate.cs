/*
 * Holds a minimal-amount rate expressed per hour. The single stored value serves as both the base
 * rate and the final rate value.
 */
using System.Collections.Generic;
using System.Globalization;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetMinimalAmountHourRate : ITimesheetMinimalAmountRate
    {
        readonly decimal _hourRate;

        public TimesheetMinimalAmountHourRate(decimal hourRate)
        {
            _hourRate = hourRate;
        }

        public decimal RateValue
            =>  _hourRate;

        public decimal BaseRate
            =>  _hourRate;

        public bool IsHourRate
            =>  true;

        /// <summary>
        /// Yields three cells: the header, the amount in CSV form and the current culture's
        /// currency symbol.
        /// </summary>
        public List<string> ToCsvString(string header)
            =>  new List<string>()
                {
                    header,
                    RateValue.ToCsvAmountString(),
                    CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                };

        /// <summary>
        /// Formatted with pl-PL currency rules whatever the current culture is.
        /// </summary>
        public override string ToString()
            =>  _hourRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
    }
}
