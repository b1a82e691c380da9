/*
 * Describes one dated allowance amount for a country rate configuration: value, type and currency.
 * Changes to these and to DateFrom are announced through property-change notifications for bound
 * views. AvailableTypes gives a selector every MinimalCountryAllowanceType member.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalCountryRateConfigurationAllowance : ModelErrorInfoBase
    {
        private DateTime? _dateFrom;
        private decimal _allowanceValue;
        private MinimalCountryAllowanceType _allowanceType;
        private ObvoRa.DataModel.Containers.Dictionaries.CurrencyCode _allowanceCurrency;

        /// <summary>
        /// Unlike the other properties, this id is a plain auto-property with no change
        /// notification.
        /// </summary>
        public long ConfigurationAllowanceId { get; set; }

        /// <summary>
        /// A null DateFrom lets the entry be created before a start date is set.
        /// </summary>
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

        public decimal AllowanceValue
        {
            get
            {
                return _allowanceValue;
            }

            set
            {
                _allowanceValue = value;
                NotifyOfPropertyChange(() => AllowanceValue);
            }
        }

        public MinimalCountryAllowanceType AllowanceType
        {
            get
            {
                return _allowanceType;
            }

            set
            {
                _allowanceType = value;
                NotifyOfPropertyChange(() => AllowanceType);
            }
        }
        public List<MinimalCountryAllowanceType> AvailableTypes
        {
            // Built fresh from the enum on each read, ordered by underlying value, so it tracks
            // every member the enum declares.
            get => Enum.GetValues(typeof(MinimalCountryAllowanceType)).Cast<MinimalCountryAllowanceType>().ToList();
        }

        public ObvoRa.DataModel.Containers.Dictionaries.CurrencyCode AllowanceCurrency
        {
            get => _allowanceCurrency;
            set
            {
                // A currency change raises its own notification so a bound currency selector stays
                // in step.
                _allowanceCurrency = value;
                NotifyOfPropertyChange(() => AllowanceCurrency);
            }
        }
    }
}
