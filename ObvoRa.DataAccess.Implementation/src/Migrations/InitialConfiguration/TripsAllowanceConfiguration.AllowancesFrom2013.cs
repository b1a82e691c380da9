/*
 * Builds the seed table of trip allowances: one TripAllowanceEntity for each country id from 1 to
 * 113, in ascending order. Each entry sets a daily allowance rate, an accommodation rate and a
 * hotel limitation rate, each with its own currency id, plus a validity period.
 * GetAllowancesFrom2013 fills a fresh list on every call and returns it, so callers never share
 * entity instances between calls. Every entry after the first starts on the same date, and every
 * one of those that sets DateTo ends on the same date. In the entries after the first, the hotel
 * limitation rate is four times the accommodation rate.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using System;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
	public partial class TripsAllowanceConfiguration
	{
		/// <summary>
		/// Static and parameterless, so it can be called without an instance of the partial class.
		/// It reads no outside state. Every call builds 113 new entities, so the returned data does
		/// not depend on earlier calls or on what a caller did to an earlier result.
		/// </summary>
		public static List<TripAllowanceEntity> GetAllowancesFrom2013()
		{
			// A new list is created on each call and no capacity is given, so it grows as entries
			// are added. The order of the Add calls below is the order callers see, which is
			// ascending by CountryId.
			List<TripAllowanceEntity> allowances = new List<TripAllowanceEntity>();
			// Country 1 is the only entry that uses currency id 1 for all three amounts and the
			// only one with its own start date, later than every other entry's start. Its end date
			// falls after the common end date used by the bounded entries below. It pairs a 600
			// hotel limitation with a 57 accommodation rate and a 38 daily rate.
			allowances.Add(
		new TripAllowanceEntity()
        {
        	AllowanceAccomodationCurrencyId = 1,
        	AllowanceAccomodationRate = 57,
        	AllowanceCurrencyId = 1,
        	AllowanceHotelLimitationCurrencyId = 1,
        	AllowanceHotelLimitationRate = 600,
        	AllowanceRate = 38,
        	CountryId = 1,
        	DateFrom = new DateTime(2022, 07, 28),
        	DateTo = new DateTime(2022, 12, 31)
        });
        // Country 2 uses currency id 2 for all three amounts. The accommodation rate is a quarter
        // of the hotel cap (35 × 4 = 140), with a daily rate of 47. DateTo is left unset.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 47,
              	CountryId = 2,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 3, currency id 2: 30 × 4 = 120 for accommodation against the hotel cap, daily
        // rate 41. It starts on the shared start date and sets no DateTo.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 41,
              	CountryId = 3,
              	DateFrom = new DateTime(2013, 03, 01)
              });
        // Country 4, currency id 2: accommodation 50 and hotel cap 200 keep the one-to-four ratio.
        // Here the daily rate equals the accommodation rate, both 50. No end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 50,
              	CountryId = 4,
              	DateFrom = new DateTime(2013, 03, 01)
              });
        // Country 5 is the first entry here to set DateTo, and it uses the common end date that
        // every later bounded entry repeats. Its amounts are in currency id 2: 40 accommodation,
        // 160 cap, 50 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 50,
              	CountryId = 5,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 6 is the first entry here priced in currency id 37, for all three amounts.
        // Accommodation 45 is a quarter of the 180 cap, and the daily rate is 61. It sets no
        // DateTo.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 61,
              	CountryId = 6,
              	DateFrom = new DateTime(2013, 03, 01)
              });
        // Country 7, currency id 2, is bounded by the common end date. Accommodation and daily
        // rate are both 45, and the cap is 45 × 4 = 180.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 45,
              	CountryId = 7,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 8, currency id 37, open-ended. The m suffix makes 37.5 a decimal literal; a
        // plain 37.5 would be a double. Whole-number literals need no suffix. The cap is 37.5 × 4
        // = 150 and the daily rate is 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 50,
              	CountryId = 8,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 9, currency id 2: the fractional accommodation rate 36.25 again needs the m
        // suffix, and 36.25 × 4 gives the 145 cap. Daily rate 42, no DateTo.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 36.25m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 145,
              	AllowanceRate = 42,
              	CountryId = 9,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 10 is the only entry using currency id 29. Accommodation 62.5 is a quarter of
        // the 250 cap, and the daily rate is 88. It ends on the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 29,
              	AllowanceAccomodationRate = 62.5m,
              	AllowanceCurrencyId = 29,
              	AllowanceHotelLimitationCurrencyId = 29,
              	AllowanceHotelLimitationRate = 250,
              	AllowanceRate = 88,
              	CountryId = 10,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 11, currency id 2, bounded by the common end date: 32.5 × 4 = 130 for the cap,
        // daily rate 52.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 52,
              	CountryId = 11,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 12, currency id 2, open-ended: 37.5 accommodation against a 150 cap, daily rate
        // 43.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 43,
              	CountryId = 12,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 13, currency id 37, open-ended. Accommodation 30 and cap 120 keep the quarter
        // ratio, and the daily rate is 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 50,
              	CountryId = 13,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 14, currency id 2, ends on the common end date: 40 and 160 for accommodation and
        // cap, 48 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 48,
              	CountryId = 14,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 15, currency id 2, open-ended: 32.5 × 4 = 130 for the cap, daily rate 42.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 42,
              	CountryId = 15,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 16, currency id 2, with no DateTo. It has one of the lower accommodation rates
        // here, 25 against a cap of 100, and a daily rate of 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 41,
              	CountryId = 16,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 17, currency id 2, open-ended: accommodation 30, cap 120, daily 43.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 43,
              	CountryId = 17,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 18 matches country 17 apart from the daily rate, which is 40 here instead of 43.
        // Currency id 2, open-ended.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 40,
              	CountryId = 18,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 19, currency id 37, open-ended. Its 30/120 accommodation and cap match country
        // 13, but the daily rate is 60.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 60,
              	CountryId = 19,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 20, currency id 2, open-ended: 42.5 × 4 = 170 for the cap, daily rate 55.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 42.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 170,
              	AllowanceRate = 55,
              	CountryId = 20,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 21, currency id 2, open-ended: the quarter-step value 31.25 gives 31.25 × 4 =
        // 125 for the cap. Daily rate 42.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 31.25m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 125,
              	AllowanceRate = 42,
              	CountryId = 21,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 22, currency id 2, open-ended: accommodation 40 against a 160 cap, daily rate
        // 43.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 43,
              	CountryId = 22,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 23, currency id 2, bounded by the common end date: 25 and 100 for accommodation
        // and cap, daily rate 40.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 40,
              	CountryId = 23,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 24, currency id 2, open-ended: accommodation 30, cap 120, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 41,
              	CountryId = 24,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 25 is the only entry using currency id 8, so its figures are on a much larger
        // scale than the currency id 2 entries: 325 accommodation, 1300 cap (325 × 4), 406 daily.
        // It ends on the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 8,
              	AllowanceAccomodationRate = 325,
              	AllowanceCurrencyId = 8,
              	AllowanceHotelLimitationCurrencyId = 8,
              	AllowanceHotelLimitationRate = 1300,
              	AllowanceRate = 406,
              	CountryId = 25,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 26, currency id 37, open-ended: 37.5 and 150 for accommodation and cap, daily
        // rate 55.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 55,
              	CountryId = 26,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 27, currency id 37, open-ended: 27.5 × 4 = 110 for the cap, daily rate 44.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 27.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 110,
              	AllowanceRate = 44,
              	CountryId = 27,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 28, currency id 2, ends on the common end date: 25 accommodation, 100 cap, 41
        // daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 41,
              	CountryId = 28,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 29, currency id 37, open-ended. It has the highest accommodation rate among the
        // currency id 37 entries, 75, with a 300 cap, while the daily rate is 55.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 75,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 300,
              	AllowanceRate = 55,
              	CountryId = 29,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 30, currency id 2, bounded by the common end date. Its 40/160/48 amounts match
        // country 14.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 48,
              	CountryId = 30,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 31, currency id 2, bounded: accommodation 45, cap 180, daily rate 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 50,
              	CountryId = 31,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 32, currency id 2, bounded: 35 × 4 = 140 for the cap, daily rate 48.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 48,
              	CountryId = 32,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 33 differs from country 32 only in its daily rate, 43 instead of 48. It keeps
        // the same 35/140 pair and the same end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 43,
              	CountryId = 33,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 34, currency id 2, bounded by the common end date: 40 accommodation, 160 cap, 50
        // daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 50,
              	CountryId = 34,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 35, currency id 2, bounded: 32.5 and 130, with a daily rate of 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 50,
              	CountryId = 35,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 36, currency id 2, bounded. Its accommodation rate of 47.5 (cap 190) is above
        // its 38 daily rate, the reverse of most entries here.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 47.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 190,
              	AllowanceRate = 38,
              	CountryId = 36,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 37, currency id 2, open-ended: 27.5 × 4 = 110 for the cap, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 27.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 110,
              	AllowanceRate = 41,
              	CountryId = 37,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 38, currency id 37, open-ended. Its 30/120/60 amounts repeat those of country
        // 19.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 60,
              	CountryId = 38,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 39, currency id 2, open-ended: accommodation 23.75 against a cap of 95 (23.75 ×
        // 4), daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 23.75m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 95,
              	AllowanceRate = 41,
              	CountryId = 39,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 40, currency id 2, open-ended: 40 accommodation, 160 cap, 52 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 52,
              	CountryId = 40,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 41 uses the same 40/160 pair as country 40, in currency id 2 and with no end
        // date, but its daily rate is 56.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 56,
              	CountryId = 41,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 42, currency id 2, bounded by the common end date: 37.5 × 4 = 150 for the cap,
        // daily rate 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 50,
              	CountryId = 42,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 43 is the only entry using currency id 45, and its amounts are the largest in
        // the table: 5500 accommodation, 22000 cap (5500 × 4), 7532 daily. It sets no DateTo.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 45,
              	AllowanceAccomodationRate = 5500,
              	AllowanceCurrencyId = 45,
              	AllowanceHotelLimitationCurrencyId = 45,
              	AllowanceHotelLimitationRate = 22000,
              	AllowanceRate = 7532,
              	CountryId = 43,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 44, currency id 37, open-ended: accommodation 40, cap 160, daily rate 48.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 48,
              	CountryId = 44,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 45, currency id 2, bounded by the common end date: 23.75 × 4 = 95 for the cap,
        // daily rate 40.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 23.75m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 95,
              	AllowanceRate = 40,
              	CountryId = 45,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 46, currency id 37, open-ended: 25 against a 100 cap, daily rate 45.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 45,
              	CountryId = 46,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 47 is the only entry using currency id 49: 47.5 accommodation, 190 cap, 71
        // daily, with no end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 49,
              	AllowanceAccomodationRate = 47.5m,
              	AllowanceCurrencyId = 49,
              	AllowanceHotelLimitationCurrencyId = 49,
              	AllowanceHotelLimitationRate = 190,
              	AllowanceRate = 71,
              	CountryId = 47,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 48, currency id 2, open-ended: accommodation 50 against a cap of 200, with a
        // lower daily rate of 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 41,
              	CountryId = 48,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 49, currency id 2, ends on the common end date: 35 and 140 for accommodation and
        // cap, 41 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 41,
              	CountryId = 49,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 50, currency id 2, open-ended: 37.5 × 4 = 150, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 41,
              	CountryId = 50,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 51 has the same 37.5/150/41 amounts as country 50, but in currency id 37. It is
        // open-ended.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 41,
              	CountryId = 51,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 52, currency id 37, open-ended: accommodation 30, cap 120, daily rate 49.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 49,
              	CountryId = 52,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 53, currency id 37, open-ended: 55 × 4 = 220 for the cap, daily rate 66.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 55,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 220,
              	AllowanceRate = 66,
              	CountryId = 53,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 54, currency id 2, open-ended: 42.5 accommodation and 170 cap, daily rate 46.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 42.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 170,
              	AllowanceRate = 46,
              	CountryId = 54,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 55 matches country 54 except for a daily rate of 48. Same currency id 2, no
        // DateTo.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 42.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 170,
              	AllowanceRate = 48,
              	CountryId = 55,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 56, currency id 37, open-ended: 35 against 140, daily rate 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 50,
              	CountryId = 56,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 57, currency id 2, bounded by the common end date: 27.5 × 4 = 110, daily rate
        // 42.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 27.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 110,
              	AllowanceRate = 42,
              	CountryId = 57,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 58, currency id 2, open-ended: accommodation 50, cap 200, daily rate 39.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 39,
              	CountryId = 58,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 59, currency id 37, open-ended: a low 25/100 accommodation pair combined with a
        // daily rate of 54.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 54,
              	CountryId = 59,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 60, currency id 37, open-ended: 37.5 × 4 = 150 for the cap, daily rate 57.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 57,
              	CountryId = 60,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 61, currency id 2, open-ended: 25 accommodation, 100 cap, 52 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 52,
              	CountryId = 61,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 62 is the first of two entries using currency id 10; country 95 repeats its
        // 50/200/88 amounts and its end date. It is bounded by the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 10,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 10,
              	AllowanceHotelLimitationCurrencyId = 10,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 88,
              	CountryId = 62,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 63, currency id 2, bounded: 32.5 and 130, daily rate 39.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 39,
              	CountryId = 63,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 64, currency id 2, bounded by the common end date: 40/160 with a daily rate of
        // 48, as for countries 14 and 30.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 48,
              	CountryId = 64,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 65, currency id 2, open-ended. It is the only entry with an accommodation rate
        // of 33, which gives a cap of 33 × 4 = 132, and its daily rate is 57.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 33,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 132,
              	AllowanceRate = 57,
              	CountryId = 65,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 66, currency id 2, bounded: 31.25 × 4 = 125 for the cap, daily rate 39.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 31.25m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 125,
              	AllowanceRate = 39,
              	CountryId = 66,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 67, currency id 2, open-ended: 35 accommodation, 140 cap, 41 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 41,
              	CountryId = 67,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 68, currency id 2, open-ended: accommodation 45 and cap 180, above its 43 daily
        // rate.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 43,
              	CountryId = 68,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 69, currency id 2, open-ended: 32.5 × 4 = 130, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 41,
              	CountryId = 69,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 70, currency id 37, bounded by the common end date: 35/140 with a daily rate of
        // 53.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 53,
              	CountryId = 70,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 71, currency id 2, bounded. It has one of the smallest accommodation pairs in
        // the table, 21.25 × 4 = 85, and a daily rate of 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 21.25m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 85,
              	AllowanceRate = 41,
              	CountryId = 71,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 72, currency id 2, bounded: 45/180/50, the same as country 31.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 50,
              	CountryId = 72,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 73, currency id 2, bounded: accommodation 35, cap 140, daily rate 45.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 45,
              	CountryId = 73,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 74, currency id 2, bounded by the common end date: 37.5 × 4 = 150, daily rate
        // 49.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 49,
              	CountryId = 74,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 75, currency id 2, open-ended. Its 60 accommodation rate and 240 cap are the
        // highest among currency id 2 entries, and the daily rate is 46.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 60,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 240,
              	AllowanceRate = 46,
              	CountryId = 75,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 76 is the only entry using currency id 15: 375 accommodation, 1500 cap (375 ×
        // 4), 451 daily. It ends on the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 15,
              	AllowanceAccomodationRate = 375,
              	AllowanceCurrencyId = 15,
              	AllowanceHotelLimitationCurrencyId = 15,
              	AllowanceHotelLimitationRate = 1500,
              	AllowanceRate = 451,
              	CountryId = 76,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 77, currency id 37, open-ended: 45 against 180, daily rate 58.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 58,
              	CountryId = 77,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 78 shares the 60/240 accommodation pair of country 75 in currency id 2, with a
        // daily rate of 40. No end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 60,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 240,
              	AllowanceRate = 40,
              	CountryId = 78,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 79, currency id 2, open-ended: accommodation 50, cap 200, daily rate 38.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 38,
              	CountryId = 79,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 80, currency id 2, bounded by the common end date: 37.5 × 4 = 150, daily rate
        // 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 50,
              	CountryId = 80,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 81, currency id 37, open-ended: 35 and 140, daily rate 52.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 52,
              	CountryId = 81,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 82, currency id 37, open-ended: 37.5/150/50, the same amounts as country 8.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 50,
              	CountryId = 82,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 83, currency id 2, bounded: 30 accommodation, 120 cap, 49 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 49,
              	CountryId = 83,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 84, currency id 37, open-ended: 68.75 × 4 = 275 gives the highest cap among
        // currency id 37 entries, while the daily rate is 52.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 68.75m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 275,
              	AllowanceRate = 52,
              	CountryId = 84,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 85, currency id 2, open-ended: 30/120 with a daily rate of 44.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 44,
              	CountryId = 85,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 86, currency id 2, open-ended: accommodation 50, cap 200, daily rate 48.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 48,
              	CountryId = 86,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 87, currency id 2, bounded by the common end date: 25 × 4 = 100, daily rate 38.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 38,
              	CountryId = 87,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 88, currency id 2, bounded: 43.5 × 4 = 174 for the cap, daily rate 48.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 43.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 174,
              	AllowanceRate = 48,
              	CountryId = 88,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 89, currency id 2, bounded: 25 accommodation, 100 cap, 40 daily.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 40,
              	CountryId = 89,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 90 is bounded by the common end date. Accommodation 57.5 is a quarter of the 230
        // cap, and the daily rate is 56.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 57.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 230,
              	AllowanceRate = 56,
              	CountryId = 90,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 91, currency id 2, bounded: 30/120 with a daily rate of 43.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 30,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 120,
              	AllowanceRate = 43,
              	CountryId = 91,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 92, currency id 2, bounded: 32.5 × 4 = 130, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 41,
              	CountryId = 92,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 93, currency id 37, open-ended: accommodation 50, cap 200, daily rate 59.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 59,
              	CountryId = 93,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 94, currency id 37, open-ended: 37.5/150/50, the same as countries 8 and 82.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 50,
              	CountryId = 94,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 95 is the second entry using currency id 10, with the same 50/200/88 amounts and
        // end date as country 62.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 10,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 10,
              	AllowanceHotelLimitationCurrencyId = 10,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 88,
              	CountryId = 95,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 96 is the only entry using currency id 19: 450 accommodation, 1800 cap (450 ×
        // 4), 459 daily. It is bounded by the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 19,
              	AllowanceAccomodationRate = 450,
              	AllowanceCurrencyId = 19,
              	AllowanceHotelLimitationCurrencyId = 19,
              	AllowanceHotelLimitationRate = 1800,
              	AllowanceRate = 459,
              	CountryId = 96,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 97, currency id 2, open-ended: 35 against 140, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 41,
              	CountryId = 97,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 98, currency id 37, open-ended: 27.5 × 4 = 110, daily rate 42.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 27.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 110,
              	AllowanceRate = 42,
              	CountryId = 98,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 99, currency id 37, open-ended: 37.5 and 150 with a daily rate of 53.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 37.5m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 150,
              	AllowanceRate = 53,
              	CountryId = 99,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 100, currency id 2, open-ended: accommodation 25, cap 100, daily rate 37.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 37,
              	CountryId = 100,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 101, currency id 37, bounded by the common end date: 43.25 × 4 = 173 for the
        // cap, daily rate 53.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 43.25m,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 173,
              	AllowanceRate = 53,
              	CountryId = 101,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 102, currency id 2, open-ended: 22.5 × 4 = 90, daily rate 47.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 22.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 90,
              	AllowanceRate = 47,
              	CountryId = 102,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 103, currency id 2, open-ended: accommodation 45 and cap 180, daily rate 41.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 45,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 180,
              	AllowanceRate = 41,
              	CountryId = 103,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 104, currency id 37, open-ended. It has the smallest accommodation pair in the
        // table, 20 × 4 = 80, while the daily rate is 50.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 20,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 80,
              	AllowanceRate = 50,
              	CountryId = 104,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 105, currency id 2, open-ended: 35/140/41, the same as countries 67 and 97.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 35,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 140,
              	AllowanceRate = 41,
              	CountryId = 105,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 106, currency id 37, open-ended: 55 × 4 = 220, daily rate 60.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 55,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 220,
              	AllowanceRate = 60,
              	CountryId = 106,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 107, currency id 2, bounded by the common end date: 32.5 and 130, daily rate 44.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 32.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 130,
              	AllowanceRate = 44,
              	CountryId = 107,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 108 is the only entry using currency id 22. Its daily rate of 35 is the lowest
        // in the table, against 50 accommodation and a 200 cap. It is bounded by the common end
        // date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 22,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 22,
              	AllowanceHotelLimitationCurrencyId = 22,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 35,
              	CountryId = 108,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 109, currency id 37, bounded: accommodation 40, cap 160, daily rate 53.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 37,
              	AllowanceAccomodationRate = 40,
              	AllowanceCurrencyId = 37,
              	AllowanceHotelLimitationCurrencyId = 37,
              	AllowanceHotelLimitationRate = 160,
              	AllowanceRate = 53,
              	CountryId = 109,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 110, currency id 2, bounded: 43.5/174/48, the same as country 88.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 43.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 174,
              	AllowanceRate = 48,
              	CountryId = 110,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });
        // Country 111, currency id 2, open-ended: 25/100 with a daily rate of 33.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 25,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 100,
              	AllowanceRate = 33,
              	CountryId = 111,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 112, currency id 2, open-ended: 22.5 × 4 = 90, daily rate 39.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 22.5m,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 90,
              	AllowanceRate = 39,
              	CountryId = 112,
              	DateFrom = new DateTime(2013, 03, 01),
              });
        // Country 113 is the last entry and the highest CountryId. It is in currency id 2 with
        // 50/200/39 and ends on the common end date.
        allowances.Add(
              new TripAllowanceEntity()
              {
              	AllowanceAccomodationCurrencyId = 2,
              	AllowanceAccomodationRate = 50,
              	AllowanceCurrencyId = 2,
              	AllowanceHotelLimitationCurrencyId = 2,
              	AllowanceHotelLimitationRate = 200,
              	AllowanceRate = 39,
              	CountryId = 113,
              	DateFrom = new DateTime(2013, 03, 01),
              	DateTo = new DateTime(2022, 11, 28)
              });

			// Hands the caller the newly built list of 113 entities in ascending CountryId order.
			// This method keeps no reference to it, so the caller may change or persist it freely.
			return allowances;
		}
	}
}
