/*
 * Reads and writes minimal country rate configurations through one injected unit of work. The data
 * is configuration rows that are either tied to a country or domestic (no CountryId), and each row
 * owns collections of values, allowances, accommodations and country additions. The query helpers
 * each project one flag or date from the row that matches a country. The loaders find a row, fetch
 * its child collections in separate queries keyed by the row id, attach them to the entity and
 * convert it to a business object. The Update overloads go the other way: convert, load the stored
 * row with its collections, reconcile them, then call StoreInMemoryChanges last.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Exceptions;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Each public method wraps its work in a using block around SetNoTracking(), so the returned
    /// scope is disposed when the method returns or throws. The injected unit of work is the only
    /// state the methods share.
    /// </summary>
    public class MinimalCountryRateConfigurationStorage
    {
        /// <summary>
        /// Every repository used below comes from this instance. It is readonly, so it is never
        /// replaced after construction.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Stores the unit of work exactly as given. Nothing in this class disposes it, so the
        /// caller keeps ownership of its lifetime.
        /// </summary>
        public MinimalCountryRateConfigurationStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// True when at least one configuration row has the country's Id. There is no null guard,
        /// so the country must not be null. A country with two rows still gives true, because Any
        /// stops at the first match.
        /// </summary>
        public bool IsMinimalRateSetForCountry(Country country)
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Any(x => x.CountryId == country.Id);
            }
        }

        public bool IsAnyCalculateAmountsSet()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Domestic rows (CountryId null) are excluded, so only a country-bound row with
                // CalculateAmountsForCountry set makes this true. With no rows at all, Any yields
                // false.
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Any(x => x.CountryId != null && x.CalculateAmountsForCountry);
            }
        }
        /// <summary>
        /// Projects the flag of the first row whose CountryId equals the country's Id. The
        /// projection is a bool, so FirstOrDefault gives false when no row matches, which is the
        /// same answer as a row whose flag is off. A null country returns false before any query
        /// runs.
        /// </summary>
        public bool IsCalculateAmountsForCountrySet(Country country)
        {
            if (country == null) return false;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x=> x.CountryId == country.Id).Select(x => x.CalculateAmountsForCountry).FirstOrDefault();
            }
        }
        /// <summary>
        /// Returns null for a null country. Otherwise it returns the CalculationStartDate of the
        /// first row matching the country's Id, and FirstOrDefault's default for that projection
        /// when no row matches.
        /// </summary>
        public DateTime? GetCalculationStartDate(Country country)
        {
            if (country == null) return null;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == country.Id).Select(x => x.CalculationStartDate).FirstOrDefault();
            }
        }

        /// <summary>
        /// Country is loaded with each row so the x.Country != null filter and the converter can
        /// read it, which drops domestic rows. The first ToList materializes the rows, so
        /// ConvertToBusinessObject runs on loaded entities rather than being part of the query.
        /// </summary>
        public List<MinimalCountryRateConfiguration> GetConfigurationsWithCalculateAmountsSet()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Country).GetAll().Where(x => x.Country != null && x.CalculateAmountsForCountry).ToList()
                    .Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        /// <summary>
        /// Same path as GetConfigurationsWithCalculateAmountsSet without the flag filter: every row
        /// with a country, with Country.Currency loaded as well. Domestic rows never appear in the
        /// result.
        /// </summary>
        public List<MinimalCountryRateConfiguration> GetAllForeignConfigurations()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Country).IncludeRelation(x=> x.Country.Currency).GetAll().Where(x => x.Country != null).ToList()
                    .Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        /// <summary>
        /// Same lookup shape as IsCalculateAmountsForCountrySet but projects PrintCalculatedHours.
        /// It gives false for a null country and for a country that has no row.
        /// </summary>
        public bool IsPrintCalculatedHoursSet(Country country)
        {
            if (country == null) return false;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == country.Id).Select(x => x.PrintCalculatedHours).FirstOrDefault();
            }
        }
        /// <summary>
        /// Returns CountryDictionaryEntityId values, not configuration ids or Country ids. Example:
        /// rows {CountryId 3, print on}, {CountryId null, print on} and {CountryId 5, print off}
        /// yield one entry, the dictionary id of country 3. The list is not deduplicated, so two
        /// printing rows for one country give its id twice.
        /// </summary>
        public List<int> GetPrintableCountries()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The CountryId != null test keeps domestic rows out, because they have no Country
                // to read CountryDictionaryEntityId from in the Select.
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.PrintCalculatedHours == true && x.CountryId != null)
                    .Select(x => x.Country.CountryDictionaryEntityId).ToList();
            }
        }
        /// <summary>
        /// Projects the matching row's IncludeBounsFromContract flag. A null country, or a country
        /// with no row, gives false.
        /// </summary>
        public bool IsIncludeBonusFromContractSet(Country country)
        {
            if (country == null) return false;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == country.Id).Select(x => x.IncludeBounsFromContract).FirstOrDefault();
            }
        }
        /// <summary>
        /// Same lookup for IncludeEuWorkAddition. It gives false for a null country and when no row
        /// matches.
        /// </summary>
        public bool IsIncludeEuWorkAdditionSet(Country country)
        {
            if (country == null) return false;
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == country.Id).Select(x => x.IncludeEuWorkAddition).FirstOrDefault();
            }
        }
        /// <summary>
        /// Loader for any country, taking a Country rather than a fixed nation code. It attaches
        /// values, allowances and accommodations but not country additions. It returns null instead
        /// of throwing when the country has no row. The country's Id is read inside the query, so
        /// the argument must not be null.
        /// </summary>
        public MinimalCountryRateConfiguration LoadAllForeignRatesConfigurationForCountry(Country country)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Country and Country.Currency are loaded with the row so ConvertToBusinessObject
                // can read them. FirstOrDefault takes one row if several share the country.
                var configuration = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf=> conf.Country.Currency)
                    .GetAll().FirstOrDefault(x => x.CountryId == country.Id);

                // A missing row yields null here, whereas the per-country loaders below throw
                // ConfigurationException. Returning at this point also skips the three child
                // queries.
                if (configuration == null) return null;

                // Each child query matches MinimalCountryRateConfigurationEntityId to the chosen
                // row's id and loads that child's currency relation. The lists are assigned onto
                // the entity before conversion, so the converter sees only what is attached here.
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf=>conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Allowances are read with AllowanceCurrency, using the same row-id filter as the
                // values.
                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Accommodations are read with AccomodationCurrency. After this assignment the
                // entity holds all three collections used by the conversion below.
                configuration.MinimalAccomodations = _unitOfWork.MinimalCountryRateConfigurationAccomodations
                    .IncludeRelation(conf => conf.AccomodationCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Conversion runs inside the no-tracking scope, after all three collections are
                // attached.
                return configuration.ConvertToBusinessObject();
            }
        }
        /// <summary>
        /// France is located by NationalityCodesConverter.FranceCountryCode, so the caller passes
        /// no Country. The result carries country additions in place of accommodations.
        /// </summary>
        public MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, DriverContractEntity.FranceDriverQualificationsType> LoadFranceRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Country is loaded so the NationId filter and the converter can read it. ToList
                // materializes every match so the count can be checked before one row is chosen.
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.FranceCountryCode).ToList();//france nation id

                // A missing French row is treated as a configuration error: ConfigurationException
                // is thrown and no child queries run.
                if(configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla francuskiej stawki minimalnej");
                }
                // If several rows carry the French nation code, the first one returned is used and
                // the rest are ignored. For example, with a Count of 2, only configurations[0]
                // gets collections attached.
                var configuration = configurations.First();
                // Values are loaded with RateCurrency for the chosen row only, using the same id
                // filter as every child query in this class.
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Country additions are read with AdditionCurrency. France, Belgium and Denmark
                // are the loaders that attach them, and none of those three loads accommodations.
                configuration.CountryAdditions = _unitOfWork.MinimalCountryRateCountryAdditions
                    .IncludeRelation(conf => conf.AdditionCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // ConvertToFranchBusinessObject builds the qualification-typed result from the
                // entity and the three collections just attached.
                return configuration.ConvertToFranchBusinessObject();
            }
        }
        /// <summary>
        /// Austria follows the France path but attaches accommodations instead of country
        /// additions. Its result is typed by both qualification and DriverWorkYearsPeriods.
        /// </summary>
        public MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, DriverContractEntity.AustriaDriverQualificationsType, DriverWorkYearsPeriods> LoadAustriaRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.AustriaCountryCode).ToList();//Austria nation id

                if (configurations.Count == 0)
                {
                    // No Austrian row means ConfigurationException, thrown before any collection
                    // is queried.
                    throw new ConfigurationException("Brak konfiguracji dla Austrii stawki minimalnej");
                }
                // With several Austrian rows, the first returned one is the one completed and
                // converted.
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Austria and Finland are the per-country loaders that attach accommodations, each
                // with AccomodationCurrency.
                configuration.MinimalAccomodations = _unitOfWork.MinimalCountryRateConfigurationAccomodations
                    .IncludeRelation(conf => conf.AccomodationCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToAustriaBusinessObject();
            }
        }
        /// <summary>
        /// Belgium attaches the same three collections as France: values, allowances and country
        /// additions.
        /// </summary>
        public MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, DriverContractEntity.BelgiumDriverQualificationsType> LoadBelgiumRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.BelgiumCountryCode).ToList();//Belgium nation id

                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla Belgii stawki minimalnej");
                }
                // The first Belgian row is used when more than one matches the nation code.
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.CountryAdditions = _unitOfWork.MinimalCountryRateCountryAdditions
                    .IncludeRelation(conf => conf.AdditionCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToBelgiumBusinessObject();
            }
        }
        /// <summary>
        /// Denmark matches Belgium step for step, apart from the nation code, the exception message
        /// and the converter called at the end.
        /// </summary>
        public MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DriverContractEntity.DenmarkDriverQualificationsType> LoadDenmarkRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.DenmarkCountryCode).ToList();//Denmark nation id

                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla Danii stawki minimalnej");
                }
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.CountryAdditions = _unitOfWork.MinimalCountryRateCountryAdditions
                    .IncludeRelation(conf => conf.AdditionCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToDenmarkBusinessObject();
            }
        }
        /// <summary>
        /// Italy attaches only values and allowances. No accommodations or country additions are
        /// read, so the converter receives neither.
        /// </summary>
        public MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, DriverContractEntity.ItalyDriverQualificationsType> LoadItalyRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.ItalyCountryCode).ToList();//Italy nation id

                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla Włoch stawki minimalnej");
                }
                // The first Italian row is completed. Its allowance and value lists come from
                // queries filtered by that row's id.
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToItalyBusinessObject();
            }
        }
        /// <summary>
        /// Sweden attaches values and allowances only. Its result is typed by
        /// SwedenDriverWorkYearsPeriods rather than by a qualification enum.
        /// </summary>
        public MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, SwedenDriverWorkYearsPeriods> LoadSwedenRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.SwedenCountryCode).ToList();//Sweden nation id

                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla Szwecji stawki minimalnej");
                }
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToSwedenBusinessObject();
            }
        }
        /// <summary>
        /// Luxembourg attaches values and allowances only, the same collections as Italy.
        /// </summary>
        public MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, DriverContractEntity.LuxembourgDriverQualificationsType> LoadLuxembourgRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.LuxembourgCountryCode).ToList();//Luxembourg nation id

                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla Luksemburga stawki minimalnej");
                }
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToLuxembourgBusinessObject();
            }
        }
        /// <summary>
        /// Finland has the same result shape as Austria and attaches the same three collections,
        /// located by FinlandCountryCode.
        /// </summary>
        public MinimalRateWithQualificationsAndYearsConfiguration<MinimalFinlandRateConfigurationValue, DriverContractEntity.FinlandDriverQualificationsType, DriverWorkYearsPeriods> LoadFinlandRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations
                    .IncludeRelation(conf => conf.Country)
                    .IncludeRelation(conf => conf.Country.Currency)
                    .GetAll().Where(x => x.Country.NationId == NationalityCodesConverter.FinlandCountryCode).ToList();//Finland nation id

                if (configurations.Count == 0)
                {
                    // A missing Finnish row throws ConfigurationException before the collection
                    // queries.
                    throw new ConfigurationException("Brak konfiguracji dla Finlandii stawki minimalnej");
                }
                var configuration = configurations.First();
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues
                    .IncludeRelation(conf => conf.RateCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                // Finland loads values, allowances and accommodations; its business object also
                // carries qualifications and work years.
                configuration.MinimalAllowances = _unitOfWork.MinimalCountryRateConfigurationAllowances
                    .IncludeRelation(conf => conf.AllowanceCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                configuration.MinimalAccomodations = _unitOfWork.MinimalCountryRateConfigurationAccomodations
                    .IncludeRelation(conf => conf.AccomodationCurrency)
                    .GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToFinlandBusinessObject();
            }
        }
        /// <summary>
        /// Domestic loader: unlike the per-country loaders, it loads no Country or currency
        /// relations and attaches only the values collection.
        /// </summary>
        public MinimalPolishRateConfiguration LoadPolishRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // A null CountryId marks the domestic configuration; every foreign configuration
                // has a country. Rows using the hourly exchange type belong to the hourly
                // configuration and are skipped. If several remaining rows have no country, the
                // first one returned is used.
                var configurations = _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == null
                && x.ExchangeRateType != MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour).ToList();
                // With no non-hourly domestic row, ConfigurationException is thrown.
                if (configurations.Count == 0)
                {
                    throw new ConfigurationException("Brak konfiguracji dla polskiej stawki minimalnej");
                }
                var configuration = configurations.First();

                // Values are read without RateCurrency, filtered by the chosen row's id.
                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues.GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToPolishBusinessObject();
            }
        }
        /// <summary>
        /// Hourly counterpart of LoadPolishRatesConfiguration: the same domestic filter, but it
        /// keeps only rows whose ExchangeRateType is PerHour.
        /// </summary>
        public MinimalPolishHourRateConfiguration LoadPolishHourRatesConfiguration()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configurations = _unitOfWork.MinimalCountryRateConfigurations.GetAll().Where(x => x.CountryId == null
                && x.ExchangeRateType == MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour ).ToList();
                // Having no hourly row is not an error here. A default-constructed
                // MinimalPolishHourRateConfiguration is returned, where
                // LoadPolishRatesConfiguration throws.
                if (configurations.Count == 0)
                {
                    return new MinimalPolishHourRateConfiguration();
                }
                // If several domestic PerHour rows exist, the first returned one is used.
                var configuration = configurations.First();

                configuration.Values = _unitOfWork.MinimalCountryRateConfigurationValues.GetAll().Where(conf => conf.MinimalCountryRateConfigurationEntityId ==
                        configuration.MinimalCountryRateConfigurationEntityId).ToList();

                return configuration.ConvertToPolishHourBusinessObject();
            }
        }

        /// <summary>
        /// Saves a country configuration that has values, allowances and accommodations. First
        /// throws when no stored row has conf.ConfigurationId, and in that case nothing is written,
        /// because the exception comes before any repository call.
        /// </summary>
        public void Update(MinimalCountryRateConfiguration conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The incoming business object is converted first, so its collections can be
                // compared entity-to-entity with the stored ones.
                var newConf = conf.ConvertToEntity();
                // Values, allowances and accommodations are the relations requested here, and
                // exactly those three collections are passed to SynchronizeCollection below.
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .IncludeRelation(x => x.MinimalAccomodations).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                // The row's own fields are passed from newConf onto current before its child
                // collections are reconciled.
                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                // Each SynchronizeCollection call gets the incoming list, the stored list and a
                // key selector that pairs items by their entity id.
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAccomodations.SynchronizeCollection(newConf.MinimalAccomodations, current.MinimalAccomodations, x => x.MinimalCountryRateConfigurationAccomodationEntityId);
                // Called once, after the row and every collection have been handed to their
                // repositories.
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// France update: includes and synchronizes country additions in place of accommodations,
        /// matching what LoadFranceRatesConfiguration attaches.
        /// </summary>
        public void Update(MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, DriverContractEntity.FranceDriverQualificationsType> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .IncludeRelation(x=> x.CountryAdditions).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                // Country additions are paired by
                // MinimalCountryRateConfigurationCountryAdditionEntityId.
                _unitOfWork.MinimalCountryRateCountryAdditions.SynchronizeCollection(newConf.CountryAdditions, current.CountryAdditions, x => x.MinimalCountryRateConfigurationCountryAdditionEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// One overload covers the qualification-and-years result type returned by
        /// LoadAustriaRatesConfiguration and LoadFinlandRatesConfiguration. The constraints require
        /// each value to carry both a qualification enum and a work-years enum.
        /// </summary>
        public void Update<T, TQualification, TWorkYears>(MinimalRateWithQualificationsAndYearsConfiguration<T, TQualification, TWorkYears> conf)
            where T : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<TQualification>, IMinimalRateWithDriverYearsConfigurationValue<TWorkYears>
            where TQualification : Enum
            where TWorkYears : Enum
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                // Accommodations are included and synchronized, matching the collections those two
                // loaders attach.
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .IncludeRelation(x => x.MinimalAccomodations).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAccomodations.SynchronizeCollection(newConf.MinimalAccomodations, current.MinimalAccomodations, x => x.MinimalCountryRateConfigurationAccomodationEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// Belgium update: loads and synchronizes the values and allowances of the row with
        /// conf.ConfigurationId, then stores the changes.
        /// </summary>
        public void Update(MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, DriverContractEntity.BelgiumDriverQualificationsType> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// Denmark update: the same steps as the Belgium overload, over values and allowances.
        /// </summary>
        public void Update(MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DriverContractEntity.DenmarkDriverQualificationsType> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// Luxembourg update: applies the row fields, then reconciles values and allowances,
        /// matching the collections its loader attaches.
        /// </summary>
        public void Update(MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, DriverContractEntity.LuxembourgDriverQualificationsType> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        /// <summary>
        /// Italy update: applies the row fields, then reconciles values and allowances, matching
        /// LoadItalyRatesConfiguration.
        /// </summary>
        public void Update(MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, DriverContractEntity.ItalyDriverQualificationsType> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).IncludeRelation(x => x.MinimalAllowances)
                    .GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
        public void Update(MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, SwedenDriverWorkYearsPeriods> conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                // Allowances are loaded with the entity, and both values and allowances are
                // synchronized below.
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values)
                    .IncludeRelation(x=> x.MinimalAllowances).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.MinimalCountryRateConfigurationAllowances.SynchronizeCollection(newConf.MinimalAllowances, current.MinimalAllowances, x => x.MinimalCountryRateConfigurationAllowanceEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }

        /// <summary>
        /// Domestic update: applies the row's fields, then reconciles only the values collection,
        /// the one LoadPolishRatesConfiguration attaches. First throws when the id matches no
        /// stored row.
        /// </summary>
        public void Update(MinimalPolishRateConfiguration conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurations.UpdateOriginalEntity(current, newConf);
                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }

        /// <summary>
        /// Hourly update: loads the stored row with Values and passes that collection and the
        /// converted one to SynchronizeCollection, then stores the changes. First throws when
        /// conf.ConfigurationId matches no row.
        /// </summary>
        public void Update(MinimalPolishHourRateConfiguration conf)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var newConf = conf.ConvertToEntity();
                var current = _unitOfWork.MinimalCountryRateConfigurations.IncludeRelation(x => x.Values).GetAll().First(x => x.MinimalCountryRateConfigurationEntityId == conf.ConfigurationId);

                _unitOfWork.MinimalCountryRateConfigurationValues.SynchronizeCollection(newConf.Values, current.Values, x => x.MinimalCountryRateConfigurationValuesEntityId);
                _unitOfWork.StoreInMemoryChanges();
            }
        }
    }
}
