/*
 * Builds, in memory, a fixed table of hourly rate rows as
 * MinimalCountryRateConfigurationValuesEntity objects, one row for each pairing of a
 * DriverQualifications code with a DriverWorkYears step. The single method holds no state, reads
 * nothing and needs no particular order of calls. Each call constructs and returns a fresh list,
 * so a caller may add, remove or edit rows without affecting what later calls return. Every row
 * carries the same DateFrom, the same RateCurrencyId and the Hour rate type, so rows differ only
 * in qualification code, work years and RateValue. The rows are plain objects, and nothing here
 * saves them anywhere.
 */
using System.Collections.Generic;
using System;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
	public partial class MinimalCountryRateConfiguration
	{
		/// <summary>
		/// Returns 50 rows: ten qualification codes (9, 10, 11 and 23 through 29) times five
		/// work-year steps (0, 5, 10, 15 and 20). No row exists for any other code or for a
		/// work-year value between those steps, so whatever reads the list meets only these
		/// combinations. The method takes no arguments, and its result is never null or empty. A
		/// new qualification code or work-year step appears only if another initializer block is
		/// added below with all six properties set, as the existing blocks do.
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2022()
		{
			// Rows are ordered by qualification code ascending and, within each code, by work
			// years ascending, with five rows per code. Within every code the RateValue rises at
			// each step; for example, code 28 runs 10.85, 11.10, 11.36, 11.63, 11.89. Codes 24 and
			// 25 hold the same five values (10.54 up to 11.61), and codes 23 and 26 hold the same
			// five values (10.29 up to 11.36). If such a pair is meant to stay equal, both blocks
			// need the same edit, because nothing links them and each row is written out
			// literally.
			return new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					// The M suffix makes each rate a decimal literal, so a value such as 9.80 is
					// held exactly rather than as a binary floating-point approximation. This
					// first row, code 9 with 0 work years, has the lowest rate in the table at
					// 9.80; the highest is code 29 with 20 work years at 12.12. The step sizes are
					// not uniform: code 9 runs 9.80, 10.03, 10.29, 10.54, 10.80, which are rises
					// of 0.23, 0.26, 0.25 and 0.26. Each value therefore has to be read or changed
					// where it is written, since no formula derives one row from another. Any
					// property of the entity not named in these initializers keeps whatever
					// default the entity gives it.
					RateValue = 9.80M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 9,
					DriverWorkYears = 0,
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.03M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 9,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.29M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 9,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 9,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.80M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 9,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.03M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 10,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.29M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 10,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 10,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 10,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 10,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.17M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 11,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.41M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 11,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.71M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 11,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.99M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 11,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.25M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 11,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.29M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 23,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 23,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 23,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 23,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 23,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 24,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 24,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 24,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 24,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.61M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 24,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 25,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 25,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 25,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 25,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.61M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 25,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.29M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 26,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.54M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 26,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 26,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 26,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 26,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.59M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 27,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.80M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 27,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 27,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.38M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 27,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.61M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 27,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.85M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 28,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 28,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 28,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.63M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 28,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.89M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 28,
					DriverWorkYears = 20
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.10M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 29,
					DriverWorkYears = 0
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.36M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 29,
					DriverWorkYears = 5
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.63M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 29,
					DriverWorkYears = 10
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 11.89M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 29,
					DriverWorkYears = 15
				},
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 12.12M,
					DateFrom = new DateTime(year: 2022, month: 1, day: 1),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.Hour,
					DriverQualifications = 29,
					DriverWorkYears = 20
				}
			};
		}
	}
}
