/*
 * Holds one stretch of foreign accommodation: a night count that feeds the owning component's
 * minimum, and a home-currency cost that is converted to the country currency on each read.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryAccomodationPart
    {
        public Country Country { get; set; }
        public CurrencyCode CountryCurrency { get; set; }
        public decimal CountryCurrencyExchangeRate { get; set; }
        public int AccomodationCounter { get; set; }
        public ITimesheetForeignCurrencyRate RateInHomeCurrency { get; set; }
        public ITimesheetForeignCurrencyRate AmountInHomeCurrency { get; set; }
        public ITimesheetForeignCurrencyRate AmountInCountryCurrency
        {
            get {
                // Divides the home amount by the rate, so 100 at 4 gives 25; AmountInHomeCurrency
                // must be set and the rate must be non-zero, or the read throws.
                return new TimesheetForeignCurrencyRate(AmountInHomeCurrency.RateValue / CountryCurrencyExchangeRate, CountryCurrency);
            }
        }
    }
}
