/*
 * Chooses and builds the amounts calculator for a country worked in during a timesheet part.
 * GetCalculator first asks storage whether amounts calculation is switched on for the country. It
 * then maps the country's NationId to the shared minimal-rate calculator, to one of several
 * country-specific calculators, or to null. The constructor's dependencies are passed unchanged
 * into every calculator. The minimal-rate configuration model is built and refreshed once in the
 * constructor and shared by all minimal-rate calculators this factory returns.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Configuration;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Violation;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetForeignCountryWorkAmountsCalculatorFactory
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IViolationRetriever violationRetriever;
        private readonly IModelCreator _modelCreator;
        private readonly ICountriesDictionary _countriesDictionary;
        /// <summary>
        /// A single instance, created in the constructor and reused by every minimal-rate
        /// calculator, which only reads it.
        /// </summary>
        private readonly MinimalCountryRateConfigurationModel _minimalCountryRateConfigurationModel;

        public TimesheetForeignCountryWorkAmountsCalculatorFactory(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, IDriverContractReaderModel contractReader, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base()
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _contractReader = contractReader;
            _countriesDictionary = countriesDictionary;
            this.violationRetriever = violationRetriever;

            // RefreshModel runs once, here, before any calculator exists. Calculators created
            // later use the state loaded at this point and, in the code shown, never refresh it
            // themselves.
            _minimalCountryRateConfigurationModel = new MinimalCountryRateConfigurationModel(_unitOfWorkFactory);
            _minimalCountryRateConfigurationModel.RefreshModel();
        }

        public ITimesheetForeignCountryWorkAmountsCalculator GetCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod)
        {
            // When the storage flag is off, null is returned before any NationId test, so even
            // listed countries get no calculator. Callers must handle a null result.
            if (!IsCalculateAmountsForCountrySet(country)) return null;

            // Every country in this list shares the generic calculator, whose rates and currency
            // come from its minimal rate configuration entries.
            if (   country.NationId == NationalityCodesConverter.GermanyCountryCode
                || country.NationId == NationalityCodesConverter.HollandCountryCode
                || country.NationId == NationalityCodesConverter.NorwayCountryCode
                || country.NationId == NationalityCodesConverter.CroatiaCountryCode
                || country.NationId == NationalityCodesConverter.CyprusCountryCode
                || country.NationId == NationalityCodesConverter.CzechRepublicCountryCode
                || country.NationId == NationalityCodesConverter.EstoniaCountryCode
                || country.NationId == NationalityCodesConverter.GreeceCountryCode
                || country.NationId == NationalityCodesConverter.HungaryCountryCode
                || country.NationId == NationalityCodesConverter.IrlandCountryCode
                || country.NationId == NationalityCodesConverter.LatviaCountryCode
                || country.NationId == NationalityCodesConverter.LithuaniaCountryCode
                || country.NationId == NationalityCodesConverter.MaltaCountryCode
                || country.NationId == NationalityCodesConverter.PortugalCountryCode
                || country.NationId == NationalityCodesConverter.RomaniaCountryCode
                || country.NationId == NationalityCodesConverter.SlovakiaCountryCode
                || country.NationId == NationalityCodesConverter.SloveniaCountryCode
                || country.NationId == NationalityCodesConverter.SpainCountryCode
                || country.NationId == NationalityCodesConverter.SwitzerlandCountryCode
                || country.NationId == NationalityCodesConverter.UnitedKingdomCountryCode
                || country.NationId == NationalityCodesConverter.BulgariaCountryCode
                )
            {
                return new TimesheetForeignCountryWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _minimalCountryRateConfigurationModel, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);
            }

            // These countries each get their own calculator class. Unlike the generic one, these
            // classes receive no minimal rate configuration model.
            if (country.NationId == NationalityCodesConverter.DenmarkCountryCode) return new TimesheetDenmarkWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);
            
            if (country.NationId == NationalityCodesConverter.FranceCountryCode) return new TimesheetFranceWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);
            
            if (country.NationId == NationalityCodesConverter.AustriaCountryCode) return new TimesheetAustriaWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);

            if (country.NationId == NationalityCodesConverter.LuxembourgCountryCode) return new TimesheetLuxembourgWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);

            if (country.NationId == NationalityCodesConverter.ItalyCountryCode) return new TimesheetItalyWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);

            if (country.NationId == NationalityCodesConverter.BelgiumCountryCode) return new TimesheetBelgiumWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);
            
            if (country.NationId == NationalityCodesConverter.FinlandCountryCode) return new TimesheetFinlandWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);

            if (country.NationId == NationalityCodesConverter.SwedenCountryCode) return new TimesheetSwedenWorkAmountsCalculator(country, timesheetPart, localAmounts, activitiesInPeriod, _unitOfWorkFactory, _contractReader, _modelCreator, violationRetriever, _countriesDictionary);

            // A country whose flag is set but whose NationId matches no branch also yields null.
            // The caller cannot tell this case apart from the flag being off.
            return null;
        }

        /// <summary>
        /// Opens a unit of work for the current thread on every call and disposes it through using
        /// before returning. Each GetCalculator call therefore makes a fresh storage query for the
        /// flag.
        /// </summary>
        private bool IsCalculateAmountsForCountrySet(Country country)
        {
            using (var unit = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new MinimalCountryRateConfigurationStorage(unit);
                return storage.IsCalculateAmountsForCountrySet(country);
            }
        }
    }
}
