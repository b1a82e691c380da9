/*
 * Converts drivers in both directions between the Driver container and DriverEntity.
 * ConvertToEntity reduces each related country to its Id, writing 0 when the country is null, and
 * converts every driver card using the driver's id. Both ConvertToBusinessObject overloads begin
 * with ConvertDriverToBusinessObject, which copies the plain fields with IsNotifying false. They
 * then fill in countries and driver cards and set IsNotifying back to true just before returning.
 * One overload resolves country ids through an ICountriesDictionary; the other converts country
 * entities already attached to the entity.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverExtension
    {
        /// <summary>
        /// Builds a new entity from the container. The entity's country objects are not set here,
        /// only the matching Id fields.
        /// </summary>
        public static DriverEntity ConvertToEntity(this DataModel.Containers.Driver.Driver driver)
        {
            // A driver with no DriverId gets DriverEntityId 0. The same value is passed to every
            // card converted below.
            var driverId = driver.DriverId?.Value ?? 0;

            // DriverSex and DriverDocumentType are cast to short. Each country becomes its Id or
            // 0: a null Nationality gives NationalityId 0, and Country with Id 48 gives CountryId
            // 48.
            DriverEntity driverEntity = new DriverEntity()
            {
                DriverEntityId = driverId,
                IsActive = driver.IsActive,
                Name = driver.Name,
                Surname = driver.Surname,
                PESEL = driver.Pesel,
                CustomId = driver.CustomId,
                GpsId = driver.GpsId,
                PhoneNumber = driver.PhoneNumber,
                Email = driver.Email,
                Birthday = driver.Birthday,
                DrivingLicenceNumber = driver.DrivingLicenceNumber,
                DrivingLicenceValidTo = driver.DrivingLicenceValidTo,
                WorkingStartTime = driver.WorkingStartTime,
                ExternalId = driver.ExternalId,
                PlaceOfBirth = driver.PlaceOfBirth,
                DriverSex = (short)driver.DriverSex,
                Address = driver.Address,
                City = driver.City,
                PostalCode = driver.PostalCode,
                BirthCountryId = driver.BirthCountry?.Id ?? 0,
                NationalityId = driver.Nationality?.Id ?? 0,
                CountryId = driver.Country?.Id ?? 0,
                PositionInFrance = driver.PositionInFrance,
                PositionInAustria = driver.PositionInAustria,
                WorkPermitNumber = driver.WorkPermitNumber,
                WorkPermitStartDate = driver.WorkPermitStartDate,
                WorkPermitExpirationDate = driver.WorkPermitExpirationDate,
                WorkPermitIssuingAuthority = driver.WorkPermitIssuingAuthority,
                ResidencePermitNumber = driver.ResidencePermitNumber,
                ResidencePermitStartDate = driver.ResidencePermitStartDate,
                ResidencePermitExpirationDate = driver.ResidencePermitExpirationDate,
                ResidencePermitIssuingAuthority = driver.ResidencePermitIssuingAuthority,
                SkipViolationCalculation = driver.SkipViolationCalculation,
                IsA1CertificateIssued = driver.IsA1CertificateIssued,
                A1CertificateNumber = driver.A1CertificateNumber,
                A1CertificateIssuerId = driver.A1CertificateIssuer?.Id ?? 0,
                DriverIdCardNumber = driver.DriverIdCardNumber,
                DriverIdCardNumberIssuingCountryId = driver.DriverIdCardNumberIssuingCountry?.Id ?? 0,
                DriverDocumentType = (short)driver.DriverDocumentType,
                DocumentValidFrom = driver.DocumentValidFrom,
                DocumentValidTo = driver.DocumentValidTo,
                LicenseType = driver.LicenseType
            };

            // When the container has no card collection, the entity's DriverCards is left as the
            // entity creates it. An empty collection gives an empty list.
            if (driver.DriverCards != null)
            {
                driverEntity.DriverCards = new List<DriverCardEntity>();
                foreach (var driverCardDetails in driver.DriverCards)
                {
                    // Cards receive DriverEntityId rather than driver.DriverId, so for a driver
                    // without an id every card is converted with 0.
                    driverEntity.DriverCards.Add(driverCardDetails.ConvertToEntity(driverEntity.DriverEntityId));
                }
            }

            return driverEntity;
        }

        /// <summary>
        /// Shared first step of both ConvertToBusinessObject overloads. It leaves the five country
        /// properties and DriverCards unset, because each public overload fills them in its own
        /// way. IsNotifying is the first assignment in the initializer, so it is already false
        /// while every later property is set. Callers must set it back to true.
        /// </summary>
        static DataModel.Containers.Driver.Driver ConvertDriverToBusinessObject(this DriverEntity driverEntity)
        {
            return new DataModel.Containers.Driver.Driver()
            {
                IsNotifying = false,
                DriverId = (DriverId)driverEntity.DriverEntityId,
                IsActive = driverEntity.IsActive,
                Name = driverEntity.Name,
                Surname = driverEntity.Surname,
                Pesel = driverEntity.PESEL,
                CustomId = driverEntity.CustomId,
                GpsId = driverEntity.GpsId,
                PhoneNumber = driverEntity.PhoneNumber,
                Email = driverEntity.Email,
                Birthday = driverEntity.Birthday,
                DrivingLicenceNumber = driverEntity.DrivingLicenceNumber,
                DrivingLicenceValidTo = driverEntity.DrivingLicenceValidTo,
                WorkingStartTime = driverEntity.WorkingStartTime,
                ExternalId = driverEntity.ExternalId,
                PlaceOfBirth = driverEntity.PlaceOfBirth,
                DriverSex = (Sex)driverEntity.DriverSex,
                Address = driverEntity.Address,
                City = driverEntity.City,
                PostalCode = driverEntity.PostalCode,
                PositionInFrance = driverEntity.PositionInFrance,
                PositionInAustria = driverEntity.PositionInAustria,
                WorkPermitNumber = driverEntity.WorkPermitNumber,
                WorkPermitStartDate = driverEntity.WorkPermitStartDate,
                WorkPermitExpirationDate = driverEntity.WorkPermitExpirationDate,
                WorkPermitIssuingAuthority = driverEntity.WorkPermitIssuingAuthority,
                ResidencePermitNumber = driverEntity.ResidencePermitNumber,
                ResidencePermitStartDate = driverEntity.ResidencePermitStartDate,
                ResidencePermitExpirationDate = driverEntity.ResidencePermitExpirationDate,
                ResidencePermitIssuingAuthority = driverEntity.ResidencePermitIssuingAuthority,
                SkipViolationCalculation = driverEntity.SkipViolationCalculation,
                IsA1CertificateIssued = driverEntity.IsA1CertificateIssued ?? false,
                A1CertificateNumber = driverEntity.A1CertificateNumber,
                DriverIdCardNumber = driverEntity.DriverIdCardNumber,
                DriverDocumentType = (IdentityDocumentType)driverEntity.DriverDocumentType,
                DocumentValidFrom = driverEntity.DocumentValidFrom,
                DocumentValidTo = driverEntity.DocumentValidTo,
                LicenseType = driverEntity.LicenseType
            };
        }

        /// <summary>
        /// Resolves countries by id through the dictionary. This overload fits entities whose
        /// country objects are not attached, only their Id fields.
        /// </summary>
        public static DataModel.Containers.Driver.Driver ConvertToBusinessObject(this DriverEntity driverEntity, ICountriesDictionary countriesDictionary)
        {
            DataModel.Containers.Driver.Driver driver = driverEntity.ConvertDriverToBusinessObject();

            // Only ids above 0 are looked up, and 0 is the value ConvertToEntity writes for a
            // missing country. With BirthCountryId 0, BirthCountry keeps whatever the container
            // had after construction.
            if (driverEntity.BirthCountryId > 0)
            {
                // A null dictionary sets the country to null even when the id is positive.
                // Whatever GetCountryById returns for an unknown id is stored as is.
                driver.BirthCountry = countriesDictionary != null ? countriesDictionary.GetCountryById(driverEntity.BirthCountryId) : null;
            }

            if (driverEntity.NationalityId > 0)
            {
                driver.Nationality = countriesDictionary != null ? countriesDictionary.GetCountryById(driverEntity.NationalityId) : null;
            }

            if (driverEntity.CountryId > 0)
            {
                driver.Country = countriesDictionary != null ? countriesDictionary.GetCountryById(driverEntity.CountryId) : null;
            }

            if (driverEntity.A1CertificateIssuerId > 0)
            {
                driver.A1CertificateIssuer = countriesDictionary != null ? countriesDictionary.GetCountryById(driverEntity.A1CertificateIssuerId) : null;
            }

            if (driverEntity.DriverIdCardNumberIssuingCountryId > 0)
            {
                driver.DriverIdCardNumberIssuingCountry = countriesDictionary != null ? countriesDictionary.GetCountryById(driverEntity.DriverIdCardNumberIssuingCountryId) : null;
            }

            // Same card handling as the overload below: a null entity collection leaves
            // DriverCards as constructed. Otherwise a new ObservableCollection receives each card
            // converted in the entity's order.
            if (driverEntity.DriverCards != null)
            {
                driver.DriverCards = new ObservableCollection<DriverCardDetails>();
                foreach (var driverCard in driverEntity.DriverCards)
                {
                    driver.DriverCards.Add(driverCard.ConvertToBusinessObject());
                }
            }

            // IsNotifying is turned back on only after all countries and cards are set. The
            // returned driver therefore starts with notifications on.
            driver.IsNotifying = true;

            return driver;
        }

        /// <summary>
        /// Uses the country entities attached to DriverEntity instead of their ids. If a country
        /// object is not attached, that country stays unset even when its Id field is above 0. Use
        /// the dictionary overload in that case.
        /// </summary>
        public static DataModel.Containers.Driver.Driver ConvertToBusinessObject(this DriverEntity driverEntity)
        {
            DataModel.Containers.Driver.Driver driver = driverEntity.ConvertDriverToBusinessObject();

            // Each of the five checks is independent. Any subset of countries can be filled, for
            // example Country alone when only that object is attached.
            if (driverEntity.BirthCountry != null)
            {
                driver.BirthCountry = driverEntity.BirthCountry.ConvertToCountryObject();
            }

            if (driverEntity.Nationality != null)
            {
                driver.Nationality = driverEntity.Nationality.ConvertToCountryObject();
            }

            if (driverEntity.Country != null)
            {
                driver.Country = driverEntity.Country.ConvertToCountryObject();
            }

            if (driverEntity.A1CertificateIssuer != null)
            {
                driver.A1CertificateIssuer = driverEntity.A1CertificateIssuer.ConvertToCountryObject();
            }

            if (driverEntity.DriverIdCardNumberIssuingCountry != null)
            {
                driver.DriverIdCardNumberIssuingCountry = driverEntity.DriverIdCardNumberIssuingCountry.ConvertToCountryObject();
            }

            // Cards are handled exactly as in the dictionary overload. Each DriverCardEntity is
            // converted on its own, without the driver or dictionary.
            if (driverEntity.DriverCards != null)
            {
                driver.DriverCards = new ObservableCollection<DriverCardDetails>();
                foreach (var driverCard in driverEntity.DriverCards)
                {
                    driver.DriverCards.Add(driverCard.ConvertToBusinessObject());
                }
            }

            // Set last, as in the other overload, so that filling countries and cards happens
            // while IsNotifying is still false.
            driver.IsNotifying = true;

            return driver;
        }
    }
}
