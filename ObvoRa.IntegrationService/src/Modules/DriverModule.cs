/*
 * Two Nancy modules answer POST requests whose JSON body names a company: one lists and saves
 * drivers with their driver cards, the other returns foreign-country minimal payments for a driver
 * and period. Every handler reads the body, looks the company up with GetCompanyByName and returns
 * GetResponseForEmptyCompany when none is found. Otherwise it sets DatabaseName on the shared
 * context factory to the company's UniqueIdentifier and only then opens a unit of work. Saving a
 * driver runs in a fixed order: validate, try to update the driver whose id was sent, and insert a
 * new driver only when no update happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.IntegrationDataModel.Model;
using log4net;
using Nancy;
using Nancy.Extensions;
using Nancy.IO;
using ObvoRa.IntegrationService.Extensions;

namespace ObvoRa.IntegrationService.Modules
{
    /// <summary>
    /// Maps driver and driver card entities to and from the nested Driver and DriverCard transport
    /// models.
    /// </summary>
    public class DriverModule : SecureModule
    {
        /// <summary>
        /// Shared with the units of work; its DatabaseName is overwritten on every request, so it
        /// must be set before each connection is opened.
        /// </summary>
        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly ILog _logger = LogManager.GetLogger(typeof(DriverModule));

        public DriverModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory, IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory) 
            : base(adminUnitOfWorkFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            // The compatibility check is registered in the constructor, before the routes it
            // applies to.
            this.RequiresDatabaseModelCompabilityCheck(contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory);

            Post["/drivers"] = parameters => GetDrivers();
            Post["/drivers/add"] = parameters => AddDriver();
        }

        /// <summary>
        /// Returns every driver of the company, each with all its cards, as a JSON array.
        /// </summary>
        private Response GetDrivers()
        {
            var requestBody = RequestStream.FromStream(Request.Body).AsString();

            _logger.Debug("Pobieranie kierowców " + requestBody);

            // Only the company identifier inherited from BaseModel is needed here, so the body is
            // read as a plain BaseModel.
            var baseInfo = JsonConvert.DeserializeObject<BaseModel>(requestBody);
            var company = GetCompanyByName(baseInfo.CompanyUniqueIdentifier);

            if (company == null)
            {
                _logger.Error("Brak firmy o nazwie " + baseInfo.CompanyUniqueIdentifier);
                return GetResponseForEmptyCompany(baseInfo.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;

            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            {
                // The cards are loaded with the driver through IncludeRelation.
                // CompanyUniqueIdentifier is filled with the company's CompanyName rather than its
                // UniqueIdentifier, so the value sent back can differ from the one in the request.
                var drivers = unitOfWork.Drivers.IncludeRelation(x => x.DriverCards).GetAll().Select(x =>
                    new Driver
                    {
                        CompanyUniqueIdentifier = company.CompanyName,
                        Birthday = x.Birthday,
                        DriverCards = x.DriverCards.ToList().Select(y => new DriverCard
                        {
                            CardHolderBirthdate = y.CardHolderBirthDate,
                            CardHolderFirstName = y.CardHolderFirstNames,
                            CardHolderSurname = y.CardHolderSurname,
                            CardIssueDate = y.CardIssueDate,
                            CardNumber = y.CardNumber,
                            CardValidFrom = y.CardValidFrom,
                            CardValidTo = y.CardValidTo
                        }).ToList(),
                        CustomId = x.CustomId,
                        DrivingLicenceValidTo = x.DrivingLicenceValidTo,
                        DrivingLicenceNumber = x.DrivingLicenceNumber,
                        DriverId = x.DriverEntityId,
                        Email = x.Email,
                        Name = x.Name,
                        Pesel = x.PESEL,
                        PhoneNumber = x.PhoneNumber,
                        Surname = x.Surname,
                        WorkingStartTime = x.WorkingStartTime,
                        ModificationDate = x.Modified
                    }).ToList();

                return Response.AsJson(drivers);
            }
        }

        /// <summary>
        /// Saves one driver. On success the response's Result holds the driver id; on failed
        /// validation Result is -1 and Errors lists every problem found.
        /// </summary>
        private Response AddDriver()
        {
            OperationResult response = new OperationResult();

            var requestBody = RequestStream.FromStream(Request.Body).AsString();

            _logger.Debug("Dodawanie kierowcy " + requestBody);

            var driver = JsonConvert.DeserializeObject<Driver>(requestBody);
            var company = GetCompanyByName(driver.CompanyUniqueIdentifier);

            if (company == null)
            {
                return GetResponseForEmptyCompany(driver.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;

            // Validation runs before any write, and with the DriverId exactly as sent, so a
            // negative id is compared as it is.
            if (!ValidateModel(driver, company, response))
            {
                return Response.AsJson(response);
            }

            // Negative ids are treated like 0, which TryUpdateDriver takes as a request to insert.
            if(driver.DriverId < 0)
            {
                driver.DriverId = 0;
            }

            // The same entity serves both paths: it is handed to TryUpdateDriver for an update, or
            // inserted below. In both cases IsActive is true and Source is Tacho.
            var newDriver = new DriverEntity
            {
                IsActive = true,
                Birthday = driver.Birthday,
                CustomId = driver.CustomId,
                DrivingLicenceValidTo = driver.DrivingLicenceValidTo,
                DrivingLicenceNumber = driver.DrivingLicenceNumber,
                Email = driver.Email,
                Name = driver.Name,
                PESEL = driver.Pesel,
                PhoneNumber = driver.PhoneNumber,
                Surname = driver.Surname,
                WorkingStartTime = driver.WorkingStartTime,
                Source = EntitySource.Tacho,
                DriverCards = driver.DriverCards.Select(x => new DriverCardEntity
                {
                    CardHolderBirthDate = x.CardHolderBirthdate,
                    CardHolderFirstNames = x.CardHolderFirstName,
                    CardHolderSurname = x.CardHolderSurname,
                    CardIssueDate = x.CardIssueDate,
                    CardNumber = x.CardNumber,
                    CardValidFrom = x.CardValidFrom,
                    CardValidTo = x.CardValidTo
                }).ToList()
            };

            // An update is attempted first; only when it returns false is a new row inserted.
            if (TryUpdateDriver(newDriver, driver))
            {
                _logger.Debug("Aktualizacja kierowcy o Id = " + newDriver.DriverEntityId);
                response.Result = newDriver.DriverEntityId;
                return Response.AsJson(response);
            }

            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            {
                // All required country keys of a new driver are set to the country marked
                // Homeland; First fails when no entry has Homeland set.
                var firstCountry = unitOfWork.CountriesEntries.Find(x => x.Homeland).First();
                newDriver.BirthCountryId = firstCountry.CountryDictionaryEntityId;
                newDriver.NationalityId = firstCountry.CountryDictionaryEntityId;
                newDriver.CountryId = firstCountry.CountryDictionaryEntityId;
                // The A1 issuer and ID card issuer are required country keys too (migrations Driver_add_A1Certificate,
                // Driver_add_DriverIdCard): without them the insert fails.
                newDriver.A1CertificateIssuerId = firstCountry.CountryDictionaryEntityId;
                newDriver.DriverIdCardNumberIssuingCountryId = firstCountry.CountryDictionaryEntityId;
                unitOfWork.Drivers.Add(newDriver);
                unitOfWork.Commit();
            }

            // The new id is read only after the unit of work has been committed.
            _logger.Debug("Dodanie nowego kierowcy Id = " + newDriver.DriverEntityId);
            response.Result = newDriver.DriverEntityId;
            return Response.AsJson(response);
        }

        /// <summary>
        /// Collects every error instead of stopping at the first, sets Result to -1 for each
        /// failure and returns false if any check failed.
        /// </summary>
        private bool ValidateModel(Driver driver, CompanyConfigurationEntity company, OperationResult response)
        {
            var isValid = true;

            // With no cards at all, the card and CustomId database checks are skipped, but the
            // name checks below still run.
            if (driver.DriverCards == null || !driver.DriverCards.Any())
            {
                response.Errors.Add(new OperationError {Message = "Kierowca musi posiadać przynajmniej jedną kartę kierowcy"});
                response.Result = -1;
                isValid = false;
            }
            else
            {
                if (driver.DriverCards.Any(x => string.IsNullOrEmpty(x.CardNumber)))
                {
                    response.Errors.Add(new OperationError { Field = "CardNumber", Message = "Numer karty kierowcy nie może być pusty" });
                    response.Result = -1;
                    isValid = false;
                }

                // The company database is set here as well, so the checks do not depend on the
                // caller having done it.
                _contextFactory.DatabaseName = company.UniqueIdentifier;
                using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
                {
                    foreach (var driverCard in driver.DriverCards)
                    {
                        // A card number is a duplicate only when it belongs to another driver. For
                        // example, card X stored on driver 5 passes when DriverId is 5 but fails
                        // when DriverId is 0. Each duplicate card adds its own error.
                        var other = unitOfWork.DriverCards.GetAll().FirstOrDefault(x => x.CardNumber == driverCard.CardNumber && x.DriverEntityId != driver.DriverId);

                        if (other != null)
                        {
                            response.Errors.Add(new OperationError { Field = "CardNumber", Message = "Istnieje już karta kierowcy o takim numerze " + driverCard.CardNumber });
                            response.Result = -1;
                            isValid = false;
                        }
                    }

                    // CustomId is checked only when given, and with the same exclusion of the
                    // driver's own id.
                    if (!string.IsNullOrEmpty(driver.CustomId))
                    {
                        var customMatch = unitOfWork.Drivers.GetAll().Count(x => x.CustomId == driver.CustomId && x.DriverEntityId != driver.DriverId);

                        if (customMatch > 0)
                        {
                            response.Errors.Add(new OperationError { Field = "CustomId", Message = "Istnieje już kierowca o takim unikalnym numerze " + driver.CustomId });
                            response.Result = -1;
                            isValid = false;
                        }
                    }
                }
            }

            // Name and surname are required whatever the outcome of the card checks.
            if (string.IsNullOrEmpty(driver.Name))
            {
                response.Errors.Add(new OperationError { Field = "Name", Message = "Imię kierowcy nie może być puste" });
                response.Result = -1;
                isValid = false;
            }

            if (string.IsNullOrEmpty(driver.Surname))
            {
                response.Errors.Add(new OperationError { Field = "Surname", Message = "Nazwisko kierowcy nie może być puste" });
                response.Result = -1;
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Returns false, without touching the database, when the id is not positive, and also when
        /// no stored driver has that id. In both cases the caller inserts a new driver under a new
        /// id.
        /// </summary>
        private bool TryUpdateDriver(DriverEntity driver, Driver model)
        {
            if (model.DriverId <= 0)
            {
                return false;
            }

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                // The stored cards are loaded with the driver because they are compared with the
                // incoming ones below.
                var entity = unitOfWork.Drivers.IncludeRelation(x => x.DriverCards).GetAll().FirstOrDefault(x => x.DriverEntityId == model.DriverId);

                if (entity == null)
                {
                    return false;
                }

                driver.DriverEntityId = entity.DriverEntityId;
                // The request carries neither the row version nor the required country keys, so
                // the stored ones are kept.
                driver.RowVersion = entity.RowVersion;
                driver.BirthCountryId = entity.BirthCountryId;
                driver.NationalityId = entity.NationalityId;
                driver.CountryId = entity.CountryId;
                driver.A1CertificateIssuerId = entity.A1CertificateIssuerId;
                driver.DriverIdCardNumberIssuingCountryId = entity.DriverIdCardNumberIssuingCountryId;
                // Stored and incoming cards are matched by CardNumber. With stored cards A and B
                // and incoming cards B and C, C is added and B is updated. Only NewItems and
                // ModifiedItems are acted on here.
                var cardsDifference = entity.DriverCards.CalculateDifference(driver.DriverCards, card => card.CardNumber);
                cardsDifference.NewItems.ForEach(card => { card.DriverEntityId = entity.DriverEntityId; unitOfWork.DriverCards.Add(card); });
                // An updated card keeps the primary key of the stored card it matched and is tied
                // to this driver.
                cardsDifference.ModifiedItems.ForEach(card => {
                    card.Modified.DriverEntityId = entity.DriverEntityId;
                    card.Modified.DriverCardEntityId = card.Source.DriverCardEntityId;
                    unitOfWork.DriverCards.UpdateOriginalEntity(card.Source, card.Modified);
                });

                // The driver row and its card changes are saved in one commit.
                unitOfWork.Drivers.UpdateOriginalEntity(entity, driver);
                unitOfWork.Commit();
            }
            return true;
        }

        /// <summary>
        /// The JSON shape used by both driver endpoints. A DriverId of 0 or less means a new
        /// driver. ModificationDate is only filled when drivers are listed and is not read when one
        /// is saved.
        /// </summary>
        public class Driver : BaseModel
        {
            public int DriverId { get; set; }
            public List<DriverCard> DriverCards { get; set; }
            public string CustomId { get; set; }
            public string Pesel { get; set; }
            public string Name { get; set; }
            public string Surname { get; set; }
            public string DrivingLicenceNumber { get; set; }
            public string PhoneNumber { get; set; }
            public string Email { get; set; }
            public DateTime? WorkingStartTime { get; set; }
            public DateTime? DrivingLicenceValidTo { get; set; }
            public DateTime? Birthday { get; set; }
            public DateTime? ModificationDate { get; set; }
        }

        /// <summary>
        /// One driver card inside a Driver. CardNumber must be non-empty and must not belong to
        /// another driver.
        /// </summary>
        public class DriverCard
        {
            public string CardNumber { get; set; }
            public DateTime? CardValidFrom { get; set; }
            /// <summary>
            /// Unlike the other dates this one is not nullable, so it cannot be null when mapped to
            /// and from the entity.
            /// </summary>
            public DateTime CardValidTo { get; set; }
            public DateTime? CardIssueDate { get; set; }
            public DateTime? CardHolderBirthdate { get; set; }
            public string CardHolderFirstName { get; set; }
            public string CardHolderSurname { get; set; }
        }
    }

    /// <summary>
    /// Returns the foreign-country minimal payments of one driver in a period, after the same
    /// company lookup and database selection as the driver endpoints.
    /// </summary>
    public class ForeignCountryMinimalPaymentModule : SecureModule
    {

        private readonly IObvoRaContextFactory _contextFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public ForeignCountryMinimalPaymentModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory, IObvoRaContextFactory contextFactory, IUnitOfWorkFactory unitOfWorkFactory) : base(adminUnitOfWorkFactory)
        {
            _contextFactory = contextFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.RequiresDatabaseModelCompabilityCheck(contextFactory, unitOfWorkFactory, adminUnitOfWorkFactory);

            Post["/foreignCountryMinimalPayment"] = parameters => GetMinimalPayments();
        }

        /// <summary>
        /// The query itself is left to ForeignCountryMinimalPaymentStorage. This method only
        /// resolves the company, selects its database and serialises the result.
        /// </summary>
        private Response GetMinimalPayments()
        {
            var requestBody = RequestStream.FromStream(Request.Body).AsString();

            var parameters = JsonConvert.DeserializeObject<MinimalPaymentsParameters>(requestBody);

            var company = GetCompanyByName(parameters.CompanyUniqueIdentifier);

            if (company == null)
            {
                return GetResponseForEmptyCompany(parameters.CompanyUniqueIdentifier);
            }

            _contextFactory.DatabaseName = company.UniqueIdentifier;

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new ObvoRa.IntegrationDataModel.Storage.ForeignCountryMinimalPaymentStorage(unitOfWork);
                // The company identifier from the request is passed on together with the period
                // bounds and the driver id.
                var payments = storage.GetAllInPeriod(parameters.PeriodBeginDate, parameters.PeriodEndDate, parameters.DriverId, parameters.CompanyUniqueIdentifier);
                return Response.AsJson(payments);
            }
        }

        /// <summary>
        /// Request body: the inherited company identifier, the driver id and the start and end of
        /// the period.
        /// </summary>
        public class MinimalPaymentsParameters : BaseModel
        {
            public int DriverId { get; set; }
            public DateTime PeriodBeginDate { get; set; }
            public DateTime PeriodEndDate { get; set; }
        }
    }
}
