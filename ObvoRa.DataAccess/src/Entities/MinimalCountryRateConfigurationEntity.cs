/*
 * Holds one minimal-wage configuration as a set of on/off flags, an exchange-rate type, an
 * accommodation filter option, an optional calculation start date and four child lists. Equality
 * compares the id and every scalar setting, but none of the child lists, the Country navigation or
 * the inherited fields. The hash code uses the id alone, which keeps it consistent with Equals
 * because equal instances always share an id. An instance whose id changes while it is held in a
 * hash set or used as a dictionary key can no longer be found there.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The minimal-wage configuration of one country (or of Poland when CountryId is null).
    /// </summary>
    public class MinimalCountryRateConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<MinimalCountryRateConfigurationEntity>
    {
        public enum ExchangeRateTypes
        {
            /// <summary>
            /// Overall is 0 and PerHour is set explicitly to 2, so no member has the value 1; a
            /// stored 1 would cast to an unnamed value that matches neither name.
            /// </summary>
            Overall = 0, PerHour = 2
        }

        public enum AccommodationFilterOptions
        {
            /// <summary>
            /// None is 0, so it is the value a new instance starts with.
            /// </summary>
            None, OnlyDuring24h
        }

        public long MinimalCountryRateConfigurationEntityId { get; set; }
        public ExchangeRateTypes ExchangeRateType { get; set; }
        public bool DontReduceBelowMinimalRate { get; set; }
        public bool IncludeAllowanceToPayment { get; set; }
        public bool CompensateMinimumSubsistenceLevelForFood { get; set; }
        public bool IncludeAccomodationToPayment { get; set; }
        public bool CompensateMinimumSubsistenceLevelForAccomodation { get; set; }
        public bool IncreaseRateAccordingToWorkYears { get; set; }
        public bool CalculateAmountsForCountry { get; set; }
        public bool PrintCalculatedHours { get; set; }
        public bool IncludeAdditionForOvertimeFromContract { get; set; }
        public bool IncludeAdditionForWorkOnHolidaysFromContract { get; set; }
        public bool IncludeAdditionForDutyFromContract { get; set; }
        public bool IncludeAdditionForNightTimeWorkFromContract { get; set; }
        public AccommodationFilterOptions AccommodationFilterOption { get; set; }
        public bool IncludeBounsFromContract { get; set; }
        public bool AddExtraAditionForCountry { get; set; }
        public bool IncludeEuWorkAddition { get; set; }
        public bool IncludeAdditionForWeekOvertime { get; set; }
        public bool IncludeAdditionForDayOvertime { get; set; }
        public bool IncludeAdditionForNightTimeWork { get; set; }
        public bool IncludeAdditionForHolidayWork { get; set; }
        public bool IncludeSanitaryAddition { get; set; }
        /// <summary>
        /// Compared in Equals with lifted nullable equality: two nulls match, null never matches a
        /// date, and the full DateTime including its time part is compared.
        /// </summary>
        public DateTime? CalculationStartDate { get; set; }
        public bool IncludeCabotage { get; set; }
        public bool IncludeCrossTrade { get; set; }
        /// <summary>
        /// Compared the same way as CalculationStartDate, so a null country only equals another
        /// null country.
        /// </summary>
        public int? CountryId { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        /// <summary>
        /// None of the four lists take part in Equals or GetHashCode, so configurations with
        /// different values, allowances, accommodations or additions still compare equal.
        /// </summary>
        public virtual List<MinimalCountryRateConfigurationValuesEntity> Values { get; set; }
        public virtual List<MinimalCountryRateConfigurationAllowanceEntity> MinimalAllowances { get; set; }
        public virtual List<MinimalCountryRateConfigurationAccomodationEntity> MinimalAccomodations { get; set; }
        public virtual List<MinimalCountryRateConfigurationCountryAdditionEntity> CountryAdditions { get; set; }

        public bool Equals(MinimalCountryRateConfigurationEntity other)
        {
            // The null check comes first, so Equals(null) returns false instead of throwing.
            // Unlike the object overload below, this one does not compare runtime types.
            return other != null && MinimalCountryRateConfigurationEntityId == other.MinimalCountryRateConfigurationEntityId && ExchangeRateType == other.ExchangeRateType && DontReduceBelowMinimalRate == other.DontReduceBelowMinimalRate && IncludeAllowanceToPayment == other.IncludeAllowanceToPayment && CompensateMinimumSubsistenceLevelForFood == other.CompensateMinimumSubsistenceLevelForFood && IncludeAccomodationToPayment == other.IncludeAccomodationToPayment && CompensateMinimumSubsistenceLevelForAccomodation == other.CompensateMinimumSubsistenceLevelForAccomodation && IncreaseRateAccordingToWorkYears == other.IncreaseRateAccordingToWorkYears && CalculateAmountsForCountry == other.CalculateAmountsForCountry && PrintCalculatedHours == other.PrintCalculatedHours && IncludeAdditionForOvertimeFromContract == other.IncludeAdditionForOvertimeFromContract && IncludeAdditionForWorkOnHolidaysFromContract == other.IncludeAdditionForWorkOnHolidaysFromContract && IncludeAdditionForDutyFromContract == other.IncludeAdditionForDutyFromContract && IncludeAdditionForNightTimeWorkFromContract == other.IncludeAdditionForNightTimeWorkFromContract && AccommodationFilterOption == other.AccommodationFilterOption && IncludeBounsFromContract == other.IncludeBounsFromContract && AddExtraAditionForCountry == other.AddExtraAditionForCountry && IncludeEuWorkAddition == other.IncludeEuWorkAddition && IncludeAdditionForWeekOvertime == other.IncludeAdditionForWeekOvertime && IncludeAdditionForDayOvertime == other.IncludeAdditionForDayOvertime && IncludeAdditionForNightTimeWork == other.IncludeAdditionForNightTimeWork && IncludeAdditionForHolidayWork == other.IncludeAdditionForHolidayWork && IncludeSanitaryAddition == other.IncludeSanitaryAddition && CalculationStartDate == other.CalculationStartDate && IncludeCabotage == other.IncludeCabotage && IncludeCrossTrade == other.IncludeCrossTrade && CountryId == other.CountryId;
        }

        public override bool Equals(object obj)
        {
            // The exact runtime type check means an instance of a subclass never equals a base
            // instance through this overload.
            return obj != null && obj.GetType() == GetType() && Equals((MinimalCountryRateConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            // New unsaved entities that all still carry id 0 share one hash value, so they fall
            // back entirely on Equals when held in a hash set or dictionary.
            return MinimalCountryRateConfigurationEntityId.GetHashCode();
        }
    }
}
