/*
 * Builds a fixed table of hourly minimum rates, all starting at midnight on 1 January 2020 and all
 * in rate currency 2, and returns it as a list of entities. Each entity is keyed by a
 * DriverQualifications value together with a DriverWorkYears value. The table has 65 entries in
 * three shapes. Qualifications 9, 10, 11 and 23 to 29 each have five rows, at work years 0, 5, 10,
 * 15 and 20. Qualifications 30, 31 and 32 each have four rows, at work years 1, 2, 11 and 21.
 * Qualifications 33, 34 and 35 each have a single row whose work years are -1.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Returns a new list built from object initializers on every call, so changing a returned
        /// list or one of its entities has no effect on what a later call returns. The method reads
        /// no state and takes no input, so the result is the same each time. Within each
        /// qualification the rows are listed in ascending work-year order, and RateValue rises at
        /// each step. For example, qualification 28 goes 10.19, 10.42, 10.66, 10.92, 11.16, and
        /// qualification 31 goes 12.98, 13.07, 13.19, 13.32. Some qualifications share the same
        /// series: 24 and 25 are identical, and so are 23 and 26.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2020()
        {
            // Every row repeats the same DateFrom, RateCurrencyId and RateType, and only
            // RateValue, DriverQualifications and DriverWorkYears differ. A new row must keep the
            // same three shared values to stay consistent with the rest of the table. No two rows
            // share the same pair of qualification and work years, and a row added with an
            // existing pair would duplicate that key. The rows for qualifications 30 and above
            // list DriverWorkYears before RateType. That order does not change the values the
            // initializer assigns.
            return new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // The decimal literals keep two places, so 9.20m holds exactly 9.20 with no
                    // binary rounding. The DateTime constructor used here takes year, month, day,
                    // hour, minute, second and millisecond, which gives exactly midnight with an
                    // unspecified Kind. As a worked case, qualification 9 starts at 9.20 for 0
                    // work years and reaches 10.14 at 20 work years, a rise of 0.94 over the five
                    // rows.
                    RateValue = 9.20m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.14m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.55m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.77m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.05m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.32m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.56m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.90m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.90m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.94m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.14m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.68m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.90m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.92m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.16m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.42m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.66m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 10.92m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.16m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.38m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.94m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.98m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.07m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.98m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.07m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.19m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 13.32m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.82m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.89m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.99m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 12.05m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.25m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 33
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 11.82m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 34
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 9.94m,
                    DateFrom = new DateTime(2020, 1, 1, 0, 0, 0, 0),
                    RateCurrencyId = 2,
                    DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 35
                }
            };
        }
    }
}
