/*
 * Builds fixed minimum-pay seed data: hourly rate rows in EUR, NOK, DKK and GBP, grouped by method
 * name into six countries, plus one daily allowance and one flat addition. Each row carries a
 * start date, a currency id taken from the Currencies enum, and in most cases a driver category
 * stored as an int. Every method is static, takes no arguments and reads or writes no shared
 * state, so the methods can be called in any order and any number of times. Some methods return a
 * bare entity and others a List, and the UK methods return a List even for one row, so the
 * collecting code has to accept both shapes. Every rate row in the file uses
 * MinimalCountryRateType.Hour.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Shared.Enums;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    /// <summary>
    /// Static factory methods that build the seed rows for the minimum-rate tables. Each call
    /// returns new, unsaved entity instances and sets no country, so the caller that adds them
    /// decides which country a row belongs to. The method name is the only country marker. The rows
    /// are dated by DateFrom alone, with no end date, so a period runs until the next DateFrom for
    /// the same country and category.
    /// </summary>
    public partial class MinimalCountryRateConfiguration
    {

        /// <summary>
        /// Germany's rates apply to every driver, so DriverQualifications is null rather than a
        /// category. Each later Germany method starts a new period from its own DateFrom, and the
        /// periods must not share a date.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJuly2021()
        {
            // The initializer runs on every call, so two calls give two separate instances with
            // equal content, and adding both would produce two identical rows. new DateTime(2021,
            // 7, 1) is midnight with DateTimeKind.Unspecified, and so is every DateFrom in this
            // file.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.60m,
                DriverQualifications = null,
                DateFrom = new DateTime(2021, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// Second Germany period: 9.82 EUR is 0.22 above the 9.60 of July 2021.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJanuary2022()
        {
            // Apart from RateValue and DateFrom, this initializer matches the July 2021 one field
            // for field, and the same holds for every Germany method.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.82m,
                DriverQualifications = null,
                DateFrom = new DateTime(2022, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// 10.45 EUR follows the 9.82 row after six months, and is 0.63 higher. The Germany dates
        /// so far fall on 1 January or 1 July.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJuly2022()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 10.45m,
                DriverQualifications = null,
                DateFrom = new DateTime(2022, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// This fourth Germany period starts on 1 October 2022, only three months after the July
        /// 2022 row, and breaks the January/July pattern.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForOctober2022()
        {
            // 12.00m keeps a scale of two, so it prints as "12.00" and not "12". Decimal equality
            // ignores scale, so 12.00m == 12m is still true.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 12.00m,
                DriverQualifications = null,
                DateFrom = new DateTime(2022, 10, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// Newest Germany row, 0.41 above the October 2022 value. No Germany row is dated in 2023,
        /// so 12.00 is the newest Germany value dated before 1 January 2024.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetGermanyRateForJanuary2024()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 12.41m,
                DriverQualifications = null,
                DateFrom = new DateTime(2024, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// Norway's rates are in NOK and, like Germany's, apply to all drivers. The periods here
        /// begin mid-month (15 June 2023 and 15 December 2022), not on the first of a month, so any
        /// code that buckets by month has to keep the exact day.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetNorwayRateForJuly2021()
        {
            // The NOK figures are hourly like the EUR ones but on a different scale. On the same
            // start date Norway has 185.50 and Germany 9.60, so rows in different currencies can't
            // be compared without conversion.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 185.50m,
                DriverQualifications = null,
                DateFrom = new DateTime(2021, 7, 1),
                RateCurrencyId = (int)Currencies.NOK,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// By date this is the third Norway period, even though it is declared second. It is 10.50
        /// NOK above the December 2022 row.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetNorwayRateForJune2023()
        {
            // DateFrom is the 15th, so 10 June 2023 falls before this row and 20 June 2023 after
            // it, even though both are in June.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 207.00m,
                DriverQualifications = null,
                DateFrom = new DateTime(2023, 6, 15),
                RateCurrencyId = (int)Currencies.NOK,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// This is a separate allowance entity, not a rate row. It uses its own AllowanceType and
        /// AllowanceCurrencyId fields, and must be added to the allowance table rather than mixed
        /// into the rate list.
        /// </summary>
        public static MinimalCountryRateConfigurationAllowanceEntity GetNorwayAllowanceForSeptember2023()
        {
            // AllowanceType is Daily while every rate row in this file is Hour, so 350 NOK is a
            // per-day figure that can't be compared with the 185.50 to 207.00 NOK hourly values.
            // No driver category is set on it.
            return new MinimalCountryRateConfigurationAllowanceEntity()
            {
                AllowanceValue = 350m,
                AllowanceType = MinimalCountryAllowanceType.Daily,
                DateFrom = new DateTime(2023, 9, 1),
                AllowanceCurrencyId = (int)Currencies.NOK

            };
        }

        /// <summary>
        /// The methods are not in date order in this file: the December 2022 Norway rate (196.50)
        /// falls between the July 2021 rate (185.50) and the June 2023 rate (207.00). The seeding
        /// order does not decide which rate is current; DateFrom does.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetNorwayRateForDecember2022()
        {
            // With 15 June 2023, this row forms a six-month step from 196.50 to 207.00 NOK.
            // Against the July 2021 row, it is 11.00 higher.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 196.50m,
                DriverQualifications = null,
                DateFrom = new DateTime(2022, 12, 15),
                RateCurrencyId = (int)Currencies.NOK,
                RateType = MinimalCountryRateType.Hour
            };
        }

        /// <summary>
        /// The Netherlands rates are limited to the OnlyQ2Qm category, stored as the enum's integer
        /// value. Renumbering that enum would silently change what the seeded rows mean.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJanuary2020()
        {
            // DriverQualifications gets the integer behind the enum member, while RateType is
            // assigned the enum itself. So on the entity, RateType has the enum type, and
            // DriverQualifications takes a plain integer that can also be null.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.54m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2020, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// The Holland rows step every six months, on 1 January and 1 July, from 2020 to 2023, and
        /// end with a January 2024 row: nine rows in all, each for the same single category.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJuly2020()
        {
            // 9.7m has a scale of one, unlike the other Holland values, which are written with two
            // decimals. It equals 9.70m but prints as "9.7". The step from January 2020 is 0.16.
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.7m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2020, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// A rise of only 0.02 over the July 2020 value of 9.70, the smallest step in the Holland
        /// series.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJanuary2021()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.72m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2021, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// Holland's 9.82 starts on 1 July 2021, six months before the Germany row reaches the same
        /// 9.82. The two rows are separate entities and share nothing but the number.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJuly2021()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.82m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2021, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// 9.96 EUR is 0.14 above the July 2021 value.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJanuary2022()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 9.96m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2022, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// 10.14 EUR is 0.18 above January 2022, and is the first Holland value above 10.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJuly2022()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 10.14m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2022, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// The step from 10.14 to 11.16 is 1.02, the largest in the Holland series after the
        /// January 2024 step.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJanuary2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 11.16m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2023, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// 11.51 EUR is 0.35 above the January 2023 value.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJuly2023()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 11.51m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2023, 7, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// Newest Holland row: 13.27 is 1.76 above the July 2023 value of 11.51. No Holland method
        /// has a later date.
        /// </summary>
        public static MinimalCountryRateConfigurationValuesEntity GetHollandRateForJanuary2024()
        {
            return new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = 13.27m,
                DriverQualifications = (int)DriverQualifications.OnlyQ2Qm,
                DateFrom = new DateTime(2024, 1, 1),
                RateCurrencyId = (int)Currencies.EUR,
                RateType = MinimalCountryRateType.Hour
            };
        }
        /// <summary>
        /// Denmark publishes a separate rate for each category, so this returns a list. All rows in
        /// one list share the same DateFrom and currency, and only the category and value differ.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetDenmarkRateForJanuary2021()
        {
            // The list holds its rows in this order: NotDriver, then the 3-hour workshift, then
            // the 6-hour workshift. The 6-hour value is written as 168 + 0.60m: the int 168 is
            // converted to decimal, and the compiler folds the sum to 168.60m, which is 5.30 above
            // the 3-hour rate.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // At 163.50, the NotDriver row is 0.20 above the 163.30 of the 3-hour
                    // workshift row, so in this set the non-driver category is the higher one.
                    RateValue = 163.50m,
                    DriverQualifications = (int)DriverQualifications.NotDriver,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 163.30m,
                    DriverQualifications = (int)DriverQualifications.DriverConsecutive3HourWorkshift,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                 },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 168 + 0.60m,
                    DriverQualifications = (int)DriverQualifications.DriverConsecutive6HourWorkshift,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }
        /// <summary>
        /// From March 2021 the Denmark rates replace the January 2021 set for the same three
        /// categories.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetDenmarkRateForMarch2021()
        {
            // The 6-hour row is again a sum: 168.31m + 5.34m gives 173.65m, the 3-hour rate plus
            // 5.34. Its first addend repeats the 3-hour row's literal, so a change to that rate
            // has to be made in both places.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // For the same NotDriver category, 168.56 is 5.06 above the January 2021 value
                    // of 163.50.
                    RateValue = 168.56m,
                    DriverQualifications = (int)DriverQualifications.NotDriver,
                    DateFrom = new DateTime(2021, 3, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 168.31m,
                    DriverQualifications = (int)DriverQualifications.DriverConsecutive3HourWorkshift,
                    DateFrom = new DateTime(2021, 3, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                 },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 168.31m + 5.34m,
                    DriverQualifications = (int)DriverQualifications.DriverConsecutive6HourWorkshift,
                    DateFrom = new DateTime(2021, 3, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }

        /// <summary>
        /// This set has only two categories. A lookup for the 6-hour workshift category after this
        /// date will still find the March 2021 row, because nothing newer exists for it.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetDenmarkRateForNovember2023()
        {
            // Both rows start on 1 November 2023, more than two and a half years after the March
            // 2021 set. No Denmark row is dated in between.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // At 173.64, NotDriver is now 5.08 below the 178.72 of the 3-hour workshift
                    // row, which reverses the order in the two 2021 sets.
                    RateValue = 173.64m,
                    DriverQualifications = (int)DriverQualifications.NotDriver,
                    DateFrom = new DateTime(2023, 11, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 178.72m,
                    DriverQualifications = (int)DriverQualifications.DriverConsecutive3HourWorkshift,
                    DateFrom = new DateTime(2023, 11, 1),
                    RateCurrencyId = (int)Currencies.DKK,
                    RateType = MinimalCountryRateType.Hour
                 }
            };
        }

        /// <summary>
        /// The three France categories share the same 10.15 EUR value but are stored as separate
        /// rows, because lookups go by category and a missing category would find no rate.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForJanuary2020()
        {
            // None of the three categories used here appears in any later France method in this
            // file. The member used in the third row is spelled ...EvenWorkshift, with a final t.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // All three rows use the same 10.15m literal, so a change to the value means
                    // editing each row.
                    RateValue = 10.15m,
                    DriverQualifications = (int)DriverQualifications.NotDriver,
                    DateFrom = new DateTime(2020, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.15m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursLess2Hours,
                    DateFrom = new DateTime(2020, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.15m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithEvenWorkshift,
                    DateFrom = new DateTime(2020, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }
        /// <summary>
        /// The method name says January, but DateFrom is 2 February 2022. The existing comment ties
        /// that date to the way the valid-until field is derived. Before changing it, check how the
        /// previous period's end is computed.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetUnitedKingdomRateForJanuary2022()
        {
            // Like the April 2022 UK method, this returns a one-element List, whereas the
            // single-row Germany, Norway and Holland methods return a bare entity.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // Neither UK row assigns DriverQualifications, so it keeps whatever value the
                    // entity gives it on construction. The Germany and Norway rows set it to null
                    // explicitly.
                    RateValue = 8.91m,
                    DateFrom = new DateTime(2022, 2, 2), //correct for valid until field
                    RateCurrencyId = (int)Currencies.GBP,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }

        /// <summary>
        /// From 1 April 2022 this UK rate replaces the 8.91 GBP rate.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetUnitedKingdomRateForApril2022()
        {
            // 9.50 is 0.59 above the 8.91 row. From 2 February to 1 April 2022 is 28 + 30 = 58
            // days.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // Like the 8.91 row, this one sets only RateValue, DateFrom, RateCurrencyId
                    // and RateType, and GBP is the only currency in both UK rows.
                    RateValue = 9.50m,
                    DateFrom = new DateTime(2022, 4, 1),
                    RateCurrencyId = (int)Currencies.GBP,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }

        /// <summary>
        /// These rates keep four decimal places, such as 10.7171, and are stored unrounded. The
        /// column must allow that precision or the values will be rounded when saved.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForMarch2020()
        {
            // Four rows, all from 1 March 2020, each for a "RegularTransnational" or
            // "RegularTransnationale" member as spelled in the enum. In declaration order the
            // values rise from 10.7171 to 11.2865.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // The October 2021 rows for these same four categories hold 10.72, 10.80,
                    // 11.02 and 11.29. Each equals the matching value here rounded to two places:
                    // for example, 10.7171 becomes 10.72 and 11.2865 becomes 11.29.
                    RateValue = 10.7171m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithEvenWorkshifRegularTransnationale,
                    DateFrom = new DateTime(2020, 3, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.7954m,
                    DriverQualifications = (int)DriverQualifications.DriverPlannedRegularTransnationale,
                    DateFrom = new DateTime(2020, 3, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 11.0187m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursRegularTransnational,
                    DateFrom = new DateTime(2020, 3, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 11.2865m,
                    DriverQualifications = (int)DriverQualifications.DriversNotsubjectToTheSocialRegulationsRegularTransnational,
                    DateFrom = new DateTime(2020, 3, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }

        /// <summary>
        /// Each row covers one category. All four share 10.25 EUR from 1 January 2021.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForJanuary2021()
        {
            // None of these four categories appears in the 2020 sets. Their 10.25 is 0.10 above
            // the January 2020 value of 10.15.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // From this set, DriverClassicMain and DriverPlanned are the only two
                    // categories that also get rows in October 2021, January 2022 and May 2022.
                    RateValue = 10.25m,
                    DriverQualifications = (int)DriverQualifications.DriverClassicMain,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.25m,
                    DriverQualifications = (int)DriverQualifications.DriverPlanned,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.25m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursMoreThan2Hours,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.25m,
                    DriverQualifications = (int)DriverQualifications.DriverNotSubjectSocialRules,
                    DateFrom = new DateTime(2021, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }

        /// <summary>
        /// This single row is for the DriverQualifiedWithEvenWorkshif category, a different enum
        /// member from the ...RegularTransnationale one used in March 2020. It starts a new period
        /// only for this category.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForApril2021()
        {
            // This single row starts on 1 April 2021, the same date as the 58.42 EUR France
            // addition further down.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // No later France method uses the DriverQualifiedWithEvenWorkshif member, and
                    // its 10.49 is above the 10.48 that October 2021 sets for other categories.
                    RateValue = 10.49m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithEvenWorkshif,
                    DateFrom = new DateTime(2021, 4, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }
        /// <summary>
        /// This rate set overlaps in categories with both the January 2021 and March 2020 sets, so
        /// from 1 October 2021 it supersedes both of them. The domestic-style categories get 10.48,
        /// and the "RegularTransnational" categories get their own higher values, from 10.72 to
        /// 11.29.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForOctober2021()
        {
            // The third row uses DriverQualifiedWithDiffierentDrivingHours with no suffix. That
            // member is distinct from the ...Less2Hours one of January 2020 and the
            // ...MoreThan2Hours one of January 2021, and no other France method uses it.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // For DriverClassicMain, 10.48 is 0.23 above the January 2021 value of 10.25.
                    RateValue = 10.48m,
                    DriverQualifications = (int)DriverQualifications.DriverClassicMain,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.48m,
                    DriverQualifications = (int)DriverQualifications.DriverPlanned,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.48m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHours,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                  new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.48m,
                    DriverQualifications = (int)DriverQualifications.DriverNotSubjectSocialRules,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.72m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithEvenWorkshifRegularTransnationale,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.80m,
                    DriverQualifications = (int)DriverQualifications.DriverPlannedRegularTransnationale,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 11.02m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursRegularTransnational,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                  new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 11.29m,
                    DriverQualifications = (int)DriverQualifications.DriversNotsubjectToTheSocialRegulationsRegularTransnational,
                    DateFrom = new DateTime(2021, 10, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 }
            };
        }

        /// <summary>
        /// The country addition is a flat amount of 58.42 EUR, stored in its own entity with a
        /// separate currency field. It is not a rate row and is not tied to any driver category.
        /// </summary>
        public static MinimalCountryRateConfigurationCountryAdditionEntity GetFranceAdditionForApril2021()
        {
            // The initializer sets only AdditionCurrencyId, AdditionValue and DateFrom. Nothing on
            // it says whether 58.42 EUR is per hour, per day or per trip, unlike the RateType and
            // AllowanceType fields of the other two entities.
            return new MinimalCountryRateConfigurationCountryAdditionEntity()
            {
                AdditionCurrencyId = (int)Currencies.EUR,
                AdditionValue = 58.42m,
                DateFrom = new DateTime(2021, 4, 1)
            };
        }
        /// <summary>
        /// The set of categories changes here. The driving-hours category is split into
        /// "RegularOnlyNationalTransports" and "InternationalOccasionalTransport", and a cabotage
        /// category is added. The old categories get no new row from this date.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForJanuary2022()
        {
            // All five rows hold 10.57, which is 0.09 above October 2021's 10.48. The four October
            // 2021 RegularTransnational categories and DriverNotSubjectSocialRules get no row in
            // this set.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // DriverNotsubjectToClassicCabotage, in the fifth row, is first used here and
                    // appears again in May 2022. It is a different member from
                    // DriverNotSubjectSocialRules.
                    RateValue = 10.57m,
                    DriverQualifications = (int)DriverQualifications.DriverClassicMain,
                    DateFrom = new DateTime(2022, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.57m,
                    DriverQualifications = (int)DriverQualifications.DriverPlanned,
                    DateFrom = new DateTime(2022, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.57m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursRegularOnlyNationalTransports,
                    DateFrom = new DateTime(2022, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.57m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursInternationalOccasionalTransport,
                    DateFrom = new DateTime(2022, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.57m,
                    DriverQualifications = (int)DriverQualifications.DriverNotsubjectToClassicCabotage,
                    DateFrom = new DateTime(2022, 1, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 }
            };
        }

        /// <summary>
        /// From May 2022 all seven categories share 10.85 EUR, including the two
        /// "RegularTransnationale" ones that previously had their own higher rates. Each category
        /// still needs its own row so that lookups by category succeed.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForMay2022()
        {
            // 10.85 is 0.28 above January 2022's 10.57. The two RegularTransnationale categories
            // come back after having no row in January 2022, and they rise by 0.13 and 0.05 from
            // their October 2021 values of 10.72 and 10.80.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()
                {
                    // The other two October 2021 RegularTransnational categories, at 11.02 and
                    // 11.29, get no row here, so their newest values in this file stay above
                    // 10.85.
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverClassicMain,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverPlanned,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursRegularOnlyNationalTransports,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithDiffierentDrivingHoursInternationalOccasionalTransport,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverNotsubjectToClassicCabotage,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                 },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverQualifiedWithEvenWorkshifRegularTransnationale,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                },
                 new MinimalCountryRateConfigurationValuesEntity()
                {
                    RateValue = 10.85m,
                    DriverQualifications = (int)DriverQualifications.DriverPlannedRegularTransnationale,
                    DateFrom = new DateTime(2022, 5, 1),
                    RateCurrencyId = (int)Currencies.EUR,
                    RateType = MinimalCountryRateType.Hour
                }
            };
        }
    }
}
