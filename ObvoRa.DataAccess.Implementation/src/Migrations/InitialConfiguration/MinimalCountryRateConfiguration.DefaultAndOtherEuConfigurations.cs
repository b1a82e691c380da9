/*
 * Builds in-memory minimal-country-rate configuration entities, one static factory per country
 * plus a default, each taking the target country id. Every factory sets the same calculation start
 * date and the same flags: four off and eight on. The factories differ only in how their Values
 * list is filled. Most start the list with one fixed accommodation-rate entry and then append
 * dated rate batches from per-country helper methods, in call order. Czech Republic and Sweden
 * start from an empty list and take every entry from their helpers. Nothing here saves to a
 * database, and each call returns a new configuration object and a new list.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
	public partial class MinimalCountryRateConfiguration
	{
		/// <summary>
		/// Builds Croatia's configuration in three steps. It sets the shared flags and the country
		/// id, seeds Values with the accommodation-rate entry, then appends the Croatia helper's
		/// rates. The Lithuania, Portugal, Slovakia, Slovenia, Spain, Malta, Latvia, Greece and
		/// Cyprus factories below follow the same shape and differ only in which helper they call.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetCroatiaConfiguration(int countryId)
		{
			// countryId is copied unchecked, so zero, negative or unknown ids go straight into the
			// entity. The four false flags exclude accommodation, allowance, food-subsistence
			// compensation and work-year increases. The eight true flags bring in contract
			// additions, bonus, EU work addition, cross trade and cabotage.
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			// Values is assigned after the object initializer and before AddRange below. AddRange
			// needs an existing list: calling it on a null Values would throw a
			// NullReferenceException.
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					// The decimal literal keeps the rate exact. This entry's DateFrom equals the
					// configuration's CalculationStartDate, so the accommodation rate applies from
					// the first calculation day.
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Appending keeps the accommodation entry at index 0. For example, if the helper
			// yields 5 entries, Values ends with 6, and the helper's entries sit at indexes 1 to 5
			// in the order the helper returns them. A null result from the helper would make
			// AddRange throw ArgumentNullException.
			configuration.Values.AddRange(GetCroatiaRatesForJanuary2024());

			// The entity is returned without any key or Id being set, so identity is left to
			// whatever stores it.
			return configuration;
		}
		/// <summary>
		/// The fallback configuration has the same flags as the country factories. It has no helper
		/// call: Values is created inside the initializer and holds only the accommodation-rate
		/// entry, so its list length is always 1.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetDefaultConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true,
				Values = new List<MinimalCountryRateConfigurationValuesEntity>
				{
					new MinimalCountryRateConfigurationValuesEntity
					{
						// This is the sole value entity for the default configuration. Its rate,
						// start date, currency id and rate type match the first entry the country
						// factories add.
						RateValue = 10.0m,
						DateFrom = new DateTime(2022, 2, 2),
						RateCurrencyId = 2,
						RateType = MinimalCountryRateType.AccomodationRate
					}
				}
			};
			return configuration;
		}

		/// <summary>
		/// Lithuania's configuration has the same flags and starting accommodation entry as
		/// Croatia. Only the appended rate batch differs.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetLithuaniaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Lithuania's dated rates follow the accommodation entry, so the list is 1 plus the
			// helper's count.
			configuration.Values.AddRange(GetLithuaniaRatesForJanuary2024());

			return configuration;
		}

		/// <summary>
		/// Portugal's configuration is identical to Croatia's apart from the helper whose rates are
		/// appended.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetPortugalConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Portugal's helper entries are appended after index 0.
			configuration.Values.AddRange(GetPortugalRatesForJanuary2024());

			return configuration;
		}

		/// <summary>
		/// Slovakia's configuration has the shared flags, the accommodation entry and one appended
		/// rate batch.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetSlovakiaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Slovakia's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetSlovakiaRatesForJanuary2024());
			return configuration;
		}

		/// <summary>
		/// Slovenia's configuration has the shared flags, the accommodation entry and one appended
		/// rate batch.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetSloveniaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Slovenia's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetSloveniaRatesForJanuary2024());
			return configuration;
		}

		/// <summary>
		/// Romania's configuration appends two rate batches rather than one, after the same
		/// accommodation entry.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetRomaniaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};


			// The earlier-named batch is added first. The list order is accommodation entry, then
			// this batch, then the next one, so swapping the two calls swaps their positions in
			// Values.
			configuration.Values.AddRange(GetRomaniaRatesForOctober2023());
			// The second batch lands after every entry of the first. With batches of sizes a and
			// b, Values has 1 + a + b entries.
			configuration.Values.AddRange(GetRomaniaRatesForJuly2024());
			return configuration;
		}

		/// <summary>
		/// Spain's configuration has the shared flags, the accommodation entry and one appended
		/// rate batch.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetSpainConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Spain's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetSpainRatesForJanuary2024());
			return configuration;
		}

		/// <summary>
		/// Malta's configuration has the shared flags, the accommodation entry and one appended
		/// rate batch.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetMaltaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Malta's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetMaltaRatesForJanuary2024());
			return configuration;
		}

		/// <summary>
		/// Latvia's configuration has the shared flags, the accommodation entry and one appended
		/// rate batch.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetLatviaConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Latvia's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetLatviaRatesForJanuary2024());
			return configuration;
		}

		/// <summary>
		/// Greece's configuration has the same values as the other single-batch factories. Only the
		/// initializer brace's indentation differs.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetGreeceConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
				{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};
			
			// Greece's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetGreeceRatesForJanuary2024());
			return configuration;
		}
		/// <summary>
		/// The configuration for the country id passed in appends two rate batches after the
		/// accommodation entry, like Romania.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetIrlandConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// The first batch sits directly after the accommodation entry.
			configuration.Values.AddRange(GetIrlandRatesForJanuary2023());
			// The second batch is appended after the first, so the call order here fixes the order
			// in Values.
			configuration.Values.AddRange(GetIrlandRatesForJanuary2024());
			return configuration;
		}
		/// <summary>
		/// Cyprus follows the single-batch shape. Its one helper batch comes from a differently
		/// named helper than most single-batch factories use.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetCyprusConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// Cyprus's helper rates follow the fixed accommodation entry.
			configuration.Values.AddRange(GetCyprusRatesForJanuary2023());
			return configuration;
		}

		/// <summary>
		/// Estonia's configuration has the accommodation entry plus two helper batches appended in
		/// sequence.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetEstoniaConfiguration(int countryId)
		{
				var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};

			// The first Estonia batch goes right after index 0.
			configuration.Values.AddRange(GetEstoniaRatesForJanuary2023());
			// The second batch follows the first, so Values holds 1 plus both batch counts.
			configuration.Values.AddRange(GetEstoniaRatesForJanuary2024());

			// The configuration is returned unsaved, like the others.
			return configuration;
		}
		/// <summary>
		/// Hungary's configuration has the accommodation entry plus two helper batches appended in
		/// sequence.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetHungaryConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true
			};
			configuration.Values = new List<MinimalCountryRateConfigurationValuesEntity>
			{
				new MinimalCountryRateConfigurationValuesEntity
				{
					RateValue = 10.0m,
					DateFrom = new DateTime(2022, 2, 2),
					RateCurrencyId = 2,
					RateType = MinimalCountryRateType.AccomodationRate
				}
			};
			// The first batch comes directly after the accommodation entry, because AddRange runs
			// on the list assigned just above.
			configuration.Values.AddRange(GetHungaryRatesForJanuary2023());
			// The second batch lands after the first. Reordering these calls reorders the entries
			// in Values.
			configuration.Values.AddRange(GetHungaryRatesForDecember2023());
			return configuration;
		}
		/// <summary>
		/// Unlike the factories above, Czech Republic has no fixed accommodation entry. Values
		/// starts empty in the initializer, and all three helper batches supply every entry.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetCzechRepublicConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true,
				Values = new List<MinimalCountryRateConfigurationValuesEntity>()
			};


			// The empty list from the initializer is what lets AddRange run here. The first batch
			// becomes indexes 0 onward, and if all three helpers return nothing, Values stays
			// empty.
			configuration.Values.AddRange(GetCzechRepublicRatesForFebruary2022());
			configuration.Values.AddRange(GetCzechRepublicRatesForJanuary2023());
			// The last batch ends the list. Values length equals the sum of the three helper
			// counts.
			configuration.Values.AddRange(GetCzechRepublicRatesForJanuary2024());
			return configuration;
		}
		/// <summary>
		/// Sweden's configuration also starts with an empty Values list and no accommodation entry.
		/// It is filled by four helper batches, the most of any factory here.
		/// </summary>
		public static MinimalCountryRateConfigurationEntity GetSwedenConfiguration(int countryId)
		{
			var configuration = new MinimalCountryRateConfigurationEntity
			{
				CalculationStartDate = new DateTime(2022, 2, 2),
				IncludeAccomodationToPayment = false,
				IncludeAllowanceToPayment = false,
				CompensateMinimumSubsistenceLevelForFood = false,
				IncreaseRateAccordingToWorkYears = false,
				CountryId = countryId,

				IncludeAdditionForWorkOnHolidaysFromContract = true,
				IncludeAdditionForOvertimeFromContract = true,
				IncludeAdditionForDutyFromContract = true,
				IncludeAdditionForNightTimeWorkFromContract = true,
				IncludeBounsFromContract = true,
				IncludeEuWorkAddition = true,
				IncludeCrossTrade = true,
				IncludeCabotage = true,
				Values = new List<MinimalCountryRateConfigurationValuesEntity>()
			};


			// Batches are appended in the order of these four calls. For example, with batch sizes
			// 2, 3, 3 and 4, Values holds 12 entries, with this batch at indexes 0 and 1.
			configuration.Values.AddRange(GetSwedenRatesForNovember2020());
			configuration.Values.AddRange(GetSwedenRatesForApril2022());
			configuration.Values.AddRange(GetSwedenRatesForApril2023());
			configuration.Values.AddRange(GetSwedenRatesForApril2024());
			// Every entry in Sweden's returned list comes from a helper, so its contents depend
			// entirely on those four methods.
			return configuration;
		}
	}
}
