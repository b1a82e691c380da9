/*
 * Builds fixed tables of hourly rate records for the partial MinimalCountryRateConfiguration
 * class, one static method per effective date. Each method returns a new list of sixteen
 * MinimalCountryRateConfigurationValuesEntity objects covering every pairing of
 * DriverQualifications 36 to 39 with DriverWorkYears 22 to 25. All entries use RateCurrencyId 2
 * and RateType Hour, and entries differ only in RateValue and, between methods, DateFrom. The
 * methods share no state and call nothing but constructors, so they can be called in any order and
 * any number of times. A caller may change a returned list or its items without affecting later
 * calls.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Builds the table with the latest DateFrom in the file, written as one multi-line object
        /// initializer per entity. Entries are ordered by DriverWorkYears first and
        /// DriverQualifications second, so the record for work years W and qualifications Q sits at
        /// index (W - 22) * 4 + (Q - 36). For example, work years 24 with qualifications 37 gives 2
        /// * 4 + 1 = 9, the entry with RateValue 15.86. Within each work-years group the rate falls
        /// as the qualifications number rises from 36 to 39: at work years 22 it goes 15.76, 15.24,
        /// 14.94, 14.65.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinlandRatesForOctober2023()
        {
            // A collection initializer calls Add for each element in the order written, so the
            // order in the source is the order a caller iterates. Only the six properties shown
            // are assigned on each entity; every other member of the entity keeps whatever default
            // its type gives it. A fresh list and fresh entities are created on every call, so
            // nothing is shared between the lists that separate callers receive.
            return new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity
                {
                    // RateValue uses decimal literals (the m suffix), so amounts like 15.76 are
                    // held exactly rather than rounded as a binary double would be. The DateTime
                    // constructor used for DateFrom gives midnight with DateTimeKind.Unspecified,
                    // so any time-zone handling is left to whatever reads the value.
                    // RateCurrencyId, RateType and DateFrom are repeated in every entry, so
                    // changing one of them for the whole table means editing all sixteen entries.
                    RateValue = 15.76m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36,
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.24m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37,
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 14.94m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38,
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 14.65m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications =39,
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.93m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36,
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.40m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37,
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.09m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38,
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 14.80m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39,
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 16.39m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36,
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.86m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37,
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.53m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38,
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.23m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39,
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 16.73m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36,
                    DriverWorkYears = 25
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 16.16m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37,
                    DriverWorkYears = 25
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.84m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38,
                    DriverWorkYears = 25
                },
                new MinimalCountryRateConfigurationValuesEntity
                {
                    RateValue = 15.48m,
                    DateFrom = new System.DateTime(2023, 10, 1),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39,
                    DriverWorkYears = 25
                }
            };
        }

        /// <summary>
        /// Returns the earliest table, written one entity per line but with the same sixteen-entry
        /// grid and ordering as the other methods, so the same index formula applies. For example,
        /// work years 25 with qualifications 38 is index 3 * 4 + 2 = 14, RateValue 14.95. Unlike
        /// the latest table, qualifications 37 carries the highest rate in each work-years group
        /// here: at work years 22 it is 14.57 against 14.18 for qualifications 36.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinalndRatesForFebruaru2020()
        {
            // Each line builds a complete entity inline. The grid stays complete only while each
            // of the sixteen qualifications and work-years pairs appears exactly once for this
            // DateFrom, so adding or dropping a line changes which pairs the returned list covers.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.18m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.57m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.06m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 13.77m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.40m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.73m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.22m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 13.92m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.86m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.18m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.67m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.34m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.15m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.51m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.95m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.65m, DateFrom = new System.DateTime(2020,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =25}
            };
        }

        /// <summary>
        /// Returns the table whose DateFrom follows the one from GetFinalndRatesForFebruaru2020,
        /// with the same grid and ordering. Most RateValue entries are 0.02 above the matching
        /// entry in that earlier table: 14.18 becomes 14.20 for qualifications 36 with work years
        /// 22. Because the order matches, the two lists can be compared index by index.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinalndRatesForOctober2020()
        {
            // As in every table here, each qualifications column rises with work years.
            // Qualifications 39 goes 13.79, 13.94, 14.36, 14.67 for work years 22 through 25, and
            // the other three qualifications values rise the same way.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.20m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.59m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.08m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 13.79m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.42m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.78m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.24m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 13.94m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.88m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.20m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.69m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.36m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.17m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.53m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.97m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.67m, DateFrom = new System.DateTime(2020,10,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =25}
            };
        }

        /// <summary>
        /// Returns the third of the single-line tables: again sixteen entries in the same order,
        /// with its own DateFrom. Each value sits between 0.30 and 0.33 above the matching entry
        /// from GetFinalndRatesForOctober2020; for example, qualifications 36 with work years 22
        /// goes from 14.20 to 14.53. Its values all stay below the matching entries of the latest
        /// table built by GetFinlandRatesForOctober2023.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinalndRatesForFebruary2021()
        {
            // The last entry is written 15.0m. A decimal keeps the scale of its literal, so this
            // value compares equal to 15.00m and gives the same sums, but ToString without a
            // format prints it as 15.0 rather than with two decimal places like the other entries.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.53m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.92m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.41m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.12m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =22},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.75m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.08m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.57m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.27m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =23},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.21m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.53m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.02m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 14.69m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =24},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.50m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =36, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.86m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =37, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.30m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =38, DriverWorkYears =25},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 15.0m, DateFrom = new System.DateTime(2021,2,1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour,  DriverQualifications =39, DriverWorkYears =25}
            };
        }
    }
}
