/*
 * Builds new, unsaved configuration entities that set minimum-pay rules for two countries. The
 * caller supplies each country's id, so the same builder can seed any country row. Each entity
 * combines on/off flags, dated hourly rate rows keyed by a qualification code, one zero-valued
 * allowance row and, for Belgium only, a country addition amount. Every call creates a fresh
 * object graph, so callers never share lists or rows. The rate lists are not ordered by date, so
 * any code that picks the rate in force has to compare each row's DateFrom rather than rely on
 * list position.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Returns the Luxembourg rules for the given country id: two qualification codes, each
        /// with one hourly rate for each of two effective dates. None of the contract-based
        /// additions are enabled.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetLuxembourgConfiguration(int countryId)
        {
            // The flags differ from Belgium only in the four contract-based additions, which are
            // false here and true there. Accommodation, allowance, EU work addition, cross trade
            // and cabotage are included in both.
            return new MinimalCountryRateConfigurationEntity
            {
                IncludeAccomodationToPayment = true,
                IncludeAllowanceToPayment = true,
                CompensateMinimumSubsistenceLevelForFood = false,
                IncreaseRateAccordingToWorkYears = false,
                CountryId = countryId,
                IncludeAdditionForWorkOnHolidaysFromContract = false,
                IncludeAdditionForOvertimeFromContract = false,
                IncludeAdditionForDutyFromContract = false,
                IncludeAdditionForNightTimeWorkFromContract = false,
                IncludeEuWorkAddition = true,
                IncludeCrossTrade = true,
                IncludeCabotage = true,
                Values = new List<MinimalCountryRateConfigurationValuesEntity>
                {
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        // The later-dated rows come first in this list. For code 14, the row dated
                        // later (11.7168) replaces the earlier one (11.55) once that later date is
                        // reached, but only if the caller compares DateFrom values.
                        RateValue = 11.7168M,
                        DateFrom = new DateTime(2018, 8, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 14
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 13.5357M,
                        DateFrom = new DateTime(2018, 8, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 15
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 11.55M,
                        DateFrom = new DateTime(2017, 6, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 14
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 13.86M,
                        DateFrom = new DateTime(2017, 6, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 15
                    }
                },
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>
                {
                    new MinimalCountryRateConfigurationAllowanceEntity
                    {
                        // The only allowance row has value zero and the same currency id as the
                        // rate rows. Its date matches the earliest rate date, so a date lookup
                        // finds an allowance for every period that has a rate.
                        AllowanceCurrencyId = 2,
                        AllowanceType = 0,
                        AllowanceValue = 0.0M,
                        DateFrom = new DateTime(2017, 6, 1)
                    }
                }
            };
        }

        /// <summary>
        /// Returns the Belgium rules for the given country id. The rate list starts with fixed rows
        /// for codes 16 to 22 at two effective dates, and the rows from the dated helper methods
        /// are appended after them. The four contract-based additions are enabled, and the entity
        /// carries one country addition amount.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetBelgiumConfiguration(int countryId)
        {
            // Codes 16 to 22 come in pairs that share a rate at each date: 16 and 17, 18 and 19,
            // 20 and 21. Code 22 stands alone. Each code has exactly one row per date in this
            // block.
            var values = new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // For example, codes 16 and 17 both start at 10.596 and rise to 11.0110 in the
                    // later block. Code 22 goes from 11.6475 to 12.1040.
                    RateValue = 10.596M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 16
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.596M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 17
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.006M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 18
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.006M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 19
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.2535M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.2535M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 21
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.6475M,
                    DateFrom = new DateTime(2017, 6, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 22
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.0110M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 16
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.0110M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 17
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.4370M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 18
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.4370M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 19
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.6945M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.6945M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 21
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.1040M,
                    DateFrom = new DateTime(2019, 1, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 22
                }
            };
            
            // Each helper's rows are appended after the fixed rows in call order, so the list ends
            // with the most recently dated group. Nothing here removes rows with a duplicate code
            // and date, so each helper has to avoid repeating a code and date already present.
            values.AddRange(GetBelgiumRatesForOctober2019());
            values.AddRange(GetBelgiumRatesForJanuary2021());
            values.AddRange(GetBelgiumRatesForJanuary2022());
            values.AddRange(GetBelgiumRatesForJanuary2023());

            // The four contract-based additions are true here, unlike Luxembourg, so holiday,
            // overtime, duty and night-time additions from the contract are taken into account for
            // this country.
            return new MinimalCountryRateConfigurationEntity
            {
                IncludeAccomodationToPayment = true,
                IncludeAllowanceToPayment = true,
                CompensateMinimumSubsistenceLevelForFood = false,
                IncreaseRateAccordingToWorkYears = false,
                CountryId = countryId,
                IncludeAdditionForWorkOnHolidaysFromContract = true,
                IncludeAdditionForOvertimeFromContract = true,
                IncludeAdditionForDutyFromContract = true,
                IncludeAdditionForNightTimeWorkFromContract = true,
                IncludeEuWorkAddition = true,
                IncludeCrossTrade = true,
                IncludeCabotage = true,
                Values = values,
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>
                {
                    new MinimalCountryRateConfigurationAllowanceEntity
                    {
                        // This allowance row has the same shape as Luxembourg's: value zero, the
                        // shared currency id and the earliest rate date.
                        AllowanceCurrencyId = 2,
                        AllowanceType = 0,
                        AllowanceValue = 0.0M,
                        DateFrom = new DateTime(2017, 6, 1)
                    }
                },
                CountryAdditions = new List<MinimalCountryRateConfigurationCountryAdditionEntity>
                {
                    new MinimalCountryRateConfigurationCountryAdditionEntity
                    {
                        // This is the only country addition row, a fixed amount of 36.6810 in the
                        // same currency id as the rates. Because there is a single dated entry, it
                        // applies from its date onward with no later replacement in this list.
                        AdditionCurrencyId = 2,
                        AdditionValue = 36.6810M,
                        DateFrom = new DateTime(2017, 6, 1)
                    }
                }
            };
        }
    }
}
