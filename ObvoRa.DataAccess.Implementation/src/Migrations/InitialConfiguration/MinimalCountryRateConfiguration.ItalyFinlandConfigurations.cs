/*
 * Builds two in-memory minimal country rate configurations through static factory methods on the
 * partial MinimalCountryRateConfiguration class, one for Italy and one for Finland. Each method
 * creates a parent entity with fixed inclusion flags and the caller's country id. It then fills
 * the Values list with hourly rate rows keyed by DriverQualifications (and, for Finland, also
 * DriverWorkYears) and DateFrom, and adds a single zero-valued basic allowance. Finally it appends
 * further rate rows returned by the period-named helper methods of the same class. Nothing is
 * saved here and no state is shared between calls, so every call returns a fresh, independent
 * object graph.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

public partial class MinimalCountryRateConfiguration
{
    /// <summary>
    /// The countryId is copied onto the parent entity only and is not checked, so any int,
    /// including zero or a negative value, passes through unchanged. The child rate and allowance
    /// rows get no country id of their own here and are linked only by sitting in the parent's
    /// collections.
    /// </summary>
    public static MinimalCountryRateConfigurationEntity GetItalyConfiguration(int countryId)
    {
        // Accommodation, allowance, EU work addition, cross trade and cabotage are switched on.
        // Food subsistence compensation, work-year increases and the four contract-based additions
        // (holidays, overtime, duty and night time) are off. The Finland method sets exactly the
        // same flag values, so a change meant for both configurations must be made in both
        // initializers.
        var config = new MinimalCountryRateConfigurationEntity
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
            IncludeCabotage = true
        };

        // Assigning a new list replaces whatever Values the entity started with, so these two rows
        // plus the helper's rows at the end form the complete rate set. These rows leave
        // DriverWorkYears unset, so it keeps the entity's default, unlike the Finland rows.
        config.Values = new List<MinimalCountryRateConfigurationValuesEntity>
        {
            new()
            {
                // The literal is a double cast to decimal, and that conversion keeps at most 15
                // significant digits, so two-decimal values such as 9.55 arrive as exactly 9.55.
                // Both rows share the same DateFrom, currency id and hourly type and differ only
                // in DriverQualifications and RateValue, so each qualification value maps to one
                // rate for that start date.
                RateValue = (decimal)9.55,
                DateFrom = new DateTime(2017, 1, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 12
            },
            new()
            {
                RateValue = (decimal)9.78,
                DateFrom = new DateTime(2017, 1, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 13
            }
        };

        // A single allowance row of type BasicAllowance with value zero is added, using the same
        // DateFrom as the rate rows. The configuration therefore has an allowance entry from its
        // first date even though that entry adds no amount.
        config.MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>
        {
            new()
            {
                AllowanceCurrencyId = 2,
                AllowanceType = MinimalCountryAllowanceType.BasicAllowance,
                AllowanceValue = (decimal)0.0,
                DateFrom = new DateTime(2017, 1, 1)
            }
        };

        // The helper lives elsewhere in this partial class. Its result must be an enumerable of
        // MinimalCountryRateConfigurationValuesEntity for AddRange to accept it, and a null result
        // makes AddRange throw ArgumentNullException.
        var rates = GetItalyRatesForOctober2023();
        // AddRange appends after the two hand-written rows, so the final list holds the
        // starting-date rows first and the later-period rows last. AddRange neither sorts nor
        // removes duplicates, so a helper row with the same qualification and DateFrom as a row
        // above would simply sit beside it.
        config.Values.AddRange(rates);

        return config;
    }

    /// <summary>
    /// Follows the same shape as the Italy method but with a much larger rate table. Every row also
    /// carries DriverWorkYears, and seven helper calls contribute later periods instead of one.
    /// </summary>
    public static MinimalCountryRateConfigurationEntity GetFinlandConfiguration(int countryId)
    {
        // The flag values match the Italy configuration. IncreaseRateAccordingToWorkYears is false
        // here, while the work-year dimension is carried by the DriverWorkYears key on each rate
        // row below.
        var config = new MinimalCountryRateConfigurationEntity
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
            IncludeCabotage = true
        };

        // The table is a full grid of three DateFrom groups, each crossing DriverQualifications 36
        // to 39 with DriverWorkYears 22 to 25. That gives 3 × 4 × 4 = 48 rows, all hourly and all
        // with the same currency id. Within a group the rows are ordered by work years, then by
        // qualification. The row for qualification q and work years w therefore sits at position
        // (w − 22) × 4 + (q − 36) of its group; for example, q = 38 and w = 24 gives position 10.
        config.Values = new List<MinimalCountryRateConfigurationValuesEntity>
        {
            new()
            {
                // In the shown rows, qualification 37 with work years 25 is 15.10 in the first
                // group, 15.28 in the second and 15.30 in the third. Within every group a higher
                // work-years value gives a higher rate for the same qualification; for example,
                // qualification 36 in the first group goes 13.77, 13.99, 14.45, 14.74 for work
                // years 22 to 25.
                RateValue = (decimal)13.77,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)14.16,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.65,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.36,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.99,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.32,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)13.81,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)13.51,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.45,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.77,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.26,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)13.93,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.74,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)15.10,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.54,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.24,
                DateFrom = new DateTime(2018, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)13.96,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)14.34,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.83,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.54,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)14.17,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.50,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)13.99,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)13.69,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.63,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.95,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.44,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.11,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.92,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)15.28,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.72,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.42,
                DateFrom = new DateTime(2019, 2, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)13.97,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)14.36,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.85,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)13.56,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 22
            },
            new()
            {
                RateValue = (decimal)14.19,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.52,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.01,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)13.71,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 23
            },
            new()
            {
                RateValue = (decimal)14.65,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.97,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.46,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.13,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 24
            },
            new()
            {
                RateValue = (decimal)14.94,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 36,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)15.30,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 37,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.74,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 38,
                DriverWorkYears = 25
            },
            new()
            {
                RateValue = (decimal)14.44,
                DateFrom = new DateTime(2019, 10, 1),
                RateCurrencyId = 2,
                RateType = MinimalCountryRateType.Hour,
                DriverQualifications = 39,
                DriverWorkYears = 25
            }
        };

        // As in the Italy method, one zero-valued BasicAllowance row is added. It is dated from
        // the first rate group's DateFrom, so the allowance and the earliest rates start together.
        config.MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>
        {
            new()
            {
                AllowanceCurrencyId = 2,
                AllowanceType = MinimalCountryAllowanceType.BasicAllowance,
                AllowanceValue = (decimal)0.0,
                DateFrom = new DateTime(2018, 10, 1)
            }
        };

        // The rates variable is reused for each helper's result. Each result is appended
        // immediately, so reassigning the variable afterwards does not touch rows already added.
        // The calls run in the order written, and that order becomes the order of rows in Values
        // after the 48 hand-written rows.
        var rates = GetFinalndRatesForFebruaru2020();
        config.Values.AddRange(rates);
        rates = GetFinalndRatesForOctober2020();
        config.Values.AddRange(rates);

        // Each AddRange needs a non-null enumerable of rate value entities. A null from any helper
        // throws ArgumentNullException, the remaining helpers are not called, and no partial
        // configuration is returned.
        rates = GetFinalndRatesForFebruary2021();
        config.Values.AddRange(rates);
        rates = GetFinalndRatesForOctober2021();
        config.Values.AddRange(rates);

        rates = GetFinalndRatesForFebruary2022();
        config.Values.AddRange(rates);
        rates = GetFinlandRatesForOctober2022();
        config.Values.AddRange(rates);

        // Rows from this last call end up at the tail of Values. No sorting or deduplication
        // happens across helpers, so overlapping keys from different periods would all remain in
        // the list.
        rates = GetFinlandRatesForOctober2023();
        config.Values.AddRange(rates);

        // The returned graph holds the parent, every rate row and the allowance row. Nothing here
        // assigns ids or persists the graph; that is left to the caller.
        return config;
    }
}
