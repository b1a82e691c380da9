/*
 * Builds fixed seed data for minimum country pay settings as in-memory entity objects: hourly rate
 * tables for France, Italy and Finland, and monthly allowance and accommodation amounts for
 * Germany. Every method is static, reads no shared state and constructs new objects on each call,
 * so a caller can change what it gets back without affecting later results. Rate tables come back
 * as lists of rows that differ by driver qualification code (and, for Finland, also by work
 * years), with one start date per list. Nothing here saves the objects. Only the Germany builders
 * receive a parent id, which they write into MinimalCountryRateConfigurationEntityId; the list
 * rows leave that property unset.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
	public partial class MinimalCountryRateConfiguration
	{
		#region France

		/// <summary>
		/// Returns nine hourly rows for qualification codes 0 through 8, all starting 1 August
		/// 2022. Codes 0 to 7 repeat the same two-decimal value, and only code 8 carries a
		/// different, four-decimal rate.
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForAugust2022()
		{
			// The list is filled by a collection initializer, so its order is the order written
			// here: ascending by qualification code, with no gaps or duplicates. A new list and
			// new row objects are allocated on every call.
			return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity {
                    // The decimal(lo, mid, hi, isNegative, scale) constructor takes the 96-bit
                    // integer lo + mid·2^32 + hi·2^64 and divides it by 10^scale. So 1107 with
                    // scale 2 is exactly 11.07, with none of the binary rounding a double literal
                    // would bring. Mid and hi are zero throughout because every value fits in the
                    // low 32 bits. When changing a rate, change the integer and the scale
                    // together; for example, 11.3147 is written as 113147 with scale 4.
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1107, 0, 0, false, 2), //11.07
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(113147, 0, 0, false, 4), //11.3147
                    DateFrom = new DateTime(2022, 08, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                }};
		}

        /// <summary>
        /// Same nine-code shape as the August 2022 set, starting 1 January 2023. Codes 0 to 5 share
        /// 11.27, and codes 6, 7 and 8 step up to 11.37, 11.6052 and 11.8872.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForJanuary2023()
        {
            // Rows again run from qualification code 0 to 8 in order, one row per code.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity {
                    // The integer and the scale must match in every row. Code 6 below is written
                    // as 113700 with scale 4. It equals 11.37 in value but keeps four decimal
                    // places, so it prints as 11.3700 while its neighbours print with two.
                    // Comparisons and arithmetic treat the two forms as equal.
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1127, 0, 0, false, 2), //11.27
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(113700, 0, 0, false, 4), //11.37
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(116052, 0, 0, false, 4), //11.6052
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(118872, 0, 0, false, 4), //11.8872
                    DateFrom = new DateTime(2023, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                }};
        }

        /// <summary>
        /// Nine rows starting 1 May 2023. Unlike the earlier France sets, codes 0 to 4 no longer
        /// share one value: they read 11.47, 11.47, 11.50, 11.52 and 11.79, followed by
        /// four-decimal rates for codes 5 to 8.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForMay2023()
        {
            // Each row is a separate object even where the values repeat, so editing one code's
            // rate leaves the other codes untouched.
            return new List<MinimalCountryRateConfigurationValuesEntity>{
                new MinimalCountryRateConfigurationValuesEntity {
                    // Worked example for the four-place rows further down: code 8 is 120061 with
                    // scale 4, that is 120061 / 10000 = 12.0061.
                    RateValue = new decimal(1147, 0, 0, false, 2), //11.47
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1147, 0, 0, false, 2), //11.47
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1150, 0, 0, false, 2), //11.50
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1152, 0, 0, false, 2), //11.52
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1179, 0, 0, false, 2), //11.79
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(114004, 0, 0, false, 4), //11.4004
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(114837, 0, 0, false, 4), //11.4837
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(117213, 0, 0, false, 4), //11.7213
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(120061, 0, 0, false, 4), //12.0061
                    DateFrom = new DateTime(2023, 05, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                }};
        }

        /// <summary>
        /// Nine rows starting 1 January 2024 for codes 0 to 8. Codes 5 and 6 share 11.65. Codes 7
        /// and 8 carry the same values as in the May 2023 set (11.7213 and 12.0061), differing from
        /// those rows only in DateFrom.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFranceRatesForJanuary2024()
        {
            // Rows for the same code in the different France lists of this file differ in DateFrom
            // and RateValue only; currency id, rate type and code stay the same.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity {
                    // 1209 at scale 2 is 12.09. Tracing code 0 through the France sets gives 11.07
                    // from August 2022, 11.27 from January 2023, 11.47 from May 2023 and 12.09
                    // here.
                    RateValue = new decimal(1209, 0, 0, false, 2), //12.09
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 0
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1209, 0, 0, false, 2), //12.09
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 1
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1212, 0, 0, false, 2), //12.12
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 2
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1214, 0, 0, false, 2), //12.14
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 3
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1243, 0, 0, false, 2), //12.43
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 4
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1165, 0, 0, false, 2), //11.65
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 5
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1165, 0, 0, false, 2), //11.65
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 6
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(117213, 0, 0, false, 4), //11.7213
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 7
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(120061, 0, 0, false, 4), //12.0061
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 8
                }};
        }

		#endregion France

		#region Germany

		/// <summary>
		/// Builds a single monthly allowance record, not a list. It starts 1 January 2020 and has
		/// the value 258. The passed id is copied into MinimalCountryRateConfigurationEntityId as
		/// given, with no check on it.
		/// </summary>
		public static MinimalCountryRateConfigurationAllowanceEntity GetGermanyAllowanceForJanuary2020(long countryRateConfigurationEntityId)
		{
			// new decimal(258) uses the integer constructor, so the amount has scale 0 and is a
			// whole number. The type is Month, in contrast to the Hour type used by every rate
			// list here.
			return new MinimalCountryRateConfigurationAllowanceEntity {
				DateFrom = new DateTime(2020, 01, 01),
				AllowanceCurrencyId = 2, //EUR
				AllowanceType = MinimalCountryAllowanceType.Month,
				MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
				AllowanceValue = new decimal(258),
			};
		}

		/// <summary>
		/// Accommodation counterpart of the January 2020 allowance, with the same start date,
		/// currency id, monthly type and parent-id handling, and the value 235. The entity and its
		/// members are spelled Accomodation, and setters must use that spelling.
		/// </summary>
		public static MinimalCountryRateConfigurationAccomodationEntity GetGermanyAccommodationForJanuary2020(long countryRateConfigurationEntityId)
		{
			// A new object is returned on each call, so the builder can be called once per parent
			// id to give each configuration its own record.
			return new MinimalCountryRateConfigurationAccomodationEntity {
				DateFrom = new DateTime(2020, 01, 01),
				AccomodationCurrencyId = 2, //EUR
				AccomodationType = MinimalCountryAccomodationType.Month,
				MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
				AccomodationValue = new decimal(235),
			};
		}

		/// <summary>
		/// Allowance for the period from 1 January 2021. It is identical to the 2020 builder except
		/// for the date and the value, which is 263 instead of 258.
		/// </summary>
		public static MinimalCountryRateConfigurationAllowanceEntity GetGermanyAllowanceForJanuary2021(long countryRateConfigurationEntityId)
		{
			// Both allowance builders set the same members. A further period can follow the same
			// pattern, changing only DateFrom and AllowanceValue.
			return new MinimalCountryRateConfigurationAllowanceEntity {
				DateFrom = new DateTime(2021, 01, 01),
				AllowanceCurrencyId = 2, //EUR
				AllowanceType = MinimalCountryAllowanceType.Month,
				MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
				AllowanceValue = new decimal(263),
			};
		}

		/// <summary>
		/// Accommodation for the period from 1 January 2021, with the value 237 instead of the 235
		/// of 2020. The parent id is written through unchanged.
		/// </summary>
		public static MinimalCountryRateConfigurationAccomodationEntity GetGermanyAccommodationForJanuary2021(long countryRateConfigurationEntityId)
		{
			// As with every builder here, nothing is persisted; the entity exists only in memory
			// until the caller passes it on.
			return new MinimalCountryRateConfigurationAccomodationEntity {
				DateFrom = new DateTime(2021, 01, 01),
				AccomodationCurrencyId = 2, //EUR
				AccomodationType = MinimalCountryAccomodationType.Month,
				MinimalCountryRateConfigurationEntityId = countryRateConfigurationEntityId,
				AccomodationValue = new decimal(237),
			};
		}

		#endregion Germany

		#region Italy

		/// <summary>
		/// Two hourly rows starting 1 October 2024, for qualification codes 12 and 13 only. None of
		/// the codes 0 to 8 used by France appear in the Italy sets.
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetItalyRatesForOctober2024()
		{
			// Row order is code 12 then code 13. The trailing comma after the last row is
			// permitted by C# collection initializers and does not add an element.
			return new List<MinimalCountryRateConfigurationValuesEntity> {
				new MinimalCountryRateConfigurationValuesEntity {
					// These rows have no inline value comment. Worked values: 109546 / 10^4 =
					// 10.9546, and the next row's 109590 / 10^4 = 10.9590, which keeps its
					// trailing zero as part of the decimal's scale.
					RateValue = new decimal(109546, 0, 0, false, 4),
					DateFrom = new DateTime(2024, 10, 01),
					RateCurrencyId = 2, //EUR
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 12 // Camera grup a
				},
				new MinimalCountryRateConfigurationValuesEntity {
					RateValue = new decimal(109590, 0, 0, false, 4),
					DateFrom = new DateTime(2024, 10, 01),
					RateCurrencyId = 2, //EUR
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 13 // Camera grup b
				},
			};
		}

		/// <summary>
		/// Two hourly rows starting 1 October 2023 for codes 12 and 13, the same shape as the
		/// October 2024 set.
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetItalyRatesForOctober2023()
		{
			// Each call returns a new two-element list, independent of the list from the October
			// 2024 builder.
			return new List<MinimalCountryRateConfigurationValuesEntity> {
				new MinimalCountryRateConfigurationValuesEntity {
					// This row uses scale 3 while its neighbour uses scale 4: 10776 / 10^3 =
					// 10.776 and 107798 / 10^4 = 10.7798. Mixed scales are valid because the value
					// is always the integer divided by 10 to the scale. If the scale is changed,
					// the integer has to be rewritten to keep the same amount.
					RateValue = new decimal(10776, 0, 0, false, 3),
					DateFrom = new DateTime(2023, 10, 01),
					RateCurrencyId = 2, //EUR
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 12 // Camera grup a
				},
				new MinimalCountryRateConfigurationValuesEntity {
					RateValue = new decimal(107798, 0, 0, false, 4),
					DateFrom = new DateTime(2023, 10, 01),
					RateCurrencyId = 2, //EUR
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 13 // Camera grup b
				},
			};
		}

		#endregion Italy

		#region Finland

		/// <summary>
		/// Sixteen hourly rows starting 1 October 2022, and the only set here that also fills
		/// DriverWorkYears. They form a 4 by 4 grid: work years 22, 23, 24 and 25, each with
		/// qualification codes 36, 37, 38 and 39 in that order, and each (code, work years) pair
		/// occurs once. Within a work-year group the rate falls from code 36 to code 39, and for a
		/// given code it rises with work years. For example, code 36 goes 15.30, 15.46, 15.91 and
		/// 16.24.
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetFinlandRatesForOctober2022()
		{
			// Rows are grouped by work years, four per group. Extending the grid by one work year
			// therefore means adding four rows, one for each of codes 36 to 39, so every pair
			// stays covered.
			return new List<MinimalCountryRateConfigurationValuesEntity> {
				new MinimalCountryRateConfigurationValuesEntity {
				    // Worked trace for code 39: 1422, 1436, 1478 and 1502 at scale 2 give 14.22,
				    // 14.36, 14.78 and 15.02 for work years 22 to 25. Some inline comments use a
				    // comma as the decimal separator (14,79). The constructor arguments, not those
				    // comments, determine the stored value.
				    RateValue = new decimal(1530, 0, 0, false, 2), //15.30 EUR
				    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
				    RateType = MinimalCountryRateType.Hour,
				    DriverQualifications = 36, //Tahograafi tarkastaja
                    DriverWorkYears = 22
				},
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1479, 0, 0, false, 2), //14,79 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37, //TehtäväkEUlokki
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1450, 0, 0, false, 2), //14.50 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38, //8 t (kansainvälinen/kotimainen)
                    DriverWorkYears = 22
                },

                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1422, 0, 0, false, 2), //14,22 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39, //Myöhäinen/Irrivarkliikenteen kuljettaja
                    DriverWorkYears = 22
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1546, 0, 0, false, 2), //15.46 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36, //Tahograafi tarkastaja
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1495, 0, 0, false, 2), //14,95 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37, //TehtäväkEUlokki
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1465, 0, 0, false, 2), //14,65 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38, //8 t (kansainvälinen/kotimainen)
                    DriverWorkYears = 23
                },

                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1436, 0, 0, false, 2), //14.36 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39, //Myöhäinen/Irrivarkliikenteen kuljettaja
                    DriverWorkYears = 23
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1591, 0, 0, false, 2), //15.91 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36, //Tahograafi tarkastaja
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1540, 0, 0, false, 2), //15.40 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37, //TehtäväkEUlokki
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1507, 0, 0, false, 2), //15.07 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38, //8 t (kansainvälinen/kotimainen)
                    DriverWorkYears = 24
                },

                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1478, 0, 0, false, 2), //14.78 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39, //Myöhäinen/Irrivarkliikenteen kuljettaja
                    DriverWorkYears = 24
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1624, 0, 0, false, 2), //16,24 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 36, //Tahograafi tarkastaja
                    DriverWorkYears = 25
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1568, 0, 0, false, 2), //15,68 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 37, //TehtäväkEUlokki
                    DriverWorkYears = 25
                },
                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1538, 0, 0, false, 2), //15.38 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 38, //8 t (kansainvälinen/kotimainen)
                    DriverWorkYears = 25
                },

                new MinimalCountryRateConfigurationValuesEntity {
                    RateValue = new decimal(1502, 0, 0, false, 2), //15.02 EUR
                    DateFrom = new DateTime(2022, 10, 01),
                    RateCurrencyId = 2, //EUR
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 39, //Myöhäinen/Irrivarkliikenteen kuljettaja
                    DriverWorkYears = 25
                }
            };
		}

		#endregion Finland
    }
}
