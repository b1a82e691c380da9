/*
 * Computes one foreign allowance part by netting a home-currency amount against an optional
 * minimal level. Both are scaled by PeriodRatio and converted to the country currency. All inputs
 * are set through properties first. Each derived property is recomputed on every read and builds
 * on the previous one, ending in FinalAmountInCountryCurrency.
 */
using System;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetAmountsForeignCountryAllowancePart
    {
        private readonly Country _country;

        public TimesheetAmountsForeignCountryAllowancePart(Country country)
        {
            _country = country;
        }

        public string MinimalEventName
        {
            get
            {
                // A null country, or any country other than France, falls back to the default
                // name.
                if (_country != null)
                {
                    if (_country.NationId == NationalityCodesConverter.FranceCountryCode) return Resources.FranceMinimalAllowanceEventName;
                }
                return Resources.DefaultMinimalAllowanceEventName;
            }
        }

        public TripFactor AllowanceSize { get; set; }
        public TimeSpan AllowanceDuration { get; set; }
        public CurrencyCode CountryCurrency { get; set; }
        public decimal PeriodRatio { get; set; }
        public ITimesheetForeignCurrencyRate RateInHomeCurrency { get; set; }
        public ITimesheetForeignCurrencyRate AmountInHomeCurrency { get; set; }

        public ITimesheetForeignCurrencyRate AmountInHomeCurrencyForPeriod
        {
            get
            {
                // Scales the full amount to the period and keeps its currency, so 100 with a ratio
                // of 0.5 gives 50.
                var res= new TimesheetForeignCurrencyRate(AmountInHomeCurrency.RateValue * PeriodRatio, AmountInHomeCurrency.RateCurrency);
                return res;
            }
        }

        public decimal CountryCurrencyExchangeRate { get; set; }
        public ITimesheetForeignCurrencyRate AmountInCountryCurrencyForPeriod
        {
            get
            {
                // Divides by CountryCurrencyExchangeRate, which must be non-zero: 50 at a rate of
                // 2 gives 25.
                var res= new TimesheetForeignCurrencyRate(AmountInHomeCurrencyForPeriod.RateValue / CountryCurrencyExchangeRate, CountryCurrency);
                return res;
            }
        }
        public ITimesheetForeignCurrencyRate MinimalLevelRate { get; set; }
        public ITimesheetForeignCurrencyRate MinimalLevel { get; set; }

        public ITimesheetForeignCurrencyRate MinimalLevelForPeriod
        {
            get
            {
                // A missing level counts as zero in the country currency, so the later conversion
                // is skipped.
                if (MinimalLevel == null) return new TimesheetForeignCurrencyRate(0, CountryCurrency);
                // Stored negated so the final step can add it: 40 with a ratio of 0.5 gives -20.
                var res= new TimesheetForeignCurrencyRate(-MinimalLevel.RateValue * PeriodRatio, MinimalLevel.RateCurrency);
                return res;
            }
        }

        public ITimesheetForeignCurrencyRate MinimalLevelInCountryCurrencyForPeriod
        {
            get
            {
                decimal rateValue = MinimalLevelForPeriod.RateValue;
                // Only a level held in another currency is divided by the rate.
                if (!MinimalLevelForPeriod.RateCurrency.Equals(CountryCurrency))
                {
                    rateValue = rateValue / CountryCurrencyExchangeRate;
                }
                return new TimesheetForeignCurrencyRate(rateValue, CountryCurrency);
            }
        }

        public ITimesheetForeignCurrencyRate FinalAmountInCountryCurrency
        {
            get
            {
                // Minimal level minus the converted amount: 25 and -20 give -(25 - 20) = -5, so a
                // positive result means the level exceeds the allowance.
                return new TimesheetForeignCurrencyRate(-(AmountInCountryCurrencyForPeriod.RateValue + MinimalLevelInCountryCurrencyForPeriod.RateValue), AmountInCountryCurrencyForPeriod.RateCurrency);
            }
        }
    }
}
