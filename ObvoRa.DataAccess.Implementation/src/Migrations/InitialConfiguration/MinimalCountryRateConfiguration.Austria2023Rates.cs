/*
 * Builds a fixed table of minimal hourly pay rates as entity objects for one country and one
 * starting point in time, ready to be stored as initial configuration. The single method
 * constructs a fresh list on every call and returns it, so callers may change or save the result
 * without affecting later calls. Every row shares the same DateFrom, RateCurrencyId and RateType;
 * the rows vary only by DriverQualifications and DriverWorkYears. Nothing here reads or writes
 * shared state, and there is no required order of calls beyond invoking the method and using its
 * return value.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Returns 50 entities: ten DriverQualifications groups (9, 10, 11 and 23 to 29) times five
        /// DriverWorkYears steps (0, 5, 10, 15, 20). Each (DriverQualifications, DriverWorkYears)
        /// pair appears exactly once, so anything that matches on both values finds at most one
        /// row. Within each group RateValue rises strictly as DriverWorkYears grows. For group 9 it
        /// goes 10.52, 10.77, 11.05, 11.32, 11.60. Different groups may share the same values;
        /// groups 24 and 25 carry identical rates, as do groups 23 and 26. Any property not set in
        /// an initializer keeps its type's default value.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2023()
        {
            // A new list is allocated on each call, so the returned collection and its entities
            // belong to the caller alone. Adding them to a data context or editing RateValue on
            // one result leaves the next call's output untouched. The list holds no null elements,
            // and the method takes no input, so there is no empty or failing input to handle. The
            // initializer order is by DriverQualifications and then DriverWorkYears, but nothing
            // in this method depends on that order.
            var retVal = new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // RateValue uses the decimal M suffix, so amounts such as 10.52 are stored
                    // exactly, with no binary floating-point rounding, and keep two decimal
                    // places. DateFrom is built from year, month and day only. That gives midnight
                    // with DateTimeKind.Unspecified, the same instant for every row here.
                    // RateCurrencyId is the literal 2 and RateType is MinimalCountryRateType.Hour
                    // on all rows. Changing either for only some rows would split the table across
                    // currencies or rate kinds. DriverWorkYears 0 is the lowest step of each
                    // group, and 20 is the highest step listed.
                    RateValue = 10.52M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.77M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.05M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.60M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.77M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.05M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.18M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.50M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.80M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.08M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.05M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.47M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.47M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.05M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.32M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.37M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.60M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.22M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.47M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.65M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.48M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.77M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 20,
                },

                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.92M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 0,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.20M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 5,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.49M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 10,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.77M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 15,
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.02M, DateFrom = new DateTime(2023,1,1), RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 20,
                },
            };
            // Returns the populated list directly, without copying or sorting it. The element
            // count is always 50, and the order is the one written in the initializer. A caller
            // that needs a different order, or rows looked up by key, must arrange that itself.
            return retVal;
        }
    }
}
