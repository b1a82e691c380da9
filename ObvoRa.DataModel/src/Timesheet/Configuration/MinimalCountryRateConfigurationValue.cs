/*
 * Represents one dated rate entry: the date it takes effect, the amount, its rate type and its
 * currency, with each setter raising a property-change notification. AvailableTypes offers the
 * rate types for selection. Clone lets the generic configuration hand out copies instead of its
 * stored entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Validation;
 
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalCountryRateConfigurationValue : ModelErrorInfoBase, ICloneable
    {
        private DateTime _dateFrom;
        private decimal _rateValue;
        private MinimalCountryRateType _rateType;
        private CurrencyCode _rateCurrency;

        public long ConfigurationValueId { get; set; }

        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                NotifyOfPropertyChange(() => DateFrom);
            }
        }

        public decimal RateValue
        {
            get { return _rateValue; }
            set
            {
                _rateValue = value;
                NotifyOfPropertyChange(() => RateValue);
            }
        }

        public MinimalCountryRateType RateType
        {
            get { return _rateType; }
            set
            {
                _rateType = value;
                NotifyOfPropertyChange(() => RateType);
            }
        }

        /// <summary>
        /// Builds a new list on every read from Enum.GetValues, which returns members ordered by
        /// their underlying values.
        /// </summary>
        public List<MinimalCountryRateType> AvailableTypes
        {
            get { return Enum.GetValues(typeof (MinimalCountryRateType)).Cast<MinimalCountryRateType>().ToList(); }
        }

        public CurrencyCode RateCurrency
        {
            get { return _rateCurrency; }
            set
            {
                _rateCurrency = value;
                NotifyOfPropertyChange(() => RateCurrency);
            }
        }

        /// <summary>
        /// MemberwiseClone keeps the runtime type and copies fields shallowly, so subclass fields
        /// such as driver qualifications come along, while referenced objects are shared with the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
