/*
 * Builds the seed minimal-rate configurations for Poland (monthly and hourly), Germany and Norway
 * as entity graphs ready to be stored. Each configuration entity holds dated rate rows in Values.
 * The German and Norwegian ones also carry allowance rows, and the German one carries
 * accommodation rows. The newest periods come from the class's dated helper methods, such as
 * GetPolandRateFor2021 or GetGermanyRateForJanuary2024, while older periods are written inline.
 * Every row gives only a DateFrom start date, and no row here sets an end date. Nothing is shared
 * between the methods, so they can be called in any order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    using System;
    using System.Collections.Generic;
    using ObvoRa.DataAccess.Entities;

    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Builds the monthly Polish configuration. Its rows are listed newest first: the helpers
        /// cover 2021 to January 2024, and the inline rows run from 2020 back to 2010, one per year
        /// starting on 1 January. Plain integers such as 2600 convert implicitly to decimal, so
        /// they store the same kind of value as 2250m. No currency, country or exchange-rate type
        /// is set here, so those properties keep the entity's own defaults.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetPolandConfiguration()
        {
            // DontReduceBelowMinimalRate is set explicitly to false here. Neither the German nor
            // the Norwegian configuration below sets it.
            var entity = new MinimalCountryRateConfigurationEntity
            {
                DontReduceBelowMinimalRate = false,
                Values = new List<MinimalCountryRateConfigurationValuesEntity>
                {
                    GetPolandRateForJanuary2024(),
                    GetPolandRateForJuly2023(),
                    GetPolandRateFor2023(),
                    GetPolandRateFor2022(),
                    GetPolandRateFor2021(),
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 2600,
                        DateFrom = new DateTime(2020, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 2250m,
                        DateFrom = new DateTime(2019, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 2100,
                        DateFrom = new DateTime(2018, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 2000,
                        DateFrom = new DateTime(2017, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1850,
                        DateFrom = new DateTime(2016, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1750,
                        DateFrom = new DateTime(2015, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1680,
                        DateFrom = new DateTime(2014, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1600,
                        DateFrom = new DateTime(2013, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1500,
                        DateFrom = new DateTime(2012, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1386,
                        DateFrom = new DateTime(2011, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = 1317,
                        DateFrom = new DateTime(2010, 1, 1),
                        RateType = MinimalCountryRateType.Month
                    }
                }
            };

            // The inline rows are new objects on every call, so two calls never share those row
            // instances.
            return entity;
        }

        /// <summary>
        /// Builds the hourly Polish configuration. Like the monthly one, it lists helper rows for
        /// 2021 to January 2024 first, then inline yearly rows from 2020 back to 2017. Each inline
        /// row starts on 1 January and is tagged MinimalCountryRateType.Hour.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetPolandHourConfiguration()
        {
            // CountryId is set to null on purpose, unlike the German and Norwegian configurations,
            // which receive a country id. ExchangeRateType PerHour is set only in this method.
            var entity = new MinimalCountryRateConfigurationEntity
            {
                CountryId = null,
                ExchangeRateType = MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour,
                Values = new List<MinimalCountryRateConfigurationValuesEntity>
                {
                    GetPolandHourRateForJanuary2024(),
                    GetPolandHourRateForJuly2023(),
                    GetPolandHourRateFor2023(),
                    GetPolandHourRateFor2022(),
                    GetPolandHourRateFor2021(),
                    new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = (decimal)17.0,
                    DateFrom = new DateTime(2020, 1, 1),
                    RateType = MinimalCountryRateType.Hour
                },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)14.7,
                        DateFrom = new DateTime(2019, 1, 1),
                        RateType = MinimalCountryRateType.Hour
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)13.7,
                        DateFrom = new DateTime(2018, 1, 1),
                        RateType = MinimalCountryRateType.Hour
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)13.0,
                        DateFrom = new DateTime(2017, 1, 1),
                        RateType = MinimalCountryRateType.Hour
                    }
                }
            };

            // The hourly values are written as double literals cast to decimal, for example
            // (decimal)14.7, instead of with the m suffix.
            return entity;
        }

        /// <summary>
        /// Builds the German configuration for the given countryId. It assembles the allowance and
        /// accommodation lists first, then attaches them together with the rate rows. The countryId
        /// argument goes only to the configuration entity. Every helper call in this method passes
        /// 0, not countryId.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetGermanyConfiguration(int countryId)
        {
            // GetGermanyAllowanceConfiguration must return a list that supports Add, because the
            // same object is later assigned to MinimalAllowances.
            var minimalAllowance = GetGermanyAllowanceConfiguration(0);

            // The January 2020 and January 2021 allowance rows are appended after whatever the
            // base list already holds. Swapping these two lines only changes the order of the
            // rows, not which rows are present.
            minimalAllowance.Add(GetGermanyAllowanceForJanuary2020(0));
            minimalAllowance.Add(GetGermanyAllowanceForJanuary2021(0));

            // The accommodation list is built the same way as the allowance list: a base list from
            // a helper, then two dated rows added to it.
            var minimalAccomodation = GetGermanyAccommodationConfiguration(0);

            // These rows are appended in date order, 2020 then 2021, matching the allowance list
            // above.
            minimalAccomodation.Add(GetGermanyAccommodationForJanuary2020(0));
            minimalAccomodation.Add(GetGermanyAccommodationForJanuary2021(0));

            // The flags compensate the minimum subsistence level for food but not for
            // accommodation. Holiday and overtime additions are taken from the contract, while
            // duty and night-time additions are not.
            var rateConfiguration = new MinimalCountryRateConfigurationEntity
            {
                IncludeAccomodationToPayment = true,
                CompensateMinimumSubsistenceLevelForFood = true,
                IncludeAllowanceToPayment = true,
                CompensateMinimumSubsistenceLevelForAccomodation = false,
                IncludeAdditionForWorkOnHolidaysFromContract = true,
                IncludeAdditionForOvertimeFromContract = true,
                IncludeAdditionForDutyFromContract = false,
                IncludeAdditionForNightTimeWorkFromContract = false,
                IncludeEuWorkAddition = true,
                IncludeCrossTrade = true,
                IncludeCabotage = true,
                CountryId = countryId,
                MinimalAllowances = minimalAllowance,
                MinimalAccomodations = minimalAccomodation,
                Values = new List<MinimalCountryRateConfigurationValuesEntity>
                {
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        // The German rate rows run oldest first, which is the reverse of the
                        // Polish lists. All inline German rows use RateCurrencyId 2 and the hourly
                        // rate type. The inline rows cover 2015, 2017 and 2019, and the helpers
                        // add the rows from January 2020 through January 2024.
                        RateValue = (decimal)8.5,
                        DateFrom = new DateTime(2015, 1, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour
                    },

                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)8.84,
                        DateFrom = new DateTime(2017, 1, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour
                    },

                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)9.19,
                        DateFrom = new DateTime(2019, 1, 1),
                        RateCurrencyId = 2,
                        RateType = MinimalCountryRateType.Hour
                    },

                    GetGermanyRateForJanuary2020(),
                    GetGermanyRateForJanuary2021(),
                    GetGermanyRateForJuly2021(),
                    GetGermanyRateForJanuary2022(),
                    GetGermanyRateForJuly2022(),
                    GetGermanyRateForOctober2022(),
                    GetGermanyRateForJanuary2024()
                }
            };

            // The returned entity holds a reference to both lists built above, so later changes to
            // either list would show up in it.
            return rateConfiguration;
        }

        /// <summary>
        /// Builds the Norwegian configuration for the given countryId. Unlike the German version,
        /// it has no accommodation list, and none of the contract-based additions is included. The
        /// two CompensateMinimumSubsistenceLevel flags are not set here, so they keep the entity's
        /// defaults.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetNorwayConfiguration(int countryId)
        {
            // IncludeEuWorkAddition, IncludeCrossTrade and IncludeCabotage are all true, which
            // matches the German configuration.
            var rateConfiguration = new MinimalCountryRateConfigurationEntity
            {
                IncludeAccomodationToPayment = true,
                IncludeAllowanceToPayment = true,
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
                        // The Norwegian rates start mid-year: July 2015, June 2017, December 2018
                        // and July 2019. Helper rows follow for July 2021, December 2022 and June
                        // 2023. Every inline row uses RateCurrencyId 15.
                        RateValue = (decimal)158.32,
                        DateFrom = new DateTime(2015, 7, 1),
                        RateCurrencyId = 15,
                        RateType = MinimalCountryRateType.Hour
                    },

                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)167.65,
                        DateFrom = new DateTime(2017, 6, 1),
                        RateCurrencyId = 15,
                        RateType = MinimalCountryRateType.Hour
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)171.45,
                        DateFrom = new DateTime(2018, 12, 1),
                        RateCurrencyId = 15,
                        RateType = MinimalCountryRateType.Hour
                    },
                    new MinimalCountryRateConfigurationValuesEntity
                    {
                        RateValue = (decimal)175.95,
                        DateFrom = new DateTime(2019, 7, 1),
                        RateCurrencyId = 15,
                        RateType = MinimalCountryRateType.Hour
                    },

                    GetNorwayRateForJuly2021(),
                    GetNorwayRateForDecember2022(),
                    GetNorwayRateForJune2023()
                },

                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>()
                {
                    new MinimalCountryRateConfigurationAllowanceEntity
                    {
                        // The single inline allowance row starts on the same date as the first
                        // rate row, 1 July 2015, and uses the same currency id 15. Its
                        // AllowanceType is used as it stands. A second allowance row, from
                        // September 2023, comes from a helper.
                        AllowanceValue = (decimal)307,
                        DateFrom = new DateTime(2015, 7, 1),
                        AllowanceCurrencyId = 15,
                        AllowanceType = MinimalCountryAllowanceType.AllowanceOnWorkInGermany
                    },
                    GetNorwayAllowanceForSeptember2023()
                }
            };

            // The allowance list is created inline, so each call returns its own list together
            // with the rate rows.
            return rateConfiguration;
        }
    }
}
