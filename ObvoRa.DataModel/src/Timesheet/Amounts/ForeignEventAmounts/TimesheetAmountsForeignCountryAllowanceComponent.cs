/*
 * Adds up a country's allowance parts into one amount in that country's currency. Callers fill
 * AllowanceParts. Each read of the final amount sums every part's own final value, so it reflects
 * the list as it stands and is zero when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.Localization.Properties;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryAllowanceComponent
    {
        private readonly Country _country;

        private readonly List<TimesheetAmountsForeignCountryAllowancePart> _allowanceParts;

        public TimesheetAmountsForeignCountryAllowanceComponent(Country country)
        {
            _country = country;
            _allowanceParts = new List<TimesheetAmountsForeignCountryAllowancePart>();
        }

        public string EventName
        {
            get { return Resources.TimesheetAmountsForeignCountryAllowanceComponent_EventName; }
        }

        public TimesheetAmountComponentType AmountComponentType
        {
            get { return TimesheetAmountComponentType.ForeignCountryAllowance; }
        }

        public List<TimesheetAmountsForeignCountryAllowancePart> AllowanceParts
        {
            get { return _allowanceParts; }
        }

        public ITimesheetForeignCurrencyRate FinalAmountInCountryCurrency
        {
            // The parts' values are summed as plain numbers and tagged with this component's
            // country currency, so each part's CountryCurrency has to match it for the total to
            // mean anything.
            get { return new TimesheetForeignCurrencyRate(_allowanceParts.Sum(x => x.FinalAmountInCountryCurrency.RateValue), _country.Currency); }
        }

        public string AmountToDisplay
        {
            get { return FinalAmountInCountryCurrency.Formatted; }
        }
        public string NegativeAmountToDisplay
        {
            get
            {
                var a = FinalAmountInCountryCurrency;
                // Same value with the sign flipped, for views that show the opposite sign.
                var res = new TimesheetForeignCurrencyRate(-a.RateValue, a.RateCurrency);
                return res.Formatted;
            }
        }
    }
}
