/*
 * Describes one dated accommodation amount for a country rate configuration: a value, a type and a
 * currency. Each of these setters, and DateFrom's, raises a property-change notification so bound
 * views update. AvailableTypes feeds a picker with every MinimalCountryAccomodationType member.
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
    public class MinimalCountryRateConfigurationAccomodation : ModelErrorInfoBase
    {
        private DateTime? _dateFrom;
        private decimal _accomodationValue;
        private MinimalCountryAccomodationType _accomodationType;
        private ObvoRa.DataModel.Containers.Dictionaries.CurrencyCode _accomodationCurrency;

        /// <summary>
        /// This setter raises no notification, so changing the id does not refresh any bindings.
        /// </summary>
        public long ConfigurationAccomodationId { get; set; }

        /// <summary>
        /// Nullable, so an entry can exist before its start date is chosen.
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
                // The lambda names the property for the change event, so a rename keeps the
                // notification in step with the property.
                NotifyOfPropertyChange(() => DateFrom);
            }
        }

        public decimal AccomodationValue
        {
            get
            {
                return _accomodationValue;
            }

            set
            {
                _accomodationValue = value;
                NotifyOfPropertyChange(() => AccomodationValue);
            }
        }

        public MinimalCountryAccomodationType AccomodationType
        {
            get
            {
                return _accomodationType;
            }

            set
            {
                _accomodationType = value;
                NotifyOfPropertyChange(() => AccomodationType);
            }
        }

        public List<MinimalCountryAccomodationType> AvailableTypes
        {
            // Enum.GetValues lists members in order of their underlying values. The list is
            // rebuilt on each read, so newly added enum members appear without other changes.
            get => Enum.GetValues(typeof(MinimalCountryAccomodationType)).Cast<MinimalCountryAccomodationType>().ToList();
        }

        public ObvoRa.DataModel.Containers.Dictionaries.CurrencyCode AccomodationCurrency
        {
            get => _accomodationCurrency;
            set
            {
                _accomodationCurrency = value;
                NotifyOfPropertyChange(() => AccomodationCurrency);
            }
        }
    }
}
