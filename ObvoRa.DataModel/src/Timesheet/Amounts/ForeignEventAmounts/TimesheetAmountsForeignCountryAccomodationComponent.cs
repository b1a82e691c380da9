/*
 * Totals a country's accommodation for a timesheet by setting a per-night minimum rate against
 * what the accommodation parts already cost, all in the country's currency. Callers fill the
 * exposed AccomodationParts list. Every total is recomputed on each read from that list and the
 * current minimum rate, so changes show up at once.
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
    public class TimesheetAmountsForeignCountryAccomodationComponent
    {
        /// <summary>
        /// Its Currency tags every total this class builds, so a null country makes those reads
        /// throw.
        /// </summary>
        private readonly Country _country;
        private readonly List<TimesheetAmountsForeignCountryAccomodationPart> _accomodationParts;


        public TimesheetAmountsForeignCountryAccomodationComponent(Country country)
        {
            _country = country;
            _accomodationParts = new List<TimesheetAmountsForeignCountryAccomodationPart>();
        }

        public string EventName
        {
            get { return Resources.TimesheetAmountsForeignCountryAccomodationComponent_EventName; }
        }

        public TimesheetAmountComponentType AmountComponentType
        {
            get { return TimesheetAmountComponentType.ForeignCountryAccomodation; }
        }

        public CurrencyCode CountryCurrency { get { return _country.Currency; } }

        public ITimesheetForeignCurrencyRate MinimumLevelRateForAccomodationInCountryCurrency { get; set; }
        public ITimesheetForeignCurrencyRate MinimumLevelAmountForAccomodationInCountryCurrency
        {
            get
            {
                // With no rate set the minimum counts as zero, so the final amount becomes minus
                // the parts' sum.
                if(MinimumLevelRateForAccomodationInCountryCurrency == null) return new TimesheetForeignCurrencyRate(0, CountryCurrency);
                // Rate times the nights summed over all parts: a rate of 50 with parts counting 2
                // and 1 nights gives 150.
                return
                    new TimesheetForeignCurrencyRate(
                        MinimumLevelRateForAccomodationInCountryCurrency.RateValue *
                        _accomodationParts.Sum(x => x.AccomodationCounter), CountryCurrency);
            }
        }
        
        public ITimesheetForeignCurrencyRate MinimumLevelForAccomodationInCountryCurrency
        {
            // Negated so the final step can add it to the parts' amounts.
            get { return new TimesheetForeignCurrencyRate(-MinimumLevelAmountForAccomodationInCountryCurrency.RateValue, CountryCurrency); }
        }

        public List<TimesheetAmountsForeignCountryAccomodationPart> AccomodationParts
        {
            get { return _accomodationParts; }
        }

        public int AccomodationCounter
        {
            get { return AccomodationParts.Sum(x => x.AccomodationCounter); }
        }

        public ITimesheetForeignCurrencyRate FinalAmountInCountryCurrency
        {
            get {
                // Works out to the minimum minus the parts' country-currency amounts: parts worth
                // 80 and 40 against a minimum of 150 give -(120 - 150) = 30, and with no parts the
                // result is the whole minimum.
                return new TimesheetForeignCurrencyRate(-(_accomodationParts.Sum(x => x.AmountInCountryCurrency.RateValue) + MinimumLevelForAccomodationInCountryCurrency.RateValue), _country.Currency);
            }
        }

        public string AmountToDisplay
        {
            get { return FinalAmountInCountryCurrency.Formatted; }
        }
        public string NegativeAmountToDisplay
        {
            get { var a = FinalAmountInCountryCurrency;
                  // Same value with the sign flipped, keeping its currency.
                  var res = new TimesheetForeignCurrencyRate(-a.RateValue,a.RateCurrency);
                  return res.Formatted;
            }
        }
    }
}
