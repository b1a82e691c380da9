/*
 * Maps a company between its business object and its storage entity in both directions, as
 * extension methods. ConvertToEntity copies the scalar fields. It turns each child that is present
 * (director, France representative, Holland representative) into a new child entity with a
 * matching foreign key, and writes countries only as ids. ConvertToBusinessObject goes the other
 * way: it fills the child objects the Company already holds field by field, and converts countries
 * only from loaded navigation properties. An absent birthday is stored as DateTime.MinValue in the
 * entity and held as null in the business object, so a round trip keeps it absent.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Driver;
using Driver = ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// The Driver alias is what lets both methods name the Sex enum from the driver containers when
    /// casting the stored short values.
    /// </summary>
    public static class CompanyExtension
    {
        /// <summary>
        /// Writes the company together with its director and representatives as new child entities,
        /// and fills the foreign keys so both key and navigation agree.
        /// </summary>
        public static CompanyEntity ConvertToEntity(this Company company)
        {
            // Scalar fields copy one to one. The company country becomes only CountryId, which is
            // null when there is no country, and no country entity is attached. Each child key
            // falls back to 0 when the child is missing. For example, a company without a director
            // gets CompanyDirectorEntityId 0.
            var result = new CompanyEntity
            {
                CompanyEntityId = company.Id,
                City = company.City,
                Name = company.Name,
                Email = company.Email,
                ContactPerson = company.ContactPerson,
                Fax = company.Fax,
                Krs = company.Krs,
                MobilePhone = company.MobilePhone,
                Nip = company.Nip,
                OfficePhone = company.OfficePhone,
                PostalCode = company.PostalCode,
                Regon = company.Regon,
                Street = company.Street,
                Www = company.Www,
                BuildingNumber = company.BuildingNumber,
                CountryId = company.Country?.Id,
                FlatNumber = company.FlatNumber,
                Post = company.Post,
                Position = company.Position,
                LegalStatus = company.LegalStatus,
                LicenseNumber = company.LicenseNumber,
                CompanyDirectorEntityId = company.Director?.CompanyDirectorId ?? 0,
                FranceRepresentativeEntityId = company.FranceRepresentative?.FranceRepresentativeId ?? 0,
                HollandRepresentativeEntityId = company.HollandRepresentative?.HollandRepresentativeId ?? 0

            };

            // The child entities are built only when the business object holds them; otherwise the
            // navigation stays null and only the zero key is written.
            if (company.FranceRepresentative != null)
            {
                // The child gets the same id that was written into FranceRepresentativeEntityId
                // above, so key and child agree. DocumentLocation is stored as the enum's numeric
                // value narrowed to short.
                result.FranceRepresentativeEntity = new FranceRepresentativeEntity
                {
                    FranceRepresentativeEntityId = company.FranceRepresentative.FranceRepresentativeId,
                    FranceRepresentativeCompanyName = company.FranceRepresentative.CompanyName,
                    FranceRepresentativeAddress = company.FranceRepresentative.Address,
                    FranceRepresentativeCity = company.FranceRepresentative.City,
                    FranceRepresentativePostalCode = company.FranceRepresentative.PostalCode,
                    FranceRepresentativeDocumentLocation = (short)company.FranceRepresentative.DocumentLocation,
                    FranceRepresentativeEmail = company.FranceRepresentative.Email,
                    FranceRepresentativePhone = company.FranceRepresentative.Phone,
                    FranceRepresentativeSiretNumber = company.FranceRepresentative.SiretNumber
                };
            }

            if (company.HollandRepresentative != null)
            {
                // A null Birthday is stored as DateTime.MinValue, which ConvertToBusinessObject
                // reads back as null. Sex keeps its numeric enum value in a short.
                result.HollandRepresentativeEntity = new HollandRepresentativeEntity
                {
                    HollandRepresentativeEntityId = company.HollandRepresentative.HollandRepresentativeId,
                    Surname = company.HollandRepresentative.Surname,
                    FirstName = company.HollandRepresentative.FirstName,
                    IdentificationNumber = company.HollandRepresentative.IdentificationNumber,
                    Birthday = company.HollandRepresentative.Birthday ?? System.DateTime.MinValue,
                    PhoneNumber = company.HollandRepresentative.PhoneNumber,
                    Email = company.HollandRepresentative.Email,
                    Sex = (short)company.HollandRepresentative.Sex,
                };
            }

            if (company.Director != null)
            {
                // Both director countries are written only as nullable ids, so a missing country
                // gives null rather than 0, unlike the director key itself. The birthday uses the
                // same MinValue placeholder as the Holland representative.
                result.CompanyDirectorEntity = new CompanyDirectorEntity
                {
                    CompanyDirectorEntityId = company.Director.CompanyDirectorId,
                    DirectorBirthCountryId = company.Director.BirthCountry?.Id,
                    DirectorBirthPlace = company.Director.BirthPlace,
                    DirectorBirthday = company.Director.Birthday ?? System.DateTime.MinValue,
                    DirectorFirstName = company.Director.FirstName,
                    DirectorSurname = company.Director.Surname,
                    DirectorAddress = company.Director.Address,
                    DirectorCity = company.Director.City,
                    DirectorPostalCode = company.Director.PostalCode,
                    DirectorCountryId = company.Director.Country?.Id,
                    DirectorEmail = company.Director.Email,
                    DirectorIdentificationNumber = company.Director.IdentificationNumber,
                    DirectorPhoneNumber = company.Director.PhoneNumber,
                    DirectorSex = (short)company.Director.Sex
                };
            }

            // Only the three child navigations may be set at this point; the company's own country
            // navigation is never assigned here, only its id.
            return result;
        }

        /// <summary>
        /// Reads the company; the director and both representatives are written into objects the
        /// Company already holds, so they must never be null after construction.
        /// </summary>
        public static Company ConvertToBusinessObject(this CompanyEntity entity)
        {
            // Country is left out of the initializer and CountryId is never read. The country is
            // filled only at the end, from the navigation property.
            var result = new Company
            {
                Id = entity.CompanyEntityId,
                City = entity.City,
                Name = entity.Name,
                LegalStatus = entity.LegalStatus,
                Email = entity.Email,
                ContactPerson = entity.ContactPerson,
                Fax = entity.Fax,
                Krs = entity.Krs,
                MobilePhone = entity.MobilePhone,
                Nip = entity.Nip,
                OfficePhone = entity.OfficePhone,
                PostalCode = entity.PostalCode,
                Regon = entity.Regon,
                Street = entity.Street,
                Www = entity.Www,
                BuildingNumber = entity.BuildingNumber,
                FlatNumber = entity.FlatNumber,
                Post = entity.Post,
                Position = entity.Position,
                LicenseNumber = entity.LicenseNumber
            };

            // Each child field goes through a null-conditional read, so a company without that
            // child ends up with id 0 and empty fields, never a null child.
            result.FranceRepresentative.FranceRepresentativeId = entity.FranceRepresentativeEntity?.FranceRepresentativeEntityId ?? 0;
            // A missing France row leaves every text field null. Together with the id of 0, that
            // is how a caller can tell the representative was absent.
            result.FranceRepresentative.CompanyName = entity.FranceRepresentativeEntity?.FranceRepresentativeCompanyName;
            result.FranceRepresentative.Address = entity.FranceRepresentativeEntity?.FranceRepresentativeAddress;
            result.FranceRepresentative.City = entity.FranceRepresentativeEntity?.FranceRepresentativeCity;
            result.FranceRepresentative.PostalCode = entity.FranceRepresentativeEntity?.FranceRepresentativePostalCode;
            // A missing entity gives storage location 0, the enum's zero value.
            result.FranceRepresentative.DocumentLocation = (FranceRepresentative.DocumentStorageLocation)(entity.FranceRepresentativeEntity?.FranceRepresentativeDocumentLocation ?? 0);
            result.FranceRepresentative.Email = entity.FranceRepresentativeEntity?.FranceRepresentativeEmail;
            result.FranceRepresentative.Phone = entity.FranceRepresentativeEntity?.FranceRepresentativePhone;
            result.FranceRepresentative.SiretNumber = entity.FranceRepresentativeEntity?.FranceRepresentativeSiretNumber;

            // The director key reads 0 when no director row was loaded, the same 0 that
            // ConvertToEntity writes for a company without a director.
            result.Director.CompanyDirectorId = entity.CompanyDirectorEntity?.CompanyDirectorEntityId ?? 0;
            result.Director.BirthPlace = entity.CompanyDirectorEntity?.DirectorBirthPlace;
            // MinValue marks an absent birthday; a null entity also compares false here, so both
            // cases give null.
            result.Director.Birthday = entity.CompanyDirectorEntity?.DirectorBirthday > System.DateTime.MinValue
                ? entity.CompanyDirectorEntity?.DirectorBirthday
                : null;
            // Like the other director text fields, this is null both when the row is missing and
            // when the stored value is null, so the two cases cannot be told apart here.
            result.Director.FirstName = entity.CompanyDirectorEntity?.DirectorFirstName;
            result.Director.Surname = entity.CompanyDirectorEntity?.DirectorSurname;
            result.Director.Address = entity.CompanyDirectorEntity?.DirectorAddress;
            result.Director.City = entity.CompanyDirectorEntity?.DirectorCity;
            result.Director.PostalCode = entity.CompanyDirectorEntity?.DirectorPostalCode;
            result.Director.Email = entity.CompanyDirectorEntity?.DirectorEmail;
            result.Director.PhoneNumber = entity.CompanyDirectorEntity?.DirectorPhoneNumber;
            result.Director.IdentificationNumber = entity.CompanyDirectorEntity?.DirectorIdentificationNumber;
            // Sex falls back to value 0 when the director row is absent.
            result.Director.Sex = (Driver.Sex)(entity.CompanyDirectorEntity?.DirectorSex ?? 0);
            // Countries are converted only when the director row and its country navigation were
            // loaded.
            result.Director.BirthCountry = entity.CompanyDirectorEntity?.DirectorBirthCountry?.ConvertToCountryObject();
            result.Director.Country = entity.CompanyDirectorEntity?.DirectorCountry?.ConvertToCountryObject();

            // The Holland representative follows the director pattern: key 0 when the row is
            // absent, text fields null, and sex 0.
            result.HollandRepresentative.HollandRepresentativeId = entity.HollandRepresentativeEntity?.HollandRepresentativeEntityId ?? 0;
            result.HollandRepresentative.Surname = entity.HollandRepresentativeEntity?.Surname;
            result.HollandRepresentative.FirstName = entity.HollandRepresentativeEntity?.FirstName;
            result.HollandRepresentative.IdentificationNumber = entity.HollandRepresentativeEntity?.IdentificationNumber;
            // A stored DateTime.MinValue is not greater than MinValue, so it becomes null. A null
            // entity lifts the comparison to false and also gives null. Any later date is kept
            // unchanged.
            result.HollandRepresentative.Birthday = entity.HollandRepresentativeEntity?.Birthday > System.DateTime.MinValue
                ? entity.HollandRepresentativeEntity?.Birthday
                : null;
            result.HollandRepresentative.PhoneNumber = entity.HollandRepresentativeEntity?.PhoneNumber;
            result.HollandRepresentative.Email = entity.HollandRepresentativeEntity?.Email;
            // The stored short is cast straight to the enum, so a value outside the defined
            // members still passes through as a number.
            result.HollandRepresentative.Sex = (Driver.Sex)(entity.HollandRepresentativeEntity?.Sex ?? 0);

            // Only a loaded country navigation is converted. Otherwise result.Country keeps
            // whatever value it had after the Company was constructed.
            if (entity.Country != null)
            {
                result.Country = entity.Country.ConvertToCountryObject();
            }

            // Once execution gets here, the director and both representatives have had every
            // mapped field written, even when the entity held none of those rows.
            return result;
        }
    }
}
