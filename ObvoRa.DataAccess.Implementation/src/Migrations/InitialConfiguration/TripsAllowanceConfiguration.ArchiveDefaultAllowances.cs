/*
 * Builds a fixed, in-memory table of per-country trip allowance rows. Each row holds a daily
 * AllowanceRate, an accommodation rate and a hotel limitation rate, each with its own currency id,
 * and is valid from DateFrom to DateTo. The single private static method creates a new list on
 * every call, fills it with object initializers in ascending CountryId order and returns it. It
 * reads and writes no shared state, so call order does not matter. Every row but one covers the
 * same period; country 1 alone gets a second row that starts the day after that period ends.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class TripsAllowanceConfiguration
    {
        /// <summary>
        /// Returns one TripAllowanceEntity for each country id from 1 to 113 except 48, 78 and 80,
        /// plus a second entity for country 1, which makes 111 entries. Each initializer sets only
        /// the nine properties it names; any other property keeps whatever default the entity type
        /// gives it. Because the method is static and builds everything locally, two calls return
        /// two separate lists whose entities are distinct objects, so changing one result leaves
        /// the other unchanged.
        /// </summary>
        private static List<TripAllowanceEntity> GetArchiveDefaultAllowances()
        {
            // The list starts empty and grows only through Add; nothing is removed or reordered.
            // Positions therefore follow the Add calls below, and the two country 1 rows sit at
            // indexes 0 and 1.
            List<TripAllowanceEntity> entities = new List<TripAllowanceEntity>();
            // This is the first of two country 1 rows and covers the same period as every other
            // country. Its hotel limitation rate is set explicitly to 0, not left null, so a null
            // check on that property finds a value here. Unlike most rows, the limit is not four
            // times the accommodation rate, which would be 34.5 × 4 = 138. The double literal 34.5
            // has so few digits that the cast to decimal? yields exactly 34.5.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 1,
                AllowanceAccomodationRate = (decimal?) 34.5,
                AllowanceCurrencyId = 1,
                AllowanceHotelLimitationCurrencyId = 1,
                AllowanceHotelLimitationRate = (decimal?) 0,
                AllowanceRate = (decimal) 23,
                CountryId = 1,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // This second country 1 row starts one day after the first row's DateTo. That DateTo
            // is the last day of February in a non-leap year, so the two periods adjoin with no
            // gap and no overlap, and a lookup by day for country 1 matches exactly one of them.
            // Here the limit of 600 is far above four times the accommodation rate of 45, which
            // would be 180.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 1,
                AllowanceAccomodationRate = (decimal?)45,
                AllowanceCurrencyId = 1,
                AllowanceHotelLimitationCurrencyId = 1,
                AllowanceHotelLimitationRate = (decimal?) 600,
                AllowanceRate = (decimal) 30,
                CountryId = 1,
                DateFrom = new DateTime(2013, 3, 1),
                DateTo = new DateTime(2022, 7, 27),
            });
            // Country 2 uses currency 37 for all three amounts, and each amount is in that
            // currency's units. The daily 41 therefore cannot be compared with country 1's 23 or
            // 30 without converting. The limit follows the common four-to-one pattern: 25 × 4 =
            // 100.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?)100,
                AllowanceRate = (decimal) 41,
                CountryId = 2,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // From here to country 113, every row repeats the same DateFrom and DateTo, so all of
            // them expire together. No shared variable holds that end date, so moving it means
            // editing each row. Country 3 uses currency 2, and its limit is 22.5 × 4 = 90.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)22.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 90,
                AllowanceRate = (decimal) 36,
                CountryId = 3,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with accommodation 25 and limit 100. The daily rate of 42 is its own
            // literal and is not computed from the other two amounts.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 42,
                CountryId = 4,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The accommodation rate of 30 gives the 120 limit by the four-to-one ratio. The daily
            // rate of 48 is above the accommodation rate, as it is in most rows, but nothing in
            // this method requires that order.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 48,
                CountryId = 5,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 37 on the 37.5 tier, where 37.5 × 4 = 150. Countries 12, 75, 77 and 105
            // share this accommodation and limit, but their daily rates are 45, 43, 43 and 47
            // rather than 51.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)37.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 51,
                CountryId = 6,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 27.5 and 110 pair is shared by many currency-37 rows. The double literal 27.5
            // converts to decimal exactly, so in decimal arithmetic 27.5 × 4 equals the stored
            // 110.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 46,
                CountryId = 7,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Same accommodation and limit as country 2 (25 and 100 in currency 37), but the daily
            // rate is 47 instead of 41. Each row is a separate object, so changing one country
            // never changes the other.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 47,
                CountryId = 8,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 20 × 4 = 80 tier in currency 37 with daily 41. Countries 15, 19, 52, 70 and 104
            // share this accommodation and limit, and country 52 also shares the daily 41.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 41,
                CountryId = 9,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // This is the only row in currency 29, so any change to what that currency id refers
            // to affects this country alone within this list. The limit keeps the usual ratio:
            // 47.5 × 4 = 190.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 29,
                AllowanceAccomodationRate = (decimal?)47.5,
                AllowanceCurrencyId = 29,
                AllowanceHotelLimitationCurrencyId = 29,
                AllowanceHotelLimitationRate = (decimal?) 190,
                AllowanceRate = (decimal) 87,
                CountryId = 10,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // In currency 2, accommodation 25 and limit 100 are shared with countries 4, 21 and
            // 49. Their daily rates differ: 45 here, 42 for country 4, 36 for country 21 and 39
            // for country 49.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 45,
                CountryId = 11,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 37.5/150 tier in currency 37 with daily 45. Country 6 has the same accommodation
            // and limit with daily 51, so the tier does not determine the daily rate.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)37.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 45,
                CountryId = 12,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 30 × 4 = 120 tier in currency 37. Rows with this pair carry daily rates from 39
            // (country 106) to 60 (country 38), so no daily rate can be inferred from the
            // accommodation tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 47,
                CountryId = 13,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Accommodation 40 is near the top for currency 2; only country 58's 45 is higher. The
            // limit is 40 × 4 = 160.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)40,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 45,
                CountryId = 14,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 20/80 tier in currency 37 with daily 45. Country 9 has the same accommodation
            // and limit with daily 41.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 45,
                CountryId = 15,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 20 × 4 = 80 and daily 39. Country 61 repeats this exact triple in a
            // separate object.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 39,
                CountryId = 16,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Daily 50 on the 30/120 tier in currency 37. Country 86 also has daily 50 but sits on
            // a different tier, 32.5/130, so equal daily rates do not imply equal accommodation
            // amounts.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 50,
                CountryId = 17,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The currency-2 triple 20/80/36 appears again, value for value, for countries 41, 57,
            // 69 and 92. Each is a separate initializer, so keeping them equal after a change
            // means editing every one.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 36,
                CountryId = 18,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 20/80 tier in currency 37 with daily 42. (decimal) 42 is an int-to-decimal
            // conversion, which is always exact, unlike the double casts used for fractional
            // amounts.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 42,
                CountryId = 19,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Same triple as country 7: 27.5/110/46 in currency 37.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 46,
                CountryId = 20,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 on the 25/100 tier with daily 36. This is the lowest daily among the
            // currency-2 rows on that tier; the others are 39, 42 and 45.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 36,
                CountryId = 21,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 17.5 × 4 = 70 tier in currency 2 with daily 33. Countries 66, 91, 107 and 111
            // repeat the same triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 33,
                CountryId = 22,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 15.5 is the smallest accommodation rate in this list, and 15.5 × 4 = 62. Country 89
            // repeats this triple exactly.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)15.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 62,
                AllowanceRate = (decimal) 36,
                CountryId = 23,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 20/80 and daily 33, matching countries 63, 85 and 101. Country 18
            // has the same tier with daily 36.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 33,
                CountryId = 24,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 8, with amounts in the hundreds: 200 accommodation, 800
            // limit and 324 daily. The four-to-one limit still holds, since 200 × 4 = 800.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 8,
                AllowanceAccomodationRate = (decimal?) 200,
                AllowanceCurrencyId = 8,
                AllowanceHotelLimitationCurrencyId = 8,
                AllowanceHotelLimitationRate = (decimal?) 800,
                AllowanceRate = (decimal) 324,
                CountryId = 25,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 27.5/110 tier in currency 37 with daily 49. Across the rows that share this
            // tier, the daily rate runs from 38 (country 113) up to this 49.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 49,
                CountryId = 26,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Same tier as country 26, with daily 44. DateFrom and DateTo are built as DateTime
            // values at midnight with Kind Unspecified. A timestamp later on DateTo's day
            // therefore compares greater than DateTo itself.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 44,
                CountryId = 27,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 22.5 × 4 = 90 and daily 39. Country 3 has the same tier with daily
            // 36.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)22.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 90,
                AllowanceRate = (decimal) 39,
                CountryId = 28,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 23.75 × 4 = 95 in currency 37. A quarter value such as 23.75 is exactly
            // representable as a double, so the cast to decimal? stores 23.75 with no rounding.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)23.75,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 95,
                AllowanceRate = (decimal) 49,
                CountryId = 29,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 33.75 × 4 = 135 and daily 42. Country 33 below has the same
            // accommodation rate in currency 37 but a limit of 150.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)33.75,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 135,
                AllowanceRate = (decimal) 42,
                CountryId = 30,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 30/120 and daily 45, the same triple as country 72.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 45,
                CountryId = 31,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 26 × 4 = 104 and daily 45. (decimal?)26 converts from an int literal
            // rather than from a double such as 22.5, but both give exact decimals.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)26,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 104,
                AllowanceRate = (decimal) 45,
                CountryId = 32,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Here the limit of 150 is not four times the accommodation rate of 33.75; that would
            // be 135, as in country 30. Code reading these rows cannot treat the limit as derived
            // from the accommodation rate, so both values have to be read as stored.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)33.75,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 44,
                CountryId = 33,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 30/120 and daily 48, the same triple as country 5.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 48,
                CountryId = 34,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 30/120 tier in currency 2 is shared by countries 5, 31, 34, 35 and 72, whose
            // daily rates are 48, 45, 48, 42 and 45 in that order.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 42,
                CountryId = 35,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 27.5/110/42 triple in currency 37 is identical to country 37 below and to
            // countries 67 and 98.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 42,
                CountryId = 36,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Each Add stores a new object even when its values match an earlier row, as they do
            // for country 36 above. No two countries share an entity reference.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 42,
                CountryId = 37,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Daily 60 is the highest daily rate among the currency-37 rows in this list, yet it
            // sits on the ordinary 30/120 tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 60,
                CountryId = 38,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 23.75 × 4 = 95 and daily 39. Country 29 has the same accommodation
            // and limit figures, but in currency 37, so the amounts are not the same money.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 23.75,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 95,
                AllowanceRate = (decimal) 39,
                CountryId = 39,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 36.5 × 4 = 146 in currency 2 with daily 45. No other row in this list uses this
            // accommodation tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 36.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 146,
                AllowanceRate = (decimal) 45,
                CountryId = 40,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Another currency-2 20/80/36 row, identical to country 18. Any edit meant for the
            // whole group has to be repeated here.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 36,
                CountryId = 41,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120 in currency 37 with daily 49, the same triple as country 60.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 49,
                CountryId = 42,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 45, with amounts in the thousands. 5500 × 4 = 22000 keeps
            // the usual ratio. decimal holds these values exactly, and a multi-day product such as
            // 10 × 6900 = 69000 stays far inside decimal's range.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 45,
                AllowanceAccomodationRate = (decimal?) 5500,
                AllowanceCurrencyId = 45,
                AllowanceHotelLimitationCurrencyId = 45,
                AllowanceHotelLimitationRate = (decimal?) 22000,
                AllowanceRate = (decimal) 6900,
                CountryId = 43,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The 27.5/110 tier in currency 37 with daily 41, one of the lower daily values on
            // that tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 41,
                CountryId = 44,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5 × 4 = 70 in currency 37 with daily 38. Countries 22 and 66 use the same figures
            // in currency 2, with daily 33.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)17.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 38,
                CountryId = 45,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100 in currency 37 with daily 42, matching country 81.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 42,
                CountryId = 46,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 49, with 40 × 4 = 160 and daily 67. The next Add is for
            // country 49, so this list yields no row for id 48.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 49,
                AllowanceAccomodationRate = (decimal?)40,
                AllowanceCurrencyId = 49,
                AllowanceHotelLimitationCurrencyId = 49,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 67,
                CountryId = 47,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 on the 25/100 tier with daily 39, between country 21's 36 and country 4's
            // 42.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 39,
                CountryId = 49,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 22.5 × 4 = 90 in currency 37 with daily 41. Country 71 has the same tier with daily
            // 45.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 22.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 90,
                AllowanceRate = (decimal) 41,
                CountryId = 50,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100/41 in currency 37, the same triple as country 2.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 41,
                CountryId = 51,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/41 in currency 37, the same triple as country 9.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 41,
                CountryId = 52,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 35 × 4 = 140 in currency 37 with daily 51. Country 68 has the same accommodation and
            // limit in currency 2, and country 108 has them in currency 22.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 35,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 140,
                AllowanceRate = (decimal) 51,
                CountryId = 53,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110 in currency 2 with daily 36. Country 65 shares the tier in the same
            // currency with daily 48.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 27.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 36,
                CountryId = 54,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 40/160 in currency 2 with daily 36, which is below the accommodation rate. Countries
            // 14 and 64 use the same tier with daily 45.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)40,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 36,
                CountryId = 55,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100 in currency 37 with daily 38, the lowest daily among currency-37 rows on that
            // tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 38,
                CountryId = 56,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 20/80/36, one more copy of the triple used by country 18.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 36,
                CountryId = 57,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 45 × 4 = 180 is the highest accommodation and limit among the currency-2 rows. Its
            // daily rate of 39 is below the accommodation rate, so in this data no one of the
            // three amounts bounds another.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)45,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 180,
                AllowanceRate = (decimal) 39,
                CountryId = 58,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70 in currency 37 with daily 47. Country 45 has the same tier and currency with
            // daily 38.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 47,
                CountryId = 59,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120/49 in currency 37, identical to country 42.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 49,
                CountryId = 60,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/39 in currency 2, identical to country 16.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 39,
                CountryId = 61,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 10 row with 40 × 4 = 160 and daily 78. Country 95 carries exactly the same
            // four values, so the two must be edited separately if they are to stay equal.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 10,
                AllowanceAccomodationRate = (decimal?)40,
                AllowanceCurrencyId = 10,
                AllowanceHotelLimitationCurrencyId = 10,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 78,
                CountryId = 62,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Currency 2 with 20/80 and daily 33, a copy of the triple for country 24.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 33,
                CountryId = 63,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 40/160 in currency 2 with daily 45, the same triple as country 14.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)40,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 45,
                CountryId = 64,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110 in currency 2 with daily 48. Country 54 has the same tier with daily 36.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 27.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 48,
                CountryId = 65,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70/33 in currency 2, the same as country 22.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 33,
                CountryId = 66,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110/42 in currency 37, another copy of the triple used by countries 36 and 37.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 42,
                CountryId = 67,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 35 × 4 = 140 in currency 2 with daily 42. Country 53 has the same figures for
            // accommodation and limit, but in currency 37.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 35,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 140,
                AllowanceRate = (decimal) 42,
                CountryId = 68,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/36 in currency 2, again the triple used by country 18.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 36,
                CountryId = 69,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80 in currency 37 with daily 40. This is the lowest daily on that tier in
            // currency 37, where the others run from 41 to 48.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 40,
                CountryId = 70,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 22.5 × 4 = 90 in currency 37 with daily 45. Country 50 has the same tier with daily
            // 41.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 22.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 90,
                AllowanceRate = (decimal) 45,
                CountryId = 71,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120/45 in currency 2, the same as country 31.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 45,
                CountryId = 72,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100/47 in currency 37, the same triple as country 8.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 47,
                CountryId = 73,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25.75 × 4 = 103 in currency 2. 25.75 is a sum of binary fractions (25 + 0.5 + 0.25),
            // so the double literal converts to exactly 25.75.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)25.75,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 103,
                AllowanceRate = (decimal) 42,
                CountryId = 74,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 37.5/150/43 in currency 37, repeated value for value by country 77.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)37.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 43,
                CountryId = 75,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 15, with 300 × 4 = 1200 and daily 401. Country 96 also uses
            // 300/1200, but in currency 19 with daily 351, so equal numbers here do not mean equal
            // money.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 15,
                AllowanceAccomodationRate = (decimal?) 300,
                AllowanceCurrencyId = 15,
                AllowanceHotelLimitationCurrencyId = 15,
                AllowanceHotelLimitationRate = (decimal?) 1200,
                AllowanceRate = (decimal) 401,
                CountryId = 76,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Same four values as country 75. The id that follows is 79, so this list produces no
            // row for 78.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)37.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 43,
                CountryId = 77,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The ids here run 77, 79, 81, so no row for 78 or 80 comes from this method. Country
            // 79 is 25/100 in currency 37 with daily 40.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 40,
                CountryId = 79,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100/42 in currency 37, identical to country 46.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 42,
                CountryId = 81,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110 in currency 37 with daily 43, a value that no other row on this tier uses.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 43,
                CountryId = 82,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 21.25 × 4 = 85 in currency 2 with daily 48. 21.25 is exact as a double, so the
            // decimal equals 21.25.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 21.25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 85,
                AllowanceRate = (decimal) 48,
                CountryId = 83,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100 in currency 37 with daily 45, the same triple as country 100.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 45,
                CountryId = 84,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/33 in currency 2, one of the copies of country 24's triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 33,
                CountryId = 85,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 32.5 × 4 = 130 in currency 37 with daily 50. No other row in this list uses this
            // tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)32.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 130,
                AllowanceRate = (decimal) 50,
                CountryId = 86,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70 in currency 2 with daily 36, while the other currency-2 rows on this tier
            // have daily 33.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 36,
                CountryId = 87,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 26.25 × 4 = 105 in currency 2 with daily 42. Country 110 repeats this triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)26.25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 105,
                AllowanceRate = (decimal) 42,
                CountryId = 88,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 15.5/62/36 in currency 2, identical to country 23. These two are the smallest
            // accommodation amounts in the list.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 15.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 62,
                AllowanceRate = (decimal) 36,
                CountryId = 89,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The accommodation rate of 31.25 is given in currency 37, while the daily rate of 45
            // and the limit of 125 are in currency 2. This is the only row whose three currency
            // ids are not all equal. Numerically 31.25 × 4 = 125, but the two amounts are in
            // different currencies, so code relating them has to use each amount's own currency
            // id.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 31.25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 125,
                AllowanceRate = (decimal) 45,
                CountryId = 90,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70/33 in currency 2, another copy of country 22's triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 33,
                CountryId = 91,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/36 in currency 2, the last copy of country 18's triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 36,
                CountryId = 92,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 40/160 in currency 37 with daily 46. Currency-2 rows use the same tier with daily 36
            // or 45.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 40,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 46,
                CountryId = 93,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 18.75 × 4 = 75 in currency 37 with daily 42. 18.75 converts from the double literal
            // exactly.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)18.75,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 75,
                AllowanceRate = (decimal) 42,
                CountryId = 94,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Same four values as country 62, both in currency 10.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 10,
                AllowanceAccomodationRate = (decimal?) 40,
                AllowanceCurrencyId = 10,
                AllowanceHotelLimitationCurrencyId = 10,
                AllowanceHotelLimitationRate = (decimal?) 160,
                AllowanceRate = (decimal) 78,
                CountryId = 95,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 19, with 300 × 4 = 1200 and daily 351. These share the
            // numeric accommodation and limit of country 76, which is in currency 15.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 19,
                AllowanceAccomodationRate = (decimal?)300,
                AllowanceCurrencyId = 19,
                AllowanceHotelLimitationCurrencyId = 19,
                AllowanceHotelLimitationRate = (decimal?) 1200,
                AllowanceRate = (decimal) 351,
                CountryId = 96,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120/47 in currency 37. The daily 47 also appears on the 25/100 tier for countries
            // 8 and 73.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 47,
                CountryId = 97,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110/42 in currency 37, matching countries 36, 37 and 67.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 42,
                CountryId = 98,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 27.5/110 in currency 37 with daily 48, near the top of that tier's range of 38 to
            // 49.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 48,
                CountryId = 99,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100/45 in currency 37, the same as country 84.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 45,
                CountryId = 100,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80/33 in currency 2, the last copy of country 24's triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 33,
                CountryId = 101,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120/42 in currency 37, identical to country 112.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 42,
                CountryId = 102,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 25/100 in currency 37 with daily 48, the highest daily on that tier in this
            // currency.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)25,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 100,
                AllowanceRate = (decimal) 48,
                CountryId = 103,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 20/80 in currency 37 with daily 48, the highest daily on that tier; the others run
            // from 40 to 45.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)20,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 80,
                AllowanceRate = (decimal) 48,
                CountryId = 104,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 37.5/150 in currency 37 with daily 47. Countries 6, 12, 75 and 77 share the tier
            // with dailies 51, 45, 43 and 43.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 37.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 150,
                AllowanceRate = (decimal) 47,
                CountryId = 105,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120 in currency 37 with daily 39, the lowest daily among rows on that tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 39,
                CountryId = 106,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70/33 in currency 2, matching country 22.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 33,
                CountryId = 107,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // The only row in currency 22, with 35 × 4 = 140. Its daily rate of 32 is lower than
            // every other daily rate here except the 23 in country 1's first row.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 22,
                AllowanceAccomodationRate = (decimal?) 35,
                AllowanceCurrencyId = 22,
                AllowanceHotelLimitationCurrencyId = 22,
                AllowanceHotelLimitationRate = (decimal?) 140,
                AllowanceRate = (decimal) 32,
                CountryId = 108,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 23.75 × 4 = 95 in currency 37 with daily 42. Country 29 shares the tier with daily
            // 49.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 23.75,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 95,
                AllowanceRate = (decimal) 42,
                CountryId = 109,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 26.25/105/42 in currency 2, identical to country 88.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?)26.25,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 105,
                AllowanceRate = (decimal) 42,
                CountryId = 110,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 17.5/70/33 in currency 2, the last row with this triple.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = (decimal?) 17.5,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = (decimal?) 70,
                AllowanceRate = (decimal) 33,
                CountryId = 111,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // 30/120/42 in currency 37, the same as country 102.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?) 30,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 120,
                AllowanceRate = (decimal) 42,
                CountryId = 112,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });
            // Last row: 27.5/110 in currency 37 with daily 38, the lowest daily among rows on that
            // tier.
            entities.Add(new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 37,
                AllowanceAccomodationRate = (decimal?)27.5,
                AllowanceCurrencyId = 37,
                AllowanceHotelLimitationCurrencyId = 37,
                AllowanceHotelLimitationRate = (decimal?) 110,
                AllowanceRate = (decimal) 38,
                CountryId = 113,
                DateFrom = new DateTime(2010, 1, 1),
                DateTo = new DateTime(2013, 2, 28),
            });

            // The caller receives a mutable List and can add, remove or edit rows in it. This does
            // not affect later calls, which rebuild the list from scratch.
            return entities;
        }
    }
}
