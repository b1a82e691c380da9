/*
 * Holds editable rate-configuration values for a country: a dated monetary addition with its
 * currency, and an abstract rate value that also carries a driver qualification and a work-years
 * bracket. Each notifying setter stores the new value first and then calls NotifyOfPropertyChange
 * from the base class, so listeners read the updated value. CheckWorkYears is the matching entry
 * point. It turns a raw count of years into one bracket from each of three separate bracket
 * schemes and reports whether the configured DriverYears is among them.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// Stores one amount, its currency and an optional start date. Each setter raises a change
    /// notification except ConfigurationAdditionId, which is a plain auto-property.
    /// </summary>
    public class MinimalCountryRateConfigurationCountryAddition : ModelErrorInfoBase
    {
        public long ConfigurationAdditionId { get; set; }

        private DateTime? _dateFrom;
        public DateTime? DateFrom
        {
            get
            {
                return _dateFrom;
            }
            set
            {
                _dateFrom = value;
                NotifyOfPropertyChange(() => DateFrom);
            }
        }

        private decimal _additionValue;
        public decimal AdditionValue
        {
            get
            {
                return _additionValue;
            }
            set
            {
                _additionValue = value;
                NotifyOfPropertyChange(() => AdditionValue);
            }
        }

        private CurrencyCode _additionCurrency;
        public CurrencyCode AdditionCurrency
        {
            get
            {
                return _additionCurrency;
            }
            set
            {
                _additionCurrency = value;
                NotifyOfPropertyChange(() => AdditionCurrency);
            }
        }
    }

    /// <summary>
    /// Subclasses supply the qualification enum value and its list of choices, while this base owns
    /// the work-years bracket and the years check.
    /// </summary>
    public abstract class MinimalCountryRateConfigurationWithYearsValue<TQualification> : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<TQualification>, IMinimalRateWithDriverYearsConfigurationValue<DriverWorkYearsPeriods> 
        where TQualification : Enum
    {
        private DriverWorkYearsPeriods _driverYears;
        public DriverWorkYearsPeriods DriverYears
        {
            get
            {
                return _driverYears;
            }
            set
            {
                _driverYears = value;
                NotifyOfPropertyChange(() => DriverYears);
            }
        }

        public abstract TQualification DriverQualifications { get; set; }
        public abstract List<TQualification> AvailableDriverQualifications { get; }

        /// <summary>
        /// Always None, which ConvertYearsToEnum never produces, so a value left at this default
        /// fails every CheckWorkYears call.
        /// </summary>
        public DriverWorkYearsPeriods DefaultDriverYears
        {
            get
            {
                return DriverWorkYearsPeriods.None;
            }
        }

        /// <summary>
        /// True when DriverYears is one of the three brackets the given count falls into. For
        /// example, 7 yields Above5Below10, Above2Below10 and Above4Below8, so a value set to any
        /// of those matches.
        /// </summary>
        public bool CheckWorkYears(int driverWorkYears)
        {
            var convertedYears = ConvertYearsToEnum(driverWorkYears);
            return convertedYears.Contains(DriverYears);
        }

        /// <summary>
        /// Returns exactly three entries, one per bracket scheme, because each if-chain adds the
        /// first bracket whose bound the count is below. Upper bounds are exclusive, so 5 lands in
        /// Above5Below10, not Below5. Negative counts fall into the lowest bracket of each scheme.
        /// </summary>
        private List<DriverWorkYearsPeriods> ConvertYearsToEnum(int driverYears)
        {
            List <DriverWorkYearsPeriods> result = new List<DriverWorkYearsPeriods>();

            if (driverYears < 5)
            {
                result.Add(DriverWorkYearsPeriods.Below5);
            }
            else if (driverYears < 10)
            {
                result.Add(DriverWorkYearsPeriods.Above5Below10);
            }
            else if (driverYears < 15)
            {
                result.Add(DriverWorkYearsPeriods.Above10Below15);
            }
            else if (driverYears < 20)
            {
                result.Add(DriverWorkYearsPeriods.Above15Below20);
            }
            else
            {
                result.Add(DriverWorkYearsPeriods.Above20);
            }
            // Second scheme: 0 gives Below1, 1 to 10 give Above2Below10, 11 to 20 give
            // Above11Below20, and 21 or more give Above21.
            if (driverYears < 1)
            {
                result.Add(DriverWorkYearsPeriods.Below1);
            }
            else if (driverYears < 11)
            {
                result.Add(DriverWorkYearsPeriods.Above2Below10);
            }
            else if (driverYears < 21)
            {
                result.Add(DriverWorkYearsPeriods.Above11Below20);
            }
            else
            {
                result.Add(DriverWorkYearsPeriods.Above21);
            }
            // Third scheme: below 4, 4 to 7, 8 to 11, and 12 or more.
            if (driverYears < 4)
            {
                result.Add(DriverWorkYearsPeriods.Below4);
            }
            else if (driverYears < 8)
            {
                result.Add(DriverWorkYearsPeriods.Above4Below8);
            }
            else if (driverYears < 12)
            {
                result.Add(DriverWorkYearsPeriods.Above8Below12);
            }
            else
            {
                result.Add(DriverWorkYearsPeriods.Above12);
            }

            return result;
        }
    }
}
