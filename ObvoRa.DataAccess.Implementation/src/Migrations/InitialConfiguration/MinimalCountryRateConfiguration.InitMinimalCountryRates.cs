/*
 * Seeds the minimal country rate configuration tables through the class's shared `_context`, and
 * can be run repeatedly because every insert sits behind an existence check. It first resolves
 * country dictionary rows by `NationId`, then adds one configuration per country, keyed by that
 * row's `CountryDictionaryEntityId`. It then attaches German allowance and accommodation rows, a
 * country-less per-hour configuration, and the 2018 Austrian value sets. Order matters: Germany's
 * and Austria's configurations must already be stored before the blocks that read them back and
 * add children to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using System.Data.Entity.Migrations;
using System.Data.Entity;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Saves after almost every guarded step, so each block commits on its own. If a later step
        /// throws, the rows from earlier steps stay in the database, and the next run adds only
        /// what is still missing.
        /// </summary>
        public void InitMinimalCountryRates()
        {
            // `First` throws `InvalidOperationException` when no country has the given `NationId`.
            // Because all lookups run before any insert, a dictionary missing even one of these
            // countries aborts the method before anything is written. Lookups use `NationId`, but
            // the configuration rows below store `CountryDictionaryEntityId`.
            var austria = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 1);
            var france = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 17);
            var germany = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 13);
            var holland = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 38);
            var norway = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 37);

            // Every lookup is a separate query. These entities are used only for their
            // `CountryDictionaryEntityId` in the guards and factory calls below.
            var italy = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 26);
            var luxembourg = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 30);

            var belgium = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 6);

            var finland = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 18);
            var denmark = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 14);

            var bulgaria = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 7);
            var croatia = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 25);
            var cyprus = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 11);
            var czechRepublic = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 12);
            var estonia = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 16);
            var greece = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 23);
            var hungary = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 24);
            var irland = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 27);
            var latvia = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 32);
            var lithuania = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 31);
            var malta = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 33);
            var portugal = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 39);
            var romania = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 41);
            var slovakia = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 45);
            var slovenia = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 46);
            var spain = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 15);
            var sweden = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 44);
            var unitedKingdom = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 21);

            // Switzerland is resolved here, but its configuration comes from the generic default
            // factory further down, not from a country-specific one.
            var switzerland = _context.Set<CountryDictionaryEntity>().First(x => x.NationId == 10);

            // This guard tests whether the whole table is empty, not whether each of the three
            // rows exists. If any configuration is already present, none of the three is re-added,
            // even if one of them is missing. `GetPolandConfiguration` takes no country id, unlike
            // the other factories.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any())
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetPolandConfiguration());
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetGermanyConfiguration(germany.CountryDictionaryEntityId));
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetNorwayConfiguration(norway.CountryDictionaryEntityId));
                // One `SaveChanges` call commits the three rows together, so they appear or fail
                // as a group.
                _context.SaveChanges();
            }


            // Bulgaria receives the generic default configuration rather than a dedicated one. The
            // guard matches on `CountryId`, so a second run finds the row and skips the insert.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == bulgaria.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetDefaultConfiguration(bulgaria.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            // The blocks from here to France all follow the same pattern: check for a row with
            // this country's id, add it from the country's factory, then save at once. Saving at
            // once means a row added in one block is visible to the next block's query.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == croatia.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetCroatiaConfiguration(croatia.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == cyprus.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetCyprusConfiguration(cyprus.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == czechRepublic.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetCzechRepublicConfiguration(czechRepublic.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == estonia.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetEstoniaConfiguration(estonia.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == greece.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetGreeceConfiguration(greece.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == hungary.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetHungaryConfiguration(hungary.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == irland.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetIrlandConfiguration(irland.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == latvia.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetLatviaConfiguration(latvia.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == lithuania.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetLithuaniaConfiguration(lithuania.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == malta.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetMaltaConfiguration(malta.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == portugal.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetPortugalConfiguration(portugal.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == romania.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetRomaniaConfiguration(romania.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == slovakia.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetSlovakiaConfiguration(slovakia.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == slovenia.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetSloveniaConfiguration(slovenia.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == spain.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetSpainConfiguration(spain.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == sweden.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetSwedenConfiguration(sweden.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            // The same default factory used for Bulgaria supplies Switzerland's row.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == switzerland.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetDefaultConfiguration(switzerland.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == france.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetFranceConfiguration(france.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            // Matches through the `Country` navigation property rather than `CountryId`. The
            // result is null when Germany's configuration was never created, for example because
            // the table was not empty when the first block ran. In that case both German child
            // blocks below are skipped.
            var germanyConfiguration = _context.Set<MinimalCountryRateConfigurationEntity>().FirstOrDefault(x => x.Country.CountryDictionaryEntityId == germany.CountryDictionaryEntityId);
            if (germanyConfiguration != null)
            {
                // Allowances are seeded only when Germany's configuration has no allowance rows at
                // all. The base set and the January 2020 row are added and saved together. If any
                // allowance row already exists, neither is added, so the 2020 row cannot be added
                // by this code on its own later.
                if (!_context.Set<MinimalCountryRateConfigurationAllowanceEntity>().Any(x => x.MinimalCountryRateConfigurationEntityId == germanyConfiguration.MinimalCountryRateConfigurationEntityId))
                {
                    // Both calls receive the stored configuration's key, which exists only after
                    // the earlier `SaveChanges` assigned it.
                    _context.Set<MinimalCountryRateConfigurationAllowanceEntity>().AddRange(GetGermanyAllowanceConfiguration(germanyConfiguration.MinimalCountryRateConfigurationEntityId));
                    _context.Set<MinimalCountryRateConfigurationAllowanceEntity>().Add(GetGermanyAllowanceForJanuary2020(germanyConfiguration.MinimalCountryRateConfigurationEntityId));
                    _context.SaveChanges();
                }
            }

            // Same rule as for allowances: the base accommodation set and the January 2020 row are
            // added together, and only when Germany has no accommodation rows yet.
            if (germanyConfiguration != null)
            {
                if (!_context.Set<MinimalCountryRateConfigurationAccomodationEntity>().Any(x => x.MinimalCountryRateConfigurationEntityId == germanyConfiguration.MinimalCountryRateConfigurationEntityId))
                {
                    _context.Set<MinimalCountryRateConfigurationAccomodationEntity>().AddRange(GetGermanyAccommodationConfiguration(germanyConfiguration.MinimalCountryRateConfigurationEntityId));
                    _context.Set<MinimalCountryRateConfigurationAccomodationEntity>().Add(GetGermanyAccommodationForJanuary2020(germanyConfiguration.MinimalCountryRateConfigurationEntityId));
                    _context.SaveChanges();
                }
            }

            // Looks for a configuration with no country and the `PerHour` exchange rate type.
            // Comparing `FirstOrDefault` with null gives the same answer as `Any` here. This row
            // is recognised by its type, so it does not clash with the all-or-nothing check at the
            // top.
            if (_context.Set<MinimalCountryRateConfigurationEntity>().FirstOrDefault(x => x.CountryId == null && x.ExchangeRateType == MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour) == null)
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetPolandHourConfiguration());
                _context.SaveChanges();
            }

            // Austria's configuration must be saved here, before the 2018 blocks below. Otherwise
            // their query finds nothing on the same run, and the rates would only be added on a
            // later run.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == austria.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetAustriaConfiguration(austria.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            // Same per-country guard pattern as above. These countries are created after the
            // German and per-hour steps, but none of them depends on those steps.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == holland.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetHollandConfiguration(holland.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == italy.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetItalyConfiguration(italy.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == luxembourg.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetLuxembourgConfiguration(luxembourg.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == belgium.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetBelgiumConfiguration(belgium.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == denmark.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetDenmarkConfiguration(denmark.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == unitedKingdom.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetUnitedKingdomConfiguration(unitedKingdom.CountryDictionaryEntityId));
                _context.SaveChanges();
            }

            // Start date shared by all nine Austrian value sets. Each block below treats a pair of
            // this date and one `DriverQualifications` code as the marker that its set already
            // exists.
            var newRatesDateFrom = new DateTime(2018, 1, 1);

            // `Include` loads `Values` eagerly, so the in-memory `Any` checks below see the rows
            // already stored. The entity is loaded once and reused by every block. As a result,
            // values appended by an earlier block are already in `Values` when later blocks test
            // it.
            var austriaConfiguration = _context.Set<MinimalCountryRateConfigurationEntity>().Include(x => x.Values)
                .FirstOrDefault(x => x.CountryId == austria.CountryDictionaryEntityId);
            // Skips when a value dated 2018-01-01 with qualification 9 is present. The guard tests
            // only that one date and code, so it holds only if the rows returned by the following
            // factory carry them. For example, a stored row with `DateFrom` 2018-01-01 and code 9
            // makes this block a no-op.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 9))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndVehiclesTo3Comma5Standard());
                // `AddOrUpdate` is the Entity Framework migrations extension that inserts or
                // updates by key. The configuration is already tracked, so the new entries
                // appended to `Values` are written by the `SaveChanges` that follows.
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Same pattern for code 10. Each block saves separately, so a failure in a later set
            // leaves the earlier sets stored, and the next run resumes with the missing codes.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 10))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Below3Axis());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 11. Like every block here it also requires `austriaConfiguration` to be
            // non-null, so all nine sets are skipped together if Austria has no configuration.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 11))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Abov3Axis());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // The codes jump from 11 to 23. The guards compare only against the literal codes
            // written here, so changing a code means changing both the guard and the rows its
            // factory returns.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 23))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndVehicleCombination());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 24, guarded like the others by the shared 2018 date.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 24))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndDangerousGoods());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 25. Because `Values` is updated in memory, a second check for the same code
            // within one run would also see this block's additions.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 25))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndEmployeesWithSpecialistQualifications());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 26. The `AddOrUpdate` call is repeated in each block, so each set can be saved
            // without depending on the blocks around it.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 26))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Below3Axis());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 27, the same date-and-code guard.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 27))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Abov3Axis());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 28.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 28))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehicleCombination());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Code 29, the last Austrian set. Once this is saved, all nine markers exist, and
            // later runs skip every block.
            if (austriaConfiguration != null && !austriaConfiguration.Values.Any(x => x.DateFrom == newRatesDateFrom && x.DriverQualifications == 29))
            {
                austriaConfiguration.Values.AddRange(GetAustriaRatesForJanuary2018AndTankDriver());
                _context.Set<MinimalCountryRateConfigurationEntity>().AddOrUpdate(austriaConfiguration);
                _context.SaveChanges();
            }

            // Finland is handled last and depends on no step before it except the country lookup
            // at the top.
            if (!_context.Set<MinimalCountryRateConfigurationEntity>().Any(x => x.CountryId == finland.CountryDictionaryEntityId))
            {
                _context.Set<MinimalCountryRateConfigurationEntity>().Add(GetFinlandConfiguration(finland.CountryDictionaryEntityId));
                _context.SaveChanges();
            }
        }
    }
}
