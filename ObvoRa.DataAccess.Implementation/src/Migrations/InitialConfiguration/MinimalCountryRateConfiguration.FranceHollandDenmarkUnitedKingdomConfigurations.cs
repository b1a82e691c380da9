/*
 * Builds the starting minimum-rate configuration entities for France, Holland, Denmark and the
 * United Kingdom, with one static factory method per country in this part of the partial class.
 * Each method takes a country id, copies it into CountryId without checking it, and returns a
 * newly built MinimalCountryRateConfigurationEntity. The entity's boolean flags choose which
 * contract additions and payments count for that country. Rates sit in a Values list of dated
 * entries: some are written out inline, and others come from the class's per-period helper
 * methods, which are appended after the inline ones. The methods shown read no fields, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Assembles France's configuration in three steps. It first builds nine inline rate groups
        /// and appends the helper rate periods to them. It then builds the dated country additions
        /// and appends one more from a helper. Finally it wraps these lists, together with a single
        /// zero allowance, in an entity that switches on every inclusion flag this method sets. The
        /// same countryId is stored as given; zero or negative ids are not rejected here.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetFranceConfiguration(int countryId)
        {
            // The inline groups, marked 1 to 9, are not in DateFrom order. Groups that share a
            // DateFrom split the qualification levels between them: group 2 covers levels 5 to 8
            // and group 4 covers levels 0 to 3 on one date, and groups 3 and 6 do the same on
            // another. As a result, no DateFrom and DriverQualifications pair repeats within the
            // inline list. Level 4 appears only in groups 1, 5, 7 and 9. A list position therefore
            // says nothing about a rate's period or level.
            var listFrance = new List<MinimalCountryRateConfigurationValuesEntity>
            {
                // 1
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // Decimal literals (the m suffix) store values like 10.10 exactly. Four-place
                    // values such as 11.0978 keep their scale. Every inline France entry uses
                    // RateCurrencyId 2 and RateType Hour; only RateValue, DateFrom and
                    // DriverQualifications change between entries. Within a group the rate never
                    // falls as the level rises. In group 1, levels 0 and 1 are both 10.10, level 2
                    // adds 0.03, level 3 adds 0.05 and level 4 adds 0.29. In groups 4, 6 and 8
                    // every level shares one value, for example 9.88 for all of group 6.
                    RateValue = 10.10m,
                    DateFrom = new DateTime(2019,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.10m,
                    DateFrom = new DateTime(2019,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.13m,
                    DateFrom = new DateTime(2019,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.15m,
                    DateFrom = new DateTime(2019,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.39m,
                    DateFrom = new DateTime(2019,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                // 2
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.0978m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.8345m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.6149m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.5380m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                // 3
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.8802m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.6221m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.4068m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.3314m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                // 4
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.03m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.03m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.03m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.03m,
                    DateFrom = new DateTime(2019,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3   
                },
                // 5
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.92m,
                    DateFrom = new DateTime(2018,4,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.92m,
                    DateFrom = new DateTime(2018,4,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.95m,
                    DateFrom = new DateTime(2018,4,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.97m,
                    DateFrom = new DateTime(2018,4,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3   
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.21m,
                    DateFrom = new DateTime(2018,4,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4   
                },
                // 6
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.88m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.88m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.88m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.88m,
                    DateFrom = new DateTime(2018,1,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                // 7
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.77m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.77m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.80m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.82m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.06m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.2089m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.2834m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.4961m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.7512m,
                    DateFrom = new DateTime(2017,11,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                },
                // 8
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.76m,
                    DateFrom = new DateTime(2017,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.76m,
                    DateFrom = new DateTime(2017,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.76m,
                    DateFrom = new DateTime(2017,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.76m,
                    DateFrom = new DateTime(2017,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                // 9
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.68m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.68m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.71m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.73m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.00m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.1076m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.1813m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.3919m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.6445m,
                    DateFrom = new DateTime(2016,7,1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                },
            };

            // The helper periods are appended after the nine inline groups, in exactly the call
            // order shown, so Values ends with the newest named periods. Each AddRange extends
            // listFrance in place before the list is assigned to Values below. Each helper must
            // therefore return an enumerable of values entities rather than a single one. Adding
            // or removing a period means adding or removing one of these calls; the inline groups
            // above are left untouched.
            listFrance.AddRange(GetFranceRatesForJanuary2020());
            listFrance.AddRange(GetFranceRatesForMarch2020());
            listFrance.AddRange(GetFranceRatesForJanuary2021());
            listFrance.AddRange(GetFranceRatesForApril2021());
            listFrance.AddRange(GetFranceRatesForOctober2021());
            listFrance.AddRange(GetFranceRatesForJanuary2022());
            listFrance.AddRange(GetFranceRatesForMay2022());
            listFrance.AddRange(GetFranceRatesForAugust2022());
            listFrance.AddRange(GetFranceRatesForJanuary2023());
            listFrance.AddRange(GetFranceRatesForMay2023());
            listFrance.AddRange(GetFranceRatesForJanuary2024());

            // Country additions are dated amounts in currency id 2, the same id as France's rates
            // and allowance. The first entry is 57.84 from the later DateFrom and the second is
            // 56.94 from the earlier one, so this list is written newest first. Like the rates,
            // these amounts are decimal literals and are stored exactly.
            var additions = new List<MinimalCountryRateConfigurationCountryAdditionEntity>()
            {
                new MinimalCountryRateConfigurationCountryAdditionEntity
                {
                    AdditionCurrencyId = 2,
                    AdditionValue = 57.84m,
                    DateFrom = new DateTime(2019,7,1)
                },
                new MinimalCountryRateConfigurationCountryAdditionEntity
                {
                    AdditionCurrencyId = 2,
                    AdditionValue = 56.94m,
                    DateFrom = new DateTime(2018,5,1)
                },
            };

            // Add is used instead of AddRange because GetFranceAdditionForApril2021 yields a
            // single addition entity. That entity is placed after the two inline additions.
            additions.Add(GetFranceAdditionForApril2021());

            // France is the only country in this file that sets
            // CompensateMinimumSubsistenceLevelForFood, IncreaseRateAccordingToWorkYears and
            // AddExtraAditionForCountry to true, and the only one given CountryAdditions. All four
            // FromContract addition flags are also true here. IncludeBounsFromContract and
            // CalculationStartDate are not assigned, so they keep whatever defaults the entity
            // type gives them.
            return new MinimalCountryRateConfigurationEntity()
            {
                IncludeAccomodationToPayment = true,
                IncludeAllowanceToPayment = true,
                CompensateMinimumSubsistenceLevelForFood = true,
                IncreaseRateAccordingToWorkYears = true,
                CountryId = countryId,
                IncludeAdditionForWorkOnHolidaysFromContract = true,
                IncludeAdditionForOvertimeFromContract = true,
                IncludeAdditionForDutyFromContract = true,
                IncludeAdditionForNightTimeWorkFromContract = true,
                IncludeEuWorkAddition = true,
                IncludeCrossTrade = true,
                IncludeCabotage = true,
                AddExtraAditionForCountry = true,
                Values = listFrance,
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>()
                {
                    new MinimalCountryRateConfigurationAllowanceEntity()
                    {
                        // This is a single allowance of 0.0 in currency id 2. Its DateFrom equals
                        // that of inline group 9, the oldest rate group, so an allowance record
                        // exists from the start of the rate history even though its value is zero.
                        AllowanceCurrencyId = 2,
                        AllowanceType = MinimalCountryAllowanceType.Allowance,
                        AllowanceValue = 0.0m,
                        DateFrom = new DateTime(2016,7,1)
                    }
                },
                CountryAdditions = additions
            };
        }

        /// <summary>
        /// Holland uses one qualification level, 9, for every inline rate, and builds all rates in
        /// one collection initializer. Compared with France, food subsistence compensation,
        /// work-year increases and the four FromContract additions are off.
        /// AddExtraAditionForCountry and CountryAdditions are not set, so they keep the entity
        /// defaults.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetHollandConfiguration(int countryId)
        {
            return new MinimalCountryRateConfigurationEntity()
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
                Values = new List<MinimalCountryRateConfigurationValuesEntity>()
                {
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        // The four inline entries are in ascending DateFrom order, with rates
                        // rising 9.04, 9.11, 9.33, 9.44, all hourly in currency id 2. The
                        // GetHollandRateFor calls that follow sit directly inside the collection
                        // initializer, so each must return one values entity, not a list; a helper
                        // that returned a list would not compile here.
                        RateValue = 9.04m,
                        DateFrom = new DateTime(2017,7,1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 9
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 9.11m,
                        DateFrom = new DateTime(2018,1,1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 9
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 9.33m,
                        DateFrom = new DateTime(2019,1,1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 9
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 9.44m,
                        DateFrom = new DateTime(2019,7,1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour,
                        DriverQualifications = 9
                    },
                    GetHollandRateForJanuary2020(),
                    GetHollandRateForJuly2020(),
                    GetHollandRateForJanuary2021(),
                    GetHollandRateForJuly2021(),
                    GetHollandRateForJanuary2022(),
                    GetHollandRateForJuly2022(),
                    GetHollandRateForJanuary2023(),
                    GetHollandRateForJuly2023(),
                    GetHollandRateForJanuary2024()
                },
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>()
                {
                    new MinimalCountryRateConfigurationAllowanceEntity()
                    {
                        // This is a zero allowance in currency id 2. Its DateFrom matches the
                        // first inline Holland rate, so the allowance record starts at the same
                        // point as the rate history.
                        AllowanceCurrencyId = 2,
                        AllowanceType = MinimalCountryAllowanceType.Allowance,
                        AllowanceValue = 0.0m,
                        DateFrom = new DateTime(2017,7,1)
                    }
                },
            };
        }

        /// <summary>
        /// Denmark has no inline rates; Values comes only from three helpers. Its flag settings are
        /// identical to Holland's: accommodation and allowance are included, while food
        /// compensation, work-year increases and contract additions are excluded. CountryAdditions
        /// is not set.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetDenmarkConfiguration(int countryId)
        {
            // The result of GetDenmarkRateForJanuary2021 is used as the list itself and extended
            // in place by the next two calls, so it must be a type with AddRange. The resulting
            // order is its entries, then those from GetDenmarkRateForMarch2021, then those from
            // GetDenmarkRateForNovember2023. If the first helper returned null, the first AddRange
            // would throw a NullReferenceException.
            var countryValues = GetDenmarkRateForJanuary2021();
            countryValues.AddRange(GetDenmarkRateForMarch2021());
            countryValues.AddRange(GetDenmarkRateForNovember2023());
            return new MinimalCountryRateConfigurationEntity()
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
                Values = countryValues,
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>()
                {
                    new MinimalCountryRateConfigurationAllowanceEntity()
                    {
                        // Denmark's zero allowance uses currency id 8, while France and Holland
                        // use 2 for both rates and allowances. Any code that adds a Denmark
                        // allowance value should therefore take care to keep currency id 8.
                        AllowanceCurrencyId = 8,
                        AllowanceType = MinimalCountryAllowanceType.Allowance,
                        AllowanceValue = 0.0m,
                        DateFrom = new DateTime(2021,1,1)
                    }
                },
            };
        }

        /// <summary>
        /// The United Kingdom is the only country in this file with CalculationStartDate and
        /// IncludeBounsFromContract set. It is also the only one that leaves accommodation and
        /// allowance out of payment. No MinimalAllowances or CountryAdditions are assigned, so
        /// those keep the entity defaults.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetUnitedKingdomConfiguration(int countryId)
        {
            // Values starts as an empty list inside the initializer so that the two AddRange calls
            // after it have a list to extend. Unlike Denmark, no helper result is reused as the
            // list itself.
            var config = new MinimalCountryRateConfigurationEntity()
            {
                CalculationStartDate = new DateTime(2022, 2, 2),
                IncludeAccomodationToPayment = false,
                IncludeAllowanceToPayment = false,
                CompensateMinimumSubsistenceLevelForFood = false,
                IncreaseRateAccordingToWorkYears = false,
                CountryId = countryId,
                IncludeAdditionForWorkOnHolidaysFromContract = true,
                IncludeAdditionForOvertimeFromContract = true,
                IncludeAdditionForDutyFromContract = true,
                IncludeAdditionForNightTimeWorkFromContract = true,
                IncludeBounsFromContract = true,
                IncludeEuWorkAddition = true,
                IncludeCrossTrade = true,
                IncludeCabotage = true,
                Values = new List<MinimalCountryRateConfigurationValuesEntity>()
            };
            // Entries from GetUnitedKingdomRateForJanuary2022 come first, followed by those from
            // GetUnitedKingdomRateForApril2022. The entity returned is the same config object
            // these calls filled.
            config.Values.AddRange(GetUnitedKingdomRateForJanuary2022());
            config.Values.AddRange(GetUnitedKingdomRateForApril2022());
            return config;
        }
    }
}
