/*
 * Builds and checks the data for an Austrian posting declaration of a driver: it loads the
 * Austrian minimal hourly rate table once, then fills a DeclarationWithVehicles with the driver,
 * company, active contract, hourly rate and start of work. Validation collects one localized
 * message per missing company, director, driver or contract field into a single text, and an empty
 * text marks the declaration valid. RefreshModel stores a contract reader in a field that Validate
 * reads later. So Validate sees the contract data of whichever driver was refreshed last, and
 * RefreshModel must run before it.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using static ObvoRa.DataAccess.Entities.DriverContractEntity;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.DeclarationExport
{
    /// <summary>
    /// Acts as the validator handed to each DeclarationWithVehicles it creates, so the declaration
    /// can run the same checks again when its dates change.
    /// </summary>
    public class AustriaDeclarationModel : IDeclarationModelValidation
    {
        /// <summary>
        /// Austrian minimal rates keyed by date, driver qualifications and work-year period. They
        /// are read once in the constructor and not reloaded afterwards.
        /// </summary>
        private readonly MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, AustriaDriverQualificationsType, DriverWorkYearsPeriods> _minimalAustriaRateConfiguration;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;

        /// <summary>
        /// The rate table is loaded eagerly, so building this model opens a connection and can fail
        /// if the storage cannot be read.
        /// </summary>
        public AustriaDeclarationModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;

            // The unit of work is only needed for loading and is disposed when the using block
            // ends; the loaded configuration is kept after that.
            using (var uow = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var minimalCountryRateConfigurationStorage = new MinimalCountryRateConfigurationStorage(uow);
                _minimalAustriaRateConfiguration = minimalCountryRateConfigurationStorage.LoadAustriaRatesConfiguration();
            }
        }

        /// <summary>
        /// Passes itself as the validator, so later DateFrom changes on the returned declaration
        /// call back into Validate.
        /// </summary>
        public DeclarationWithVehicles CreateDeclarationForDriver(Company company, Driver driver,
            DateTime dateFrom, DateTime dateTo, string comment)
        {
            var declarationWithVehicles = new DeclarationWithVehicles(this, _modelCreator, dateFrom, dateTo, comment);
            RefreshModel(declarationWithVehicles, company, driver);
            return declarationWithVehicles;
        }

        /// <summary>
        /// Fills the given model in place and can be called again to recompute it. Every value is
        /// evaluated against today's date, not against the declaration period.
        /// </summary>
        public void RefreshModel(DeclarationWithVehicles model, Company company, Driver driver)
        {

            // The reader must be set before Validate runs, because Validate checks the first
            // contract through this field.
            _contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);

            // An explicit start time on the driver wins. Otherwise the first contract's start date
            // is used, and null remains if there is neither.
            var workingStartTime = driver.WorkingStartTime ?? _contractReader.FindFirstContract()?.StartDate;

            var driverYears = _contractReader.GetDriverYears(DateTime.Now.Date);

            var activeDriverContract = _contractReader.FindActiveContract(DateTime.Now.Date);

            // The errors are computed before the model is filled, but the fields below are
            // assigned whether or not validation passed.
            var validationResult = Validate(company, driver, activeDriverContract);

            model.Driver = driver;
            model.Company = company;
            model.ActiveContract = activeDriverContract;
            // The rate is 0 when there is no active contract or no matching table entry. For
            // example, a contract with qualifications Q and 5 driver years gives the RateValue of
            // the entry for today, Q and 5 years, or 0 if GetValueForDate returns null.
            model.HourRate = activeDriverContract == null ? 0.0M :
                    _minimalAustriaRateConfiguration.GetValueForDate(DateTime.Now.Date, activeDriverContract.DriverQualificationsAustria, driverYears)?.RateValue ?? 0.0M;
            // A missing start time is stored as DateTime.MinValue, because the model property is
            // not nullable.
            model.WorkingStartTime = workingStartTime ?? DateTime.MinValue;

            // Any non-empty error text marks the declaration as MissingData and keeps the messages
            // for display.
            if (!string.IsNullOrEmpty(validationResult))
            {
                model.Status = DeclarationStatus.MissingData;
                model.ValidationErrors = validationResult;
            }
            else
            {
                model.Status = DeclarationStatus.Valid;
                model.ValidationErrors = string.Empty;
            }
        }

        /// <summary>
        /// Set by RefreshModel and read by Validate. It is null until RefreshModel has run at least
        /// once.
        /// </summary>
        private IDriverContractReaderModel _contractReader;

        /// <summary>
        /// Returns the concatenated error messages, each followed by Environment.NewLine, or an
        /// empty string when nothing is missing. Company.Director is dereferenced without a null
        /// check, so the company must have a director.
        /// </summary>
        public string Validate(Company company, Driver driver, DriverContract activeContract)
        {
            var validationResult = string.Empty;

            // Each check appends its message and moves on, so a single call reports all missing
            // fields rather than only the first.
            if (string.IsNullOrEmpty(company.Street))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyStreet + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.PostalCode))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyPostalCode + System.Environment.NewLine;
            if (company.Country == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyCountry + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.City))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyCity + System.Environment.NewLine;
            // A default DateTime counts as missing, just like null.
            if (company.Director.Birthday == null || company.Director.Birthday == DateTime.MinValue)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorBirthday + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Director.Surname))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorSurname + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Director.FirstName))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorFirstName + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Director.Address))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorAddress + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Director.City))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorCity + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Director.PostalCode))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorPostalCode + System.Environment.NewLine;
            if (company.Director.Country == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorCountry + System.Environment.NewLine;
            if (company.Director.BirthCountry == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDirectorBirthCountry + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Nip))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyNip + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Name))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyName + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.Email))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyEmail + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.LegalStatus))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyLegalStatus + System.Environment.NewLine;
            if (string.IsNullOrEmpty(company.LicenseNumber))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyLicenseNumber + System.Environment.NewLine;
            // Only one phone number is required: the message is added only when both the office
            // and mobile numbers are empty.
            if (string.IsNullOrEmpty(company.OfficePhone) && string.IsNullOrEmpty(company.MobilePhone))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyCompanyPhone + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.Address))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverAddress + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.PostalCode))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverPostalCode + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.City))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverCity + System.Environment.NewLine;
            if (driver.Country == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverCountry + System.Environment.NewLine;
            if (driver.Birthday == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverBirthday + System.Environment.NewLine;
            if (driver.Nationality == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverNationality + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.Surname))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverSurname + System.Environment.NewLine;
            if (driver.BirthCountry == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverBirthCountry + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.Name))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverName + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.Pesel))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverPesel + System.Environment.NewLine;
            if (string.IsNullOrEmpty(driver.PositionInAustria))
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverPositionInAustria + System.Environment.NewLine;
            // This mirrors the fallback in RefreshModel: the start of work is missing only if the
            // driver has no start time and there is no first contract.
            if (driver.WorkingStartTime == null && _contractReader.FindFirstContract() == null)
                validationResult = validationResult + Resources.DeclarationExportValidationEmptyDriverWorkStartTime + System.Environment.NewLine;
            // Without an active contract there are no qualifications to look up a rate for, so the
            // method returns early and skips the rate check.
            if (activeContract == null)
            {
                validationResult = validationResult + Resources.DeclarationExportValidationMissingActiveContract + System.Environment.NewLine;
                return validationResult;
            }

            // Existence is checked by date and qualifications only, without driver years. The
            // return after this check runs whether or not the message was added.
            if (_minimalAustriaRateConfiguration.ExistsValueForDate(DateTime.Now.Date, activeContract.DriverQualificationsAustria) == false)
                validationResult = validationResult + Resources.DeclarationExportValidationMissingHourRate + System.Environment.NewLine; return validationResult;
        }
    }
}
