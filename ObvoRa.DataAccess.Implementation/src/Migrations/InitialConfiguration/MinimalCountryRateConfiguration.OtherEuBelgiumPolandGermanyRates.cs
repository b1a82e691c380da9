/*
 * Builds hard-coded rate records for several countries, with one static method per country and
 * effective date. Every call creates new MinimalCountryRateConfigurationValuesEntity objects, so
 * nothing is shared between calls and a caller may change what it gets back. Each record sets a
 * rate value, the DateFrom it applies from and a rate type; most also set a RateCurrencyId.
 * Countries with tiers return a list holding one entry per DriverQualifications or DriverWorkYears
 * value, all with the same DateFrom. The Poland and Germany methods return a single entity rather
 * than a list. Nothing here chooses between dated records.
 */
using ObvoRa.DataAccess.Entities;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// One untiered hourly record from 1 January 2024. The value goes through new
        /// decimal(double), which rounds the double to 15 significant digits, so 4.46 arrives as
        /// the decimal 4.46 and not as the double's binary approximation.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSlovakiaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4.46), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour} };
        }
        /// <summary>
        /// Same shape as the Slovakia method: one hourly record from 1 January 2024 with currency
        /// id 2. Only the value, 7.46, differs.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSloveniaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(7.46), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// Romania's older record, from 1 October 2023, with currency id 17. It is kept alongside
        /// the July 2024 method, and both must stay: each describes its own period.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetRomaniaRatesForOctober2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(19.64), DateFrom = new DateTime(2023, 10, 1), RateCurrencyId = 17, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// Differs from the October 2023 method only in value and DateFrom. Together the two
        /// describe a change from 19.64 to 22.02 on 1 July 2024, in the same currency id 17.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetRomaniaRatesForJuly2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(22.02), DateFrom = new DateTime(2024, 7, 1), RateCurrencyId = 17, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// The three-decimal value 7.875 survives the double-to-decimal conversion unchanged,
        /// because it has far fewer than 15 significant digits.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSpainRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(7.875), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// The literal 5.33850 is a double, so its trailing zero carries no meaning. The resulting
        /// decimal is 5.3385; a decimal literal with an m suffix would be needed to keep a fixed
        /// scale.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetMaltaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(5.33850), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        public static List<MinimalCountryRateConfigurationValuesEntity> GetLatviaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4.17), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        public static List<MinimalCountryRateConfigurationValuesEntity> GetGreeceRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4.95), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// new decimal(5.0) yields the decimal 5, not 5.0 with a scale of one, because the double
        /// conversion does not preserve how the literal was written.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetCroatiaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(5.0), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// The first of two Estonia records, hourly from 1 January 2023 at 4.3. The January 2024
        /// method supersedes it with 4.86 from its own DateFrom.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetEstoniaRatesForJanuary2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4.3), DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        public static List<MinimalCountryRateConfigurationValuesEntity> GetEstoniaRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4.86), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// Hungary's later record (1874 from 1 December 2023) is declared before its earlier one.
        /// Method order in this class does not matter, because each record carries its own
        /// DateFrom. Both Hungary records use currency id 21 and whole-number values.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetHungaryRatesForDecember2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(1874), DateFrom = new DateTime(2023, 12, 1), RateCurrencyId = 21, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// The 1704 value applies from 1 January 2023 in currency id 21. Paired with the December
        /// 2023 method, it gives a step of 170 between the two dates.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetHungaryRatesForJanuary2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(1704), DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 21, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// A single Czech record with no DriverQualifications set, so that property keeps the
        /// entity's default. The later Czech methods instead split the rate into three
        /// qualification tiers.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetCzechRepublicRatesForFebruary2022()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(73.20), DateFrom = new DateTime(2022, 2, 2), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour } };
        }
        /// <summary>
        /// Three records sharing DateFrom 1 January 2023 and currency id 7, one per
        /// DriverQualifications value 0, 1 and 2. A lookup keyed on qualification gets 106.50,
        /// 117.50 or 143.40 respectively. Keep the tier values in step with the 2024 method if
        /// tiers are added.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetCzechRepublicRatesForJanuary2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(106.50), DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 0}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(117.50), DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 1}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(143.40), DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 2} };
        }
        /// <summary>
        /// The same three DriverQualifications tiers, 0 to 2, from 1 January 2024. The values are
        /// 116.10, 126.80 and 143.30, again in currency id 7.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetCzechRepublicRatesForJanuary2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(116.10), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 0}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(126.80), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 1}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(143.30), DateFrom = new DateTime(2024, 1, 1), RateCurrencyId = 7, RateType = MinimalCountryRateType.Hour, DriverQualifications = 2} };
        }
        /// <summary>
        /// Sweden tiers by DriverWorkYears rather than DriverQualifications. Each method returns
        /// four records, for years 0 to 3, with currency id 19 and a shared DateFrom. Here the
        /// values run from 158.30 at 0 years to 160.39 at 3 years.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSwedenRatesForNovember2020()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(158.30), DateFrom = new DateTime(2020, 11, 1), RateCurrencyId = 19, DriverWorkYears = 0, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(158.94), DateFrom = new DateTime(2020, 11, 1), RateCurrencyId = 19, DriverWorkYears = 1, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(160.21), DateFrom = new DateTime(2020, 11, 1), RateCurrencyId = 19, DriverWorkYears = 2, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(160.39), DateFrom = new DateTime(2020, 11, 1), RateCurrencyId = 19, DriverWorkYears = 3, RateType = MinimalCountryRateType.Hour} };
        }
        /// <summary>
        /// Same four DriverWorkYears tiers from 1 April 2022. The tier values rise from 161.97 to
        /// 164.06, so the 0-year rate grew by 3.67 over November 2020's 158.30.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSwedenRatesForApril2022()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(161.97), DateFrom = new DateTime(2022, 4, 1), RateCurrencyId = 19, DriverWorkYears = 0, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(162.60), DateFrom = new DateTime(2022, 4, 1), RateCurrencyId = 19, DriverWorkYears = 1, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(163.87), DateFrom = new DateTime(2022, 4, 1), RateCurrencyId = 19, DriverWorkYears = 2, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(164.06), DateFrom = new DateTime(2022, 4, 1), RateCurrencyId = 19, DriverWorkYears = 3, RateType = MinimalCountryRateType.Hour} };
        }
        /// <summary>
        /// April 2023 tiers 0 to 3. The spread between tier 0 (168.18) and tier 3 (172.10) is 3.92,
        /// wider than the 2.09 spread in April 2022.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSwedenRatesForApril2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(168.18), DateFrom = new DateTime(2023, 4, 1), RateCurrencyId = 19, DriverWorkYears = 0, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(169.26), DateFrom = new DateTime(2023, 4, 1), RateCurrencyId = 19, DriverWorkYears = 1, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(170.88), DateFrom = new DateTime(2023, 4, 1), RateCurrencyId = 19, DriverWorkYears = 2, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(172.10), DateFrom = new DateTime(2023, 4, 1), RateCurrencyId = 19, DriverWorkYears = 3, RateType = MinimalCountryRateType.Hour} };
        }
        /// <summary>
        /// April 2024 tiers 0 to 3 at 173.35, 174.83, 176.75 and 178.43. Tier 3 minus tier 0 gives
        /// 5.08, the widest spread of the four Sweden methods.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetSwedenRatesForApril2024()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(173.35), DateFrom = new DateTime(2024, 4, 1), RateCurrencyId = 19, DriverWorkYears = 0, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(174.83), DateFrom = new DateTime(2024, 4, 1), RateCurrencyId = 19, DriverWorkYears = 1, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(176.75), DateFrom = new DateTime(2024, 4, 1), RateCurrencyId = 19, DriverWorkYears = 2, RateType = MinimalCountryRateType.Hour}
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(178.43), DateFrom = new DateTime(2024, 4, 1), RateCurrencyId = 19, DriverWorkYears = 3, RateType = MinimalCountryRateType.Hour} };
        }
        /// <summary>
        /// Seven records, one per DriverQualifications value from 16 to 22, all with the same 14.34
        /// hourly rate from 1 January 2023. Unlike most methods here, the values are m-suffixed
        /// decimal literals, so they are exact decimals with no double conversion. Each
        /// qualification value still needs its own row even though the rates match.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetBelgiumRatesForJanuary2023()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 16 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 17 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 18 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 19 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 20 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 21 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 14.34m, DateFrom = new DateTime(2023, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 22} };
        }
        /// <summary>
        /// The same seven DriverQualifications values, 16 to 22, at 12.58 from 1 January 2022. It
        /// differs from the 2023 method only in value and date, so a qualification added to one
        /// list should be added to the other.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetBelgiumRatesForJanuary2022()
        {
            return new List<MinimalCountryRateConfigurationValuesEntity>() { new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 16 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 17 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 18 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 19 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 20 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 21 }
                                                                            , new MinimalCountryRateConfigurationValuesEntity() { RateValue = 12.58m, DateFrom = new DateTime(2022, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour, DriverQualifications = 22} };
        }
        /// <summary>
        /// Returns one entity, not a list, so callers must wrap it themselves. It is a monthly rate
        /// of 2800 from 1 January 2021. No RateCurrencyId is assigned in any Poland method, so the
        /// entity's own default for that property applies.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandRateFor2021()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(2800), DateFrom = new DateTime(2021, 1, 1), RateType = MinimalCountryRateType.Month};
        }
        /// <summary>
        /// Hourly counterpart to the 2021 monthly record, sharing its DateFrom. Poland keeps Month
        /// and Hour records in pairs for each effective date.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandHourRateFor2021()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(18.30), DateFrom = new DateTime(2021, 1, 1), RateType = MinimalCountryRateType.Hour};
        }
        /// <summary>
        /// Monthly 3010 from 1 January 2022; it pairs with the 19.70 hourly record from the next
        /// method.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandRateFor2022()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(3010), DateFrom = new DateTime(2022, 1, 1), RateType = MinimalCountryRateType.Month };
        }
        public static MinimalCountryRateConfigurationValuesEntity GetPolandHourRateFor2022()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(19.70), DateFrom = new DateTime(2022, 1, 1), RateType = MinimalCountryRateType.Hour };
        }
        /// <summary>
        /// Monthly 3490 from 1 January 2023. It is followed mid-year by the July 2023 record, so
        /// 2023 has two monthly entries with different DateFrom values.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandRateFor2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(3490), DateFrom = new DateTime(2023, 1, 1), RateType = MinimalCountryRateType.Month };
        }
        /// <summary>
        /// Monthly 4242 from 1 January 2024. Its hourly partner is the 27.70 record further down;
        /// the Poland methods are not declared in date order.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandRateForJanuary2024()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(4242), DateFrom = new DateTime(2024, 1, 1), RateType = MinimalCountryRateType.Month };
        }
        /// <summary>
        /// The mid-year monthly change to 3600 from 1 July 2023, 110 above the January 2023 value
        /// of 3490. It pairs with the 23.50 hourly record.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandRateForJuly2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(3600), DateFrom = new DateTime(2023, 7, 1), RateType = MinimalCountryRateType.Month};
        }
        /// <summary>
        /// Hourly 22.80 from 1 January 2023, the partner of the 3490 monthly record.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandHourRateFor2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(22.80), DateFrom = new DateTime(2023, 1, 1), RateType = MinimalCountryRateType.Hour };
        }
        /// <summary>
        /// Hourly 23.50 from 1 July 2023, which is 0.70 above the January 2023 hourly value.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandHourRateForJuly2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(23.50), DateFrom = new DateTime(2023, 7, 1), RateType = MinimalCountryRateType.Hour};
        }
        /// <summary>
        /// Hourly 27.70 from 1 January 2024, the partner of the 4242 monthly record.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetPolandHourRateForJanuary2024()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(27.70), DateFrom = new DateTime(2024, 1, 1), RateType = MinimalCountryRateType.Hour};
        }
        /// <summary>
        /// A single entity like the Poland methods, but with RateCurrencyId 2 set explicitly. It is
        /// an hourly 9.35 from 1 January 2020.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJanuary2020()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(9.35), DateFrom = new DateTime(2020, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour};
        }
        /// <summary>
        /// Hourly 9.50 from 1 January 2021 in currency id 2, which is 0.15 above the 2020 record.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJanuary2021()
        {
            return new MinimalCountryRateConfigurationValuesEntity() { RateValue = new decimal(9.50), DateFrom = new DateTime(2021, 1, 1), RateCurrencyId = 2, RateType = MinimalCountryRateType.Hour};
        }
    }
}
