/*
 * Builds SIPSI declarations for a driver and checks that the company, its director, its France
 * representative and the driver have the data needed. The constructor reads the France
 * minimal-rate configuration once, over a connection it disposes right away. The instance keeps
 * that configuration for its whole lifetime. RefreshModel creates a contract reader for the driver
 * and stores it in a field before calling Validate, which reads the same field, so validation
 * depends on that order. Both the hourly rate and the active contract are resolved for today's
 * date rather than for the declaration's range.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Driver;
using static ObvoRa.DataAccess.Entities.DriverContractEntity;

namespace ObvoRa.DataModel.DeclarationExport
{
    public class SipsiDeclarationModel
    {
        /// <summary>
        /// Loaded only in the constructor, so rate changes saved later are not seen by this
        /// instance.
        /// </summary>
        private readonly MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, FranceDriverQualificationsType> _minimalFranceRateConfiguration;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        public SipsiDeclarationModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            using (var connection = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var minimalRateConfigurationStorage = new MinimalCountryRateConfigurationStorage(connection);
                _minimalFranceRateConfiguration = minimalRateConfigurationStorage.LoadFranceRatesConfiguration();
            }
        }

        /// <summary>
        /// Shared state between RefreshModel and Validate. It is replaced on every refresh and
        /// holds the reader of the most recently refreshed driver.
        /// </summary>
        private IDriverContractReaderModel _contractReader;

        #region CreateModel

        /// <summary>
        /// DateFrom and DateTo are set first and left untouched by RefreshModel, which fills in
        /// everything else.
        /// </summary>
        public SipsiDeclaration CreateDeclarationForDriver(Company company, Driver driver, DateTime dateFrom, DateTime dateTo)
        {
            var model = new SipsiDeclaration {DateFrom = dateFrom, DateTo = dateTo};

            RefreshModel(model, company, driver);

            return model;
        }

        public void RefreshModel(SipsiDeclaration model, Company company, Driver driver)
        {
            _contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);

            // An explicit WorkingStartTime on the driver wins. Otherwise the start date of the
            // first contract is used, and the result is null when neither exists.
            var firstContractDate = driver.WorkingStartTime ?? _contractReader.FindFirstContract()?.StartDate;
            var activeContract = _contractReader.FindActiveContract(DateTime.Now.Date);

            // Runs before the model is filled but after _contractReader is replaced, so its
            // contract checks apply to this driver.
            var validationResult = Validate(company, driver, activeContract);

            model.Driver = driver;
            model.Company = company;
            model.ActiveContract = activeContract;
            // With no active contract the rate is 0. With a contract but no configured value for
            // today, GetValueForDate yields null and the ?? operator also gives 0. Validate
            // reports that second case as a missing hour rate.
            model.HourRate = activeContract == null ? 0.0m : _minimalFranceRateConfiguration.GetValueForDate(DateTime.Now.Date, activeContract.DriverQualifications)?.RateValue ?? 0.0m;
            model.WorkingStartTime = firstContractDate ?? DateTime.MinValue;


            // Any message means MissingData. The early return keeps the Valid branch from
            // overwriting the status and errors.
            if (!string.IsNullOrEmpty(validationResult))
            {
                model.Status = DeclarationStatus.MissingData;
                model.ValidationErrors = validationResult;
                return;
            }

            // Clearing the errors matters when an earlier refresh of the same model failed and
            // left messages behind.
            model.Status = DeclarationStatus.Valid;
            model.ValidationErrors = string.Empty;
        }

        #endregion

        #region Validate

        /// <summary>
        /// Appends one localized message plus Environment.NewLine for each missing item, in check
        /// order, so an empty result means valid. Expects company.Director and
        /// company.FranceRepresentative to be non-null, because their members are read without
        /// checks.
        /// </summary>
        private string Validate(Company company, Driver driver, DriverContract activeContract)
        {
            string result = string.Empty;

            if (string.IsNullOrEmpty(company.Street))
                result += Resources.DeclarationExportValidationEmptyCompanyStreet + Environment.NewLine;

            if (string.IsNullOrEmpty(company.PostalCode))
                result += Resources.DeclarationExportValidationEmptyCompanyPostalCode + Environment.NewLine;

            if (company.Country == null)
                result += Resources.DeclarationExportValidationEmptyCompanyCountry + Environment.NewLine;

            if (string.IsNullOrEmpty(company.City))
                result += Resources.DeclarationExportValidationEmptyCompanyCity + Environment.NewLine;

            // The director's birthday counts as missing when null or DateTime.MinValue. The
            // driver's birthday is checked only for null.
            if (company.Director.Birthday == null || company.Director.Birthday == DateTime.MinValue)
                result += Resources.DeclarationExportValidationEmptyDirectorBirthday + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Director.Surname))
                result += Resources.DeclarationExportValidationEmptyDirectorSurname + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Director.FirstName))
                result += Resources.DeclarationExportValidationEmptyDirectorFirstName + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Director.BirthPlace))
                result += Resources.DeclarationExportValidationEmptyDirectorBirthPlace + Environment.NewLine;

            if (company.Director.BirthCountry == null)
                result += Resources.DeclarationExportValidationEmptyDirectorBirthCountry + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Nip))
                result += Resources.DeclarationExportValidationEmptyCompanyNip + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Name))
                result += Resources.DeclarationExportValidationEmptyCompanyName + Environment.NewLine;

            if (string.IsNullOrEmpty(company.Email))
                result += Resources.DeclarationExportValidationEmptyCompanyEmail + Environment.NewLine;

            if (string.IsNullOrEmpty(company.LegalStatus))
                result += Resources.DeclarationExportValidationEmptyCompanyLegalStatus + Environment.NewLine;

            // Either phone is enough. A single message is added only when both are empty.
            if (string.IsNullOrEmpty(company.OfficePhone) && string.IsNullOrEmpty(company.MobilePhone))
                result += Resources.DeclarationExportValidationEmptyCompanyPhone + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.CompanyName))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativeName+ Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.Email))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativeEmail + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.SiretNumber))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativeSiret + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.Phone))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativePhone + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.Address))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativeAddress + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.PostalCode))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativePostalCode + Environment.NewLine;

            if (string.IsNullOrEmpty(company.FranceRepresentative.City))
                result += Resources.DeclarationExportValidationEmptyFranceRepresentativeCity + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.Address))
                result += Resources.DeclarationExportValidationEmptyDriverAddress + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.PostalCode))
                result += Resources.DeclarationExportValidationEmptyDriverPostalCode + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.City))
                result += Resources.DeclarationExportValidationEmptyDriverCity + Environment.NewLine;

            if (driver.Country == null)
                result += Resources.DeclarationExportValidationEmptyDriverCountry+ Environment.NewLine;

            if (driver.Birthday == null)
                result += Resources.DeclarationExportValidationEmptyDriverBirthday + Environment.NewLine;

            if (driver.Nationality == null)
                result += Resources.DeclarationExportValidationEmptyDriverNationality + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.Surname))
                result += Resources.DeclarationExportValidationEmptyDriverSurname + Environment.NewLine;

            if (driver.BirthCountry == null)
                result += Resources.DeclarationExportValidationEmptyDriverBirthCountry + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.Name))
                result += Resources.DeclarationExportValidationEmptyDriverName + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.PlaceOfBirth))
                result += Resources.DeclarationExportValidationEmptyDriverPlaceOfBirth + Environment.NewLine;

            if (string.IsNullOrEmpty(driver.PositionInFrance))
                result += Resources.DeclarationExportValidationEmptyDriverPositionInFrance + Environment.NewLine;

            // Uses the same fallback as RefreshModel: the driver's start date, or else a first
            // contract found through the reader set there.
            if(driver.WorkingStartTime == null && _contractReader.FindFirstContract() == null)
                result += Resources.DeclarationExportValidationEmptyDriverWorkingStartTime + Environment.NewLine;

            // Returning here skips the rate check, which needs the contract's
            // DriverQualifications. A driver with no active contract therefore never gets the
            // missing-hour-rate message.
            if (activeContract == null)
            {
                result += Resources.DeclarationExportValidationMissingActiveContract + Environment.NewLine;
                return result;
            }

            // Checked for today's date with the same qualifications as the HourRate lookup, so a
            // failure here matches HourRate falling back to 0.
            if (!_minimalFranceRateConfiguration.ExistsValueForDate(DateTime.Now.Date, activeContract.DriverQualifications))
                result += Resources.DeclarationExportValidationMissingHourRate + Environment.NewLine;
                
            return result;
        }

        #endregion
    }
}
