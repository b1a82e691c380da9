/*
 * Supplies hard-coded minimum hourly rate rows for several countries as lists of
 * MinimalCountryRateConfigurationValuesEntity, with one static method per country and starting
 * date. Each method builds a new list on every call and returns it, so a caller can change or add
 * to the rows without affecting what later calls return. Every row carries the same RateCurrencyId
 * and RateType.Hour. Rows are told apart by DateFrom and, where they are set, by
 * DriverQualifications and DriverWorkYears. The methods share no state and can be called in any
 * order, and nothing here stores the rows; that is left to the code that consumes the lists.
 */
using ObvoRa.DataAccess.Entities;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Returns 50 rows dated 1 January 2021. They form a full grid of ten DriverQualifications
        /// codes (9, 10, 11 and 23 through 29) by five DriverWorkYears steps (0, 5, 10, 15 and 20).
        /// Within every code the value rises at each step; for example, code 9 goes 9.34, 9.56,
        /// 9.80, 10.04 and then 10.29.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2021()
        {
            // Rows are grouped by qualification code, with the work-year steps in ascending order.
            // A rate is read from a code and a step together: code 28 with 15 work years gives
            // 11.08, while code 28 with 0 gives 10.34. Some codes repeat the same values at every
            // step: 24 and 25 are identical, and so are 23 and 26. A new code needs all five steps
            // to keep the same shape as the others.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 9.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 0 },
                new() { RateValue = 9.56m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 5 },
                new() { RateValue = 9.80m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 10 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 15 },
                new() { RateValue = 10.29m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 9, DriverWorkYears = 20 },
                new() { RateValue = 9.56m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 0 },
                new() { RateValue = 9.80m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 5 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 10 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 15 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 10, DriverWorkYears = 20 },
                new() { RateValue = 9.69m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 0 },
                new() { RateValue = 9.92m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 5 },
                new() { RateValue = 10.20m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 10 },
                new() { RateValue = 10.47m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 15 },
                new() { RateValue = 10.72m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 11, DriverWorkYears = 20 },
                new() { RateValue = 9.80m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 0 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 5 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 10 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 15 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 23, DriverWorkYears = 20 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 0 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 5 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 10 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 15 },
                new() { RateValue = 11.06m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 24, DriverWorkYears = 20 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 0 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 5 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 10 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 15 },
                new() { RateValue = 11.06m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 25, DriverWorkYears = 20 },
                new() { RateValue = 9.80m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 0 },
                new() { RateValue = 10.04m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 5 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 10 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 15 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 26, DriverWorkYears = 20 },
                new() { RateValue = 10.09m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 0 },
                new() { RateValue = 10.29m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 5 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 10 },
                new() { RateValue = 10.84m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 15 },
                new() { RateValue = 11.06m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 27, DriverWorkYears = 20 },
                new() { RateValue = 10.34m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 0 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 5 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 10 },
                new() { RateValue = 11.08m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 15 },
                new() { RateValue = 11.33m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 28, DriverWorkYears = 20 },
                new() { RateValue = 10.58m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 0 },
                new() { RateValue = 10.82m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 5 },
                new() { RateValue = 11.08m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 10 },
                new() { RateValue = 11.33m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 15 },
                new() { RateValue = 11.55m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 29, DriverWorkYears = 20 }
            };

            // The list is returned as built, with no sorting and no check for a repeated code and
            // step pair.
            return configurations;
        }
                
        /// <summary>
        /// Returns seven rows starting 1 October 2019 for codes 16 through 22. These rows set no
        /// DriverWorkYears, so that property keeps its default and each code has a single value.
        /// The values come in pairs: 16 and 17 share 11.1320, 18 and 19 share 11.5630, and 20 and
        /// 21 share 11.8230, while 22 stands alone at 12.2370.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetBelgiumRatesForOctober2019()
        {
            // Values are written to four decimal places, and the m suffix keeps them as exact
            // decimals rather than binary floating-point approximations.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 11.1320m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 16 },
                new() { RateValue = 11.1320m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 17 },
                new() { RateValue = 11.5630m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 18 },
                new() { RateValue = 11.5630m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 19 },
                new() { RateValue = 11.8230m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 20 },
                new() { RateValue = 11.8230m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 21 },
                new() { RateValue = 12.2370m, DateFrom = new DateTime(2019, 10, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 22 }
            };

            // A new list is returned on each call, so changes a caller makes to it do not carry
            // over to the next call.
            return configurations;
        }

        /// <summary>
        /// Uses the same seven codes and the same pairing as the October 2019 list, but is dated 1
        /// January 2021 and has higher values. Code 16 rises from 11.1320 to 11.3425, a rise of
        /// 0.2105. Code 18 rises by 0.2180 and code 22 by 0.2310.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetBelgiumRatesForJanuary2021()
        {
            // Apart from RateValue, DateFrom is the only field that separates a row here from its
            // 2019 counterpart with the same code. Both dates must be kept distinct so the two
            // sets of rows do not collide.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 11.3425m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 16 },
                new() { RateValue = 11.3425m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 17 },
                new() { RateValue = 11.7810m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 18 },
                new() { RateValue = 11.7810m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 19 },
                new() { RateValue = 12.0460m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 20 },
                new() { RateValue = 12.0460m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 21 },
                new() { RateValue = 12.4680m, DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 22 }
            };

            // The caller receives all seven rows, still in ascending code order.
            return configurations;
        }

        /// <summary>
        /// Returns a single row dated 1 January 2023 with no qualification code and no work years.
        /// It is therefore the only Cyprus rate these methods provide, with no split by experience
        /// or code.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetCyprusRatesForJanuary2023()
        {
            // 5.53125 carries five decimal places; as a decimal literal it keeps all five, unlike
            // the two or four places used by the other countries.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 5.53125m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour }
            };

            // A one-element list is still returned, so callers can handle it the same way as the
            // multi-row grids.
            return configurations;
        }

        /// <summary>
        /// Returns one row of 11.30 dated 1 January 2023, with no code or work years. The 2024
        /// method further down gives 12.70 from 1 January 2024, so the two Irland rows differ only
        /// in date and value.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetIrlandRatesForJanuary2023()
        {
            // Because this row has no DriverQualifications, it has the same shape as the Cyprus,
            // Lithuania and Portugal rows.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 11.30m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour }
            };

            // The row is returned on its own; the later Irland row is in a separate list from its
            // own method.
            return configurations;
        }

        /// <summary>
        /// Returns one row of 5.65 dated 1 January 2024, with no code or work years.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetLithuaniaRatesForJanuary2024()
        {
            // This is the only Lithuania entry in these methods, so no earlier rate sits before
            // this DateFrom.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 5.65m, DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour }
            };

            // As with the other single-rate methods, a fresh one-element list is returned.
            return configurations;
        }

        /// <summary>
        /// Returns the second Irland rate, 12.70, which is 1.40 above the 2023 row. Its DateFrom of
        /// 1 January 2024 is what separates the two rows, since every other field besides the value
        /// is the same.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetIrlandRatesForJanuary2024()
        {
            // Keep the DateFrom here later than the 2023 row's date so that the two Irland entries
            // stay in date order.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 12.70m, DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour }
            };

            // Only the 2024 row is returned; the 2023 row comes from its own method.
            return configurations;
        }

        /// <summary>
        /// Returns one row of 4.88 dated 1 January 2024, with no code or work years. It is the
        /// lowest hourly value among all the rows here.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetPortugalRatesForJanuary2024()
        {
            // Like the other single rows, it leaves DriverQualifications and DriverWorkYears
            // unset, so both keep their defaults.
            var configurations = new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new() { RateValue = 4.88m, DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour }
            };

            // The list is returned as built, with a single row.
            return configurations;
        }
    }
}
