/*
 * Seeds the trip allowance table with built-in default rates, using the context passed to the
 * constructor. InitTripsAllowances inserts the combined default list only when the table has no
 * rows at all. It then, as a separate step, adds one row for the country whose NationId is 500 if
 * no stored allowance refers to that country. Both steps are written by a single SaveChanges at
 * the end. The static builders create new, unsaved entity objects from literal values, so they
 * need no context, and GetAllDefaultAllowances joins three such lists into one. Country and
 * currency references are literal ids everywhere except in the NationId-500 row, whose country key
 * is looked up at run time.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class TripsAllowanceConfiguration
    {
        /// <summary>
        /// Every read and write in InitTripsAllowances goes through this context. It is set once,
        /// in the constructor, and the static builders never touch it, so they can be called
        /// without creating an instance.
        /// </summary>
        private readonly TachoContext _context;

        /// <summary>
        /// Stores the context as given, with no check. A null argument is accepted here and only
        /// fails, with a NullReferenceException, when InitTripsAllowances first calls Set on the
        /// field.
        /// </summary>
        public TripsAllowanceConfiguration(TachoContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Can be run again and again. On an empty table it adds the whole default list plus the
        /// NationId-500 row. On a table that already has rows but none for that country, it adds
        /// only that row. When both are present it adds nothing, and SaveChanges has nothing to
        /// write. Nothing is saved before the last step, so an exception in either lookup leaves
        /// the database unchanged by this call.
        /// </summary>
        public void InitTripsAllowances()
        {
            // The test covers the whole table, not each country. A single stored row of any kind
            // skips the entire default list, so defaults missing for individual countries are
            // never filled in by this branch. It runs before any Add, so it reflects only rows
            // already stored.
            if (!_context.Set<TripAllowanceEntity>().Any())
            {
                // Builds the list fresh from the static methods, with the rows from
                // GetAllowancesFrom2022 first. The entities carry literal CountryId and currency
                // id values, so dictionary rows with those ids must already exist in the target
                // database for the later save to refer to them.
                var tripAllowances = GetAllDefaultAllowances();

                // Adds the entities one at a time to the same set. They are only pending on the
                // context until SaveChanges below. The loop does no duplicate or overlap check
                // among the three source lists, so every entity the builders return is added.
                foreach (var tripAl in tripAllowances)
                {
                    // Add takes the new entity as it is. Its CountryId and currency ids are not
                    // checked against the dictionaries here; any mismatch can only show up when
                    // the changes are saved.
                    _context.Set<TripAllowanceEntity>().Add(tripAl);
                }
            }

            // Runs whether or not the first branch added anything. It matches through the Country
            // navigation of each stored allowance on the related country's NationId, not on a
            // literal CountryId. If any stored allowance already belongs to that country, no row
            // is added, whatever its date or rates.
            if (!_context.Set<TripAllowanceEntity>().Any(x => x.Country.NationId == 500))
            {
                // First throws InvalidOperationException when no country dictionary row has
                // NationId 500. That ends the method before SaveChanges, so the entities added by
                // the first branch are not saved either. Unlike the other rows, the key used for
                // this country comes from the database rather than from a literal.
                var europe = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 500);

                // Passes the looked-up CountryDictionaryEntityId so the new row points at the
                // country row found above. GetEuropeDefultAllowances does no lookup of its own and
                // simply copies the key into CountryId.
                _context.Set<TripAllowanceEntity>().Add(GetEuropeDefultAllowances(europe.CountryDictionaryEntityId));
            }

            // A single SaveChanges writes everything added in both branches together. When the
            // table already had rows and the NationId-500 allowance was present, no entity is
            // pending and this call writes nothing.
            _context.SaveChanges();
        }

        /// <summary>
        /// Static, and it changes no state. Each call builds a new list of new entities, so a
        /// caller can edit or add them without affecting later calls. The result does not contain
        /// the row from GetEuropeDefultAllowances; InitTripsAllowances adds that one separately.
        /// </summary>
        public static List<TripAllowanceEntity> GetAllDefaultAllowances()
        {
            // Starts with an empty list that the three AddRange calls fill in a fixed order.
            var result = new List<TripAllowanceEntity>();

            // The 46 rows from GetAllowancesFrom2022 go first, one per distinct CountryId.
            result.AddRange(GetAllowancesFrom2022());
            // The rows from GetAllowancesFrom2013 are appended after them unchanged. Nothing sorts
            // the rows by date or merges rows that share a CountryId across the sets, so one
            // country can have several rows with different DateFrom values.
            result.AddRange(GetAllowancesFrom2013());
            // The archive set goes last. The order of the result is simply the order of these
            // three calls, and its count is the sum of the three list counts; with 46 rows from
            // the first set, the total is 46 plus the sizes of the other two.
            result.AddRange(GetArchiveDefaultAllowances());

            // Returns the list it built, not a shared instance, so changes made by the caller do
            // not leak into later calls.
            return result;
        }

        /// <summary>
        /// Builds one unsaved row for the given country key. Both the accommodation rate and the
        /// hotel limitation rate are null, unlike every entry in GetAllowancesFrom2022, and all
        /// three currency ids are 2. The method trusts europeId as passed; InitTripsAllowances
        /// supplies the key of the NationId-500 country row.
        /// </summary>
        public static TripAllowanceEntity GetEuropeDefultAllowances(int europeId)
        {
            // Every field is a literal except CountryId. AllowanceRate is 60 in currency id 2, and
            // DateFrom is a fixed date rather than the current one, so repeated runs produce
            // identical rows and the row is never added a second time once it is stored.
            return new TripAllowanceEntity
            {
                AllowanceAccomodationCurrencyId = 2,
                AllowanceAccomodationRate = null,
                AllowanceCurrencyId = 2,
                AllowanceHotelLimitationCurrencyId = 2,
                AllowanceHotelLimitationRate = null,
                AllowanceRate = 60,
                CountryId = europeId,
                DateFrom = new System.DateTime(2023, 08, 19)
            };
        }

        /// <summary>
        /// Returns 46 new entities, one per distinct CountryId, each with all six rate and currency
        /// fields set to literal values. The country and currency ids are plain integers, not
        /// looked-up keys, so they must match the dictionary rows in the database. Every entry
        /// except the first shares the same DateFrom; the CountryId 1 entry carries a later one.
        /// </summary>
        public static List<TripAllowanceEntity> GetAllowancesFrom2022()
        {
            // Each call allocates a new list and new entities. The collection initializer keeps
            // the listed order, ascending by CountryId, and GetAllDefaultAllowances keeps that
            // order at the front of its result.
            return new List<TripAllowanceEntity>
            {
                new TripAllowanceEntity {
                    // Worked example for the first entry: all three currency ids are 1, the
                    // accommodation rate is 67.50, the hotel limitation rate is 600, and
                    // AllowanceRate is 45. AllowanceRate is written without the m suffix, unlike
                    // the two decimal rates. In every entry of this list the hotel limitation is
                    // the largest of the three amounts, for example 2000 against 450 and 510 for
                    // CountryId 96.
                    AllowanceAccomodationCurrencyId = 1,
                    AllowanceAccomodationRate = 67.50m,
                    AllowanceCurrencyId = 1,
                    AllowanceHotelLimitationCurrencyId = 1,
                    AllowanceHotelLimitationRate = 600m,
                    AllowanceRate = 45,
                    CountryId = 1,
                    DateFrom = new System.DateTime(2023,01,01)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 50,
                    CountryId = 5,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 45m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 50,
                    CountryId = 7,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 29,
                    AllowanceAccomodationRate = 62.50m,
                    AllowanceCurrencyId = 29,
                    AllowanceHotelLimitationCurrencyId = 29,
                    AllowanceHotelLimitationRate = 270m,
                    AllowanceRate = 95,
                    CountryId = 10,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 32.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 150m,
                    AllowanceRate = 57,
                    CountryId = 11,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 55,
                    CountryId = 14,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 25.00m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 110m,
                    AllowanceRate = 40,
                    CountryId = 23,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 8,
                    AllowanceAccomodationRate = 325.00m,
                    AllowanceCurrencyId = 8,
                    AllowanceHotelLimitationCurrencyId = 8,
                    AllowanceHotelLimitationRate = 1430m,
                    AllowanceRate = 446,
                    CountryId = 25,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 25m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 110m,
                    AllowanceRate = 45,
                    CountryId = 28,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 180m,
                    AllowanceRate = 53,
                    CountryId = 30,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 45m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 55,
                    CountryId = 31,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 35m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 160m,
                    AllowanceRate = 50,
                    CountryId = 32,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 35m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 160m,
                    AllowanceRate = 48,
                    CountryId = 33,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 50,
                    CountryId = 34,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 32.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 150m,
                    AllowanceRate = 50,
                    CountryId = 35,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 47.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 210m,
                    AllowanceRate = 42,
                    CountryId = 36,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 37.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 70,
                    CountryId = 42,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 23.75m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 130m,
                    AllowanceRate = 50,
                    CountryId = 45,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 35m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 155m,
                    AllowanceRate = 45,
                    CountryId = 49,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 27.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 140m,
                    AllowanceRate = 50,
                    CountryId = 57,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 10,
                    AllowanceAccomodationRate = 50m,
                    AllowanceCurrencyId = 10,
                    AllowanceHotelLimitationCurrencyId = 10,
                    AllowanceHotelLimitationRate = 220m,
                    AllowanceRate = 88,
                    CountryId = 62,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 37.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 150m,
                    AllowanceRate = 45,
                    CountryId = 63,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 55,
                    CountryId = 64,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 31.25m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 138m,
                    AllowanceRate = 43,
                    CountryId = 66,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 37,
                    AllowanceAccomodationRate = 35m,
                    AllowanceCurrencyId = 37,
                    AllowanceHotelLimitationCurrencyId = 37,
                    AllowanceHotelLimitationRate = 154m,
                    AllowanceRate = 58,
                    CountryId = 70,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 21.25m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 94m,
                    AllowanceRate = 45,
                    CountryId = 71,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 45m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 55,
                    CountryId = 72,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 35m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 154m,
                    AllowanceRate = 45,
                    CountryId = 73,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 37.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 170m,
                    AllowanceRate = 49,
                    CountryId = 74,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 15,
                    AllowanceAccomodationRate = 375m,
                    AllowanceCurrencyId = 15,
                    AllowanceHotelLimitationCurrencyId = 15,
                    AllowanceHotelLimitationRate = 1650m,
                    AllowanceRate = 496,
                    CountryId = 76,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 37.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 200m,
                    AllowanceRate = 70,
                    CountryId = 80,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 30m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 150m,
                    AllowanceRate = 49,
                    CountryId = 83,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 25m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 110m,
                    AllowanceRate = 42,
                    CountryId = 87,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 43.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 192m,
                    AllowanceRate = 53,
                    CountryId = 88,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 25m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 110m,
                    AllowanceRate = 40,
                    CountryId = 89,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 37,
                    AllowanceAccomodationRate = 57.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 230m,
                    AllowanceRate = 56,
                    CountryId = 90,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 30m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 132m,
                    AllowanceRate = 47,
                    CountryId = 91,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 32.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 143m,
                    AllowanceRate = 45,
                    CountryId = 92,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 10,
                    AllowanceAccomodationRate = 50m,
                    AllowanceCurrencyId = 10,
                    AllowanceHotelLimitationCurrencyId = 10,
                    AllowanceHotelLimitationRate = 220m,
                    AllowanceRate = 88,
                    CountryId = 95,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 19,
                    AllowanceAccomodationRate = 450m,
                    AllowanceCurrencyId = 19,
                    AllowanceHotelLimitationCurrencyId = 19,
                    AllowanceHotelLimitationRate = 2000m,
                    AllowanceRate = 510,
                    CountryId = 96,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 37,
                    AllowanceAccomodationRate = 43.25m,
                    AllowanceCurrencyId = 37,
                    AllowanceHotelLimitationCurrencyId = 37,
                    AllowanceHotelLimitationRate = 185m,
                    AllowanceRate = 53,
                    CountryId = 101,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 32.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 143m,
                    AllowanceRate = 44,
                    CountryId = 107,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 22,
                    AllowanceAccomodationRate = 50m,
                    AllowanceCurrencyId = 22,
                    AllowanceHotelLimitationCurrencyId = 22,
                    AllowanceHotelLimitationRate = 220m,
                    AllowanceRate = 45,
                    CountryId = 108,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 37,
                    AllowanceAccomodationRate = 40m,
                    AllowanceCurrencyId = 37,
                    AllowanceHotelLimitationCurrencyId = 37,
                    AllowanceHotelLimitationRate = 160m,
                    AllowanceRate = 53,
                    CountryId = 109,
                    DateFrom = new System.DateTime(2022,11,29)},
                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 43.50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 192m,
                    AllowanceRate = 53,
                    CountryId = 110,
                    DateFrom = new System.DateTime(2022,11,29)},

                new TripAllowanceEntity {
                    AllowanceAccomodationCurrencyId = 2,
                    AllowanceAccomodationRate = 50m,
                    AllowanceCurrencyId = 2,
                    AllowanceHotelLimitationCurrencyId = 2,
                    AllowanceHotelLimitationRate = 220m,
                    AllowanceRate = 43,
                    CountryId = 113,
                    DateFrom = new System.DateTime(2022,11,29)}
            };
        }
    }
}
