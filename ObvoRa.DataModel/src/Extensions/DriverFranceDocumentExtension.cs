/*
 * Copies a driver's France document between its business object and its database entity. The
 * copied data covers employee, employer, representative and director details, preparation and
 * expiry data, and the travel, meal and accommodation cost values. Both methods copy property for
 * property, with no validation or calculation; the only difference in structure is the driver
 * link. Going to the entity, the driver is reduced to its numeric id; coming back, it is rebuilt
 * from the entity's driver object. A property added to either type has to be mapped in both
 * methods, or its value is dropped on a round trip.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Holds only the two conversion directions as extension methods, so callers write
    /// document.ConvertToEntity() or entity.ConvertToBusinessObject() and no state is kept between
    /// calls.
    /// </summary>
    public static class DriverFranceDocumentExtension
    {
        /// <summary>
        /// Reads driverFranceDocument.Driver.DriverId, so a document whose Driver is null throws a
        /// null reference exception here rather than producing an entity with no owner. The id is
        /// cast to int to fill DriverEntityId, and only that key is set: the initializer assigns no
        /// driver object to the entity. Id is copied as-is into DriverFranceDocumentEntityId.
        /// </summary>
        public static DriverFranceDocumentEntity ConvertToEntity(this DriverFranceDocument driverFranceDocument)
        {
            // Each assignment names its target property, so the differing line order between this
            // initializer and the one in ConvertToBusinessObject has no effect on which value
            // lands where. EmployerCompanyRegistryNumber is one example of a property placed
            // differently in the two. Travel, meal and accommodation each carry four values: paid
            // by employer, returned to driver, cost and lump sum. All are copied separately and
            // never combined or checked against one another.
            return new DriverFranceDocumentEntity
            {
                DriverFranceDocumentEntityId = driverFranceDocument.Id,
                EmployeeAddress = driverFranceDocument.EmployeeAddress,
                EmployeeBirthday = driverFranceDocument.EmployeeBirthday,
                EmployeeBirthPlace = driverFranceDocument.EmployeeBirthPlace,
                EmployeeCity = driverFranceDocument.EmployeeCity,
                EmployeeContractDate = driverFranceDocument.EmployeeContractDate,
                EmployeeContractLaw = driverFranceDocument.EmployeeContractLaw,
                EmployeeCountry = driverFranceDocument.EmployeeCountry,
                EmployeeDrivingLicence = driverFranceDocument.EmployeeDrivingLicence,
                EmployeeName = driverFranceDocument.EmployeeName,
                EmployeeNationality = driverFranceDocument.EmployeeNationality,
                EmployeePesel = driverFranceDocument.EmployeePesel,
                EmployeePostalCode = driverFranceDocument.EmployeePostalCode,
                EmployeeSurname = driverFranceDocument.EmployeeSurname,
                EmployeeGrossAmount = driverFranceDocument.EmployeeGrossAmount,
                EmployerCompanyOrSurname = driverFranceDocument.EmployerCompanyOrSurname,
                EmployerCompanyRegistryNumber = driverFranceDocument.EmployerCompanyRegistryNumber,
                EmployerLawForm = driverFranceDocument.EmployerLawForm,
                EmployerAddress = driverFranceDocument.EmployerAddress,
                EmployerCity = driverFranceDocument.EmployerCity,
                EmployerCountry = driverFranceDocument.EmployerCountry,
                EmployerEmail = driverFranceDocument.EmployerEmail,
                EmployerPhone = driverFranceDocument.EmployerPhone,
                EmployerSocialInsuranceName = driverFranceDocument.EmployerSocialInsuranceName,
                EmployerPostalCode = driverFranceDocument.EmployerPostalCode,
                RepresentativeAddress = driverFranceDocument.RepresentativeAddress,
                RepresentativeCity = driverFranceDocument.RepresentativeCity,
                RepresentativeCompanyOrSurname = driverFranceDocument.RepresentativeCompanyOrSurname,
                RepresentativeEmail = driverFranceDocument.RepresentativeEmail,
                RepresentativeFirstName = driverFranceDocument.RepresentativeFirstName,
                RepresentativePhone = driverFranceDocument.RepresentativePhone,
                RepresentativePostalCode = driverFranceDocument.RepresentativePostalCode,
                DirectorBirthday = driverFranceDocument.DirectorBirthday,
                DirectorBirthPlace = driverFranceDocument.DirectorBirthPlace,
                DirectorFirstName = driverFranceDocument.DirectorFirstName,
                DirectorName = driverFranceDocument.DirectorName,
                DirectorOthers = driverFranceDocument.DirectorOthers,
                DriverEntityId = (int)driverFranceDocument.Driver.DriverId,
                PreparedDate = driverFranceDocument.PreparedDate,
                ExpirationDate = driverFranceDocument.ExpirationDate,
                PreparedPlace = driverFranceDocument.PreparedPlace,
                TravelCostsPaidByEmployer = driverFranceDocument.TravelCostsPaidByEmployer,
                TravelCostsReturnedToDriver = driverFranceDocument.TravelCostsReturnedToDriver,
                MealCostsPaidByEmployer = driverFranceDocument.MealCostsPaidByEmployer,
                MealCostsReturnedToDriver = driverFranceDocument.MealCostsReturnedToDriver,
                AccomodationCostsPaidByEmployer = driverFranceDocument.AccomodationCostsPaidByEmployer,
                AccomodationCostsReturnedToDriver = driverFranceDocument.AccomodationCostsReturnedToDriver,
                TravelCosts = driverFranceDocument.TravelCosts,
                TravelLumpSum = driverFranceDocument.TravelLumpSum,
                MealCosts = driverFranceDocument.MealCosts,
                MealLumpSum = driverFranceDocument.MealLumpSum,
                AccomodationCosts = driverFranceDocument.AccomodationCosts,
                AccomodationLumpSum = driverFranceDocument.AccomodationLumpSum
            };
        }

        /// <summary>
        /// Does the inverse copy. Driver is rebuilt from entity.Driver, the navigation object, not
        /// from DriverEntityId, so the entity must be loaded with its driver. An entity just built
        /// by ConvertToEntity has no driver object set by that initializer, so it has to be
        /// reloaded before it can be passed here.
        /// </summary>
        public static DriverFranceDocument ConvertToBusinessObject(this DriverFranceDocumentEntity entity)
        {
            // EmployeePesel and the other personal fields are carried over unchanged; nothing here
            // formats, trims or validates them, so they reach the business object exactly as
            // stored. EmployerCompanyRegistryNumber sits in a different position than in
            // ConvertToEntity, which doesn't matter because every assignment is by name.
            return new DriverFranceDocument
            {
                Id = entity.DriverFranceDocumentEntityId,
                EmployeeAddress = entity.EmployeeAddress,
                EmployeeBirthday = entity.EmployeeBirthday,
                EmployeeBirthPlace = entity.EmployeeBirthPlace,
                EmployeeCity = entity.EmployeeCity,
                EmployeeContractDate = entity.EmployeeContractDate,
                EmployeeContractLaw = entity.EmployeeContractLaw,
                EmployeeCountry = entity.EmployeeCountry,
                EmployeeDrivingLicence = entity.EmployeeDrivingLicence,
                EmployeeName = entity.EmployeeName,
                EmployeeNationality = entity.EmployeeNationality,
                EmployeePesel = entity.EmployeePesel,
                EmployeePostalCode = entity.EmployeePostalCode,
                EmployeeSurname = entity.EmployeeSurname,
                EmployeeGrossAmount = entity.EmployeeGrossAmount,
                EmployerCompanyOrSurname = entity.EmployerCompanyOrSurname,
                EmployerLawForm = entity.EmployerLawForm,
                EmployerAddress = entity.EmployerAddress,
                EmployerCity = entity.EmployerCity,
                EmployerCountry = entity.EmployerCountry,
                EmployerEmail = entity.EmployerEmail,
                EmployerPhone = entity.EmployerPhone,
                EmployerPostalCode = entity.EmployerPostalCode,
                EmployerSocialInsuranceName = entity.EmployerSocialInsuranceName,
                EmployerCompanyRegistryNumber = entity.EmployerCompanyRegistryNumber,
                RepresentativeAddress = entity.RepresentativeAddress,
                RepresentativeCity = entity.RepresentativeCity,
                RepresentativeCompanyOrSurname = entity.RepresentativeCompanyOrSurname,
                RepresentativeEmail = entity.RepresentativeEmail,
                RepresentativeFirstName = entity.RepresentativeFirstName,
                RepresentativePhone = entity.RepresentativePhone,
                RepresentativePostalCode = entity.RepresentativePostalCode,
                DirectorBirthday = entity.DirectorBirthday,
                DirectorBirthPlace = entity.DirectorBirthPlace,
                DirectorFirstName = entity.DirectorFirstName,
                DirectorName = entity.DirectorName,
                DirectorOthers = entity.DirectorOthers,
                Driver = entity.Driver.ConvertToBusinessObject(),
                PreparedDate = entity.PreparedDate,
                ExpirationDate = entity.ExpirationDate,
                PreparedPlace = entity.PreparedPlace,
                TravelCostsPaidByEmployer = entity.TravelCostsPaidByEmployer,
                TravelCostsReturnedToDriver = entity.TravelCostsReturnedToDriver,
                MealCostsPaidByEmployer = entity.MealCostsPaidByEmployer,
                MealCostsReturnedToDriver = entity.MealCostsReturnedToDriver,
                AccomodationCostsPaidByEmployer = entity.AccomodationCostsPaidByEmployer,
                AccomodationCostsReturnedToDriver = entity.AccomodationCostsReturnedToDriver,
                TravelCosts = entity.TravelCosts,
                TravelLumpSum = entity.TravelLumpSum,
                MealCosts = entity.MealCosts,
                MealLumpSum = entity.MealLumpSum,
                AccomodationCosts = entity.AccomodationCosts,
                AccomodationLumpSum = entity.AccomodationLumpSum
            };
        }
    }
}
