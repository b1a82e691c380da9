/*
 * Holds the country-level switches that decide which pay components enter a minimal-rate
 * calculation, plus dated tables of allowances, accommodations and country additions, all as
 * bindable properties. Setters raise Caliburn.Micro change notifications so bound views refresh.
 * The two include-to-payment switches also clear their dependent compensation switch when turned
 * off. Lookup methods pick, for a given date and currency, the newest table entry already in
 * force. They return nothing before CalculationStartDate or when the table is unassigned, and
 * MinimalRateWithQualificationsAndYearsConfiguration builds on this base with its own rate values.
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
    /// <summary>
    /// Abstract, so only derived configurations are created; PropertyChangedBase supplies the
    /// NotifyOfPropertyChange calls made by the setters below.
    /// </summary>
    public abstract class MinimalCountryRateConfigurationBase : PropertyChangedBase
    {
        /// <summary>
        /// Backing fields for the notifying properties; writing them directly skips both the change
        /// notification and the clearing of dependent switches done in the setters.
        /// </summary>
        private bool _calculateAmountsForCountry;
        private DateTime? _calculationStartDate;
        private bool _printCalculatedHours;
        private bool _includeCabotage;
        private bool _includeCrossTrade;
        private bool _includeAllowanceToPayment;
        private bool _compensateMinimumSubsistenceLevelForFood;
        private bool _includeAccomodationToPayment;
        private bool _compensateMinimumSubsistenceLevelForAccomodation;
        private bool _includeAdditionForOvertimeFromContract;
        private bool _includeAdditionForWorkOnHolidaysFromContract;
        private bool _includeAdditionForDutyFromContract;
        private bool _includeAdditionForNightTimeWorkFromContract;
        private bool _includeBounsFromContract;
        private bool _addExtraAditionForCountry;
        private bool _includeEuWorkAddition;
        private bool _includeAdditionForWeekOvertime;
        private bool _includeAdditionForDayOvertime;
        private bool _includeAdditionForHolidayWork;
        private bool _increaseRateAccordingToWorkYears;
        private bool _includeAdditionForNightTimeWork;
        private bool _includeSanitaryAddition;
        private MinimalCountryRateConfigurationEntity.AccommodationFilterOptions _accommodationFilterOption;
        private Country _country;

        /// <summary>
        /// Plain auto-property, so changing it raises no notification.
        /// </summary>
        public long ConfigurationId { get; set; }
        
        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged, as most switches here
        /// do.
        /// </summary>
        public bool CalculateAmountsForCountry
        {
            get { return _calculateAmountsForCountry; }
            set
            {
                _calculateAmountsForCountry = value;
                NotifyOfPropertyChange(() => CalculateAmountsForCountry);
            }
        }

        public DateTime? CalculationStartDate
        {
            get { return _calculationStartDate; }
            set
            {
                // Keeps the old value so notification fires only on a real change; setting the
                // same date again, or null over null, stays silent.
                DateTime? tmp = _calculationStartDate;
                _calculationStartDate = value;

                if (tmp != _calculationStartDate)
                {
                    NotifyOfPropertyChange(() => CalculationStartDate);
                }
            }
        }

        public bool PrintCalculatedHours
        {
            get { return _printCalculatedHours; }
            set
            {
                _printCalculatedHours = value;
                NotifyOfPropertyChange(() => PrintCalculatedHours);
            }
        }

        public bool IncludeCabotage
        {
            get { return _includeCabotage; }
            set
            {
                _includeCabotage = value;
                NotifyOfPropertyChange(() => IncludeCabotage);
            }
        }

        public bool IncludeCrossTrade
        {
            get { return _includeCrossTrade; }
            set
            {
                _includeCrossTrade = value;
                NotifyOfPropertyChange(() => IncludeCrossTrade);
            }
        }

        public bool IncludeAllowanceToPayment
        {
            get { return _includeAllowanceToPayment; }
            set
            {
                _includeAllowanceToPayment = value;
                // Turning allowance payment off also forces food compensation off, whose setter
                // notifies first, then this property notifies. Turning it back on leaves food
                // compensation false until set again.
                if (!_includeAllowanceToPayment)
                {
                    CompensateMinimumSubsistenceLevelForFood = false;
                }

                NotifyOfPropertyChange(() => IncludeAllowanceToPayment);
            }
        }

        public bool CompensateMinimumSubsistenceLevelForFood
        {
            get { return _compensateMinimumSubsistenceLevelForFood; }
            set
            {
                _compensateMinimumSubsistenceLevelForFood = value;
                NotifyOfPropertyChange(() => CompensateMinimumSubsistenceLevelForFood);
            }
        }

        public bool IncludeAccomodationToPayment
        {
            get { return _includeAccomodationToPayment; }
            set
            {
                _includeAccomodationToPayment = value;
                // Same coupling for accommodation: switching accommodation payment off clears
                // accommodation compensation, while switching it on restores nothing.
                if (!_includeAccomodationToPayment)
                {
                    CompensateMinimumSubsistenceLevelForAccomodation = false;
                }

                NotifyOfPropertyChange(() => IncludeAccomodationToPayment);
            }
        }

        public bool CompensateMinimumSubsistenceLevelForAccomodation
        {
            get { return _compensateMinimumSubsistenceLevelForAccomodation; }
            set
            {
                _compensateMinimumSubsistenceLevelForAccomodation = value;
                NotifyOfPropertyChange(() => CompensateMinimumSubsistenceLevelForAccomodation);
            }
        }

        public bool IncludeAdditionForOvertimeFromContract
        {
            get { return _includeAdditionForOvertimeFromContract; }
            set
            {
                _includeAdditionForOvertimeFromContract = value;
                NotifyOfPropertyChange(() => IncludeAdditionForOvertimeFromContract);
            }
        }

        public bool IncludeAdditionForWorkOnHolidaysFromContract
        {
            get { return _includeAdditionForWorkOnHolidaysFromContract; }
            set
            {
                _includeAdditionForWorkOnHolidaysFromContract = value;
                NotifyOfPropertyChange(() => IncludeAdditionForWorkOnHolidaysFromContract);
            }
        }

        public bool IncludeAdditionForDutyFromContract
        {
            get { return _includeAdditionForDutyFromContract; }
            set
            {
                _includeAdditionForDutyFromContract = value;
                NotifyOfPropertyChange(() => IncludeAdditionForDutyFromContract);
            }
        }

        public bool IncludeAdditionForNightTimeWorkFromContract
        {
            get { return _includeAdditionForNightTimeWorkFromContract; }
            set
            {
                _includeAdditionForNightTimeWorkFromContract = value;
                NotifyOfPropertyChange(() => IncludeAdditionForNightTimeWorkFromContract);
            }
        }

        public bool IncludeBounsFromContract
        {
            get { return _includeBounsFromContract; }
            set
            {
                _includeBounsFromContract = value;
                NotifyOfPropertyChange(() => IncludeBounsFromContract);
            }
        }

        public bool AddExtraAditionForCountry
        {
            get { return _addExtraAditionForCountry; }
            set
            {
                _addExtraAditionForCountry = value;
                NotifyOfPropertyChange(() => AddExtraAditionForCountry);
            }
        }

        public bool IncludeEuWorkAddition
        {
            get { return _includeEuWorkAddition; }
            set
            {
                _includeEuWorkAddition = value;
                NotifyOfPropertyChange(() => IncludeEuWorkAddition);
            }
        }

        public bool IncludeAdditionForWeekOvertime
        {
            get { return _includeAdditionForWeekOvertime; }
            set
            {
                _includeAdditionForWeekOvertime = value;
                NotifyOfPropertyChange(() => IncludeAdditionForWeekOvertime);
            }
        }

        public bool IncludeAdditionForDayOvertime
        {
            get { return _includeAdditionForDayOvertime; }
            set
            {
                _includeAdditionForDayOvertime = value;
                NotifyOfPropertyChange(() => IncludeAdditionForDayOvertime);
            }
        }

        public bool IncludeAdditionForHolidayWork
        {
            get { return _includeAdditionForHolidayWork; }
            set
            {
                _includeAdditionForHolidayWork = value;
                NotifyOfPropertyChange(() => IncludeAdditionForHolidayWork);
            }
        }

        public bool IncreaseRateAccordingToWorkYears
        {
            get { return _increaseRateAccordingToWorkYears; }
            set
            {
                _increaseRateAccordingToWorkYears = value;
                NotifyOfPropertyChange(() => IncreaseRateAccordingToWorkYears);
            }
        }

        public bool IncludeAdditionForNightTimeWork
        {
            get { return _includeAdditionForNightTimeWork; }
            set
            {
                _includeAdditionForNightTimeWork = value;
                NotifyOfPropertyChange(() => IncludeAdditionForNightTimeWork);
            }
        }

        public bool IncludeSanitaryAddition
        {
            get { return _includeSanitaryAddition; }
            set
            {
                _includeSanitaryAddition = value;
                NotifyOfPropertyChange(() => IncludeSanitaryAddition);
            }
        }

        public MinimalCountryRateConfigurationEntity.AccommodationFilterOptions AccommodationFilterOption
        {
            get { return _accommodationFilterOption; }
            set
            {
                _accommodationFilterOption = value;
                NotifyOfPropertyChange(() => AccommodationFilterOption);
            }
        }

        public Country Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyOfPropertyChange(() => Country);
            }
        }

        /// <summary>
        /// The three tables are not created here and stay null until assigned; each lookup below
        /// treats null as no data.
        /// </summary>
        public List<MinimalCountryRateConfigurationAllowance> MinimalAllowances { get; set; }
        public List<MinimalCountryRateConfigurationAccomodation> MinimalAccomodations { get; set; }
        public List<MinimalCountryRateConfigurationCountryAddition> CountryAdditions { get; set; }



        /// <summary>
        /// Matches only the requested currency, not a homeland currency, so it can return false
        /// where GetMinimalAllowanceForDate finds a homeland-currency entry.
        /// </summary>
        public bool ExistsMinimalAllowanceForDate(DateTime date, CurrencyCode currency)
        {
            // A date before CalculationStartDate counts as no data; with no start date set, every
            // date is eligible.
            if ((MinimalAllowances == null) || (CalculationStartDate.HasValue && CalculationStartDate.Value>date))
                return false;

            // Sorting newest first and taking the first match dated on or before the date picks
            // the entry in force; a missing DateFrom sorts as DateTime.MinValue, so undated
            // entries act as the oldest fallback. Example: EUR entries from 1 Jan and 1 Jul, date
            // 15 Mar: order is Jul, Jan; Jul is not yet in force, so Jan matches.
            return (MinimalAllowances.OrderByDescending(x => x.DateFrom ?? DateTime.MinValue).FirstOrDefault(x => x.AllowanceCurrency.Equals(currency) && (x.DateFrom ?? DateTime.MinValue) <= date) != null);
        }

        /// <summary>
        /// Accepts entries in either the requested or the homeland currency and returns whichever
        /// is newest in force, without preferring the requested one. For example, a EUR entry from
        /// 1 Jan and a homeland entry from 1 Feb, looked up for 1 Mar, yield the homeland entry.
        /// Returns null when there is no table, when the date falls before CalculationStartDate, or
        /// when nothing matches.
        /// </summary>
        public MinimalCountryRateConfigurationAllowance GetMinimalAllowanceForDate(DateTime date, CurrencyCode currency, CurrencyCode homelandCurrency)
        {
            if ((MinimalAllowances == null) || (CalculationStartDate.HasValue && CalculationStartDate.Value > date))
                return null;

            // OrderByDescending is stable, so entries sharing a DateFrom keep their list order and
            // the one earlier in the list wins.
            return MinimalAllowances.OrderByDescending(x => x.DateFrom ?? DateTime.MinValue).FirstOrDefault(x => (x.AllowanceCurrency.Equals(currency) || x.AllowanceCurrency.Equals(homelandCurrency)) && (x.DateFrom ?? DateTime.MinValue) <= date);
        }

        /// <summary>
        /// Uses the same filter as GetMinimalAccomodationForDate, so true here means that getter
        /// returns an entry for the same arguments.
        /// </summary>
        public bool ExistsMinimalAccomodationForDate(DateTime date, CurrencyCode currency)
        {
            if ((MinimalAccomodations == null) || (CalculationStartDate.HasValue && CalculationStartDate.Value > date))
                return false;

            return (MinimalAccomodations.OrderByDescending(x => x.DateFrom ?? DateTime.MinValue).FirstOrDefault(x => x.AccomodationCurrency.Equals(currency) && (x.DateFrom ?? DateTime.MinValue) <= date) != null);
        }

        public MinimalCountryRateConfigurationAccomodation GetMinimalAccomodationForDate(DateTime date, CurrencyCode currency)
        {
            if ((MinimalAccomodations == null) || (CalculationStartDate.HasValue && CalculationStartDate.Value > date))
                return null;

            return MinimalAccomodations.OrderByDescending(x => x.DateFrom ?? DateTime.MinValue).FirstOrDefault(x => x.AccomodationCurrency.Equals(currency) && (x.DateFrom ?? DateTime.MinValue) <= date);
        }

        /// <summary>
        /// Same newest-in-force rule for country additions; with no matching Exists method, a null
        /// result is the only sign that nothing applies.
        /// </summary>
        public MinimalCountryRateConfigurationCountryAddition GetCountryAdditionForDate(DateTime date, CurrencyCode currency)
        {
            if ((CountryAdditions == null) || (CalculationStartDate.HasValue && CalculationStartDate.Value > date))
                return null;

            return CountryAdditions.OrderByDescending(x => x.DateFrom ?? DateTime.MinValue).FirstOrDefault(x => x.AdditionCurrency.Equals(currency) && (x.DateFrom ?? DateTime.MinValue) <= date);
        }
    }
}
