/*
 * Holds the data of a three-section form (employee, representative, employer) for one driver,
 * linked through DriverEntityId, and gives it value equality. The typed Equals compares the
 * primary key, every form field and DriverEntityId one by one. Equals(object) rejects null,
 * handles the same reference, rejects other runtime types and then defers to the typed Equals.
 * GetHashCode folds exactly the same fields, so two instances that Equals calls equal always hash
 * alike. Neither the Driver navigation property nor anything inherited from the base class takes
 * part, so two rows that differ only there compare equal.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents document for CM0082 - France driver documents
    /// </summary>
    public class DriverFranceDocumentEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverFranceDocumentEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public int DriverFranceDocumentEntityId { get; set; }

        #region form_1_Employee

        /// <summary>
        ///     1. employee surname
        /// </summary>
        public string EmployeeSurname { get; set; }

        /// <summary>
        ///     1. employee name
        /// </summary>
        public string EmployeeName { get; set; }

        /// <summary>
        ///     1. employee nationality
        /// </summary>
        public string EmployeeNationality { get; set; }

        /// <summary>
        ///     1. employee birthday
        /// </summary>
        public DateTime EmployeeBirthday { get; set; }

        /// <summary>
        ///     1. employee birth place
        /// </summary>
        public string EmployeeBirthPlace { get; set; }

        /// <summary>
        ///     1. employee contract date
        /// </summary>
        public DateTime EmployeeContractDate { get; set; }

        /// <summary>
        ///     1. employee contract law
        /// </summary>
        public string EmployeeContractLaw { get; set; }

        /// <summary>
        ///     1. employee address
        /// </summary>
        public string EmployeeAddress { get; set; }

        /// <summary>
        ///     1. employee postal code
        /// </summary>
        public string EmployeePostalCode { get; set; }

        /// <summary>
        ///     1. employee city
        /// </summary>
        public string EmployeeCity { get; set; }

        /// <summary>
        ///     1. employee country
        /// </summary>
        public string EmployeeCountry { get; set; }

        /// <summary>
        ///     1. employee driving licence
        /// </summary>
        public string EmployeeDrivingLicence { get; set; }

        /// <summary>
        ///     1. employee pesel
        /// </summary>
        public string EmployeePesel { get; set; }

        /// <summary>
        ///     1. employee gross amount
        /// </summary>
        public decimal EmployeeGrossAmount { get; set; }

        #endregion

        #region form_2_Representative

        /// <summary>
        ///     2. representative company or surname
        /// </summary>
        public string RepresentativeCompanyOrSurname { get; set; }

        /// <summary>
        ///     2. representative first name
        /// </summary>
        public string RepresentativeFirstName { get; set; }

        /// <summary>
        ///     2. representative address
        /// </summary>
        public string RepresentativeAddress { get; set; }

        /// <summary>
        ///     2. representative postal code
        /// </summary>
        public string RepresentativePostalCode { get; set; }

        /// <summary>
        ///     2. representative city
        /// </summary>
        public string RepresentativeCity { get; set; }

        /// <summary>
        ///     2. representative email
        /// </summary>
        public string RepresentativeEmail { get; set; }

        /// <summary>
        ///     2. representative phone
        /// </summary>
        public string RepresentativePhone { get; set; }

        #endregion

        #region form_3_Employer

        /// <summary>
        ///     3. employer company or surname
        /// </summary>
        public string EmployerCompanyOrSurname { get; set; }

        /// <summary>
        ///     3. employer company registry number
        /// </summary>
        public string EmployerCompanyRegistryNumber { get; set; }

        /// <summary>
        ///     3. employer law form
        /// </summary>
        public string EmployerLawForm { get; set; }

        /// <summary>
        ///     3. employer address
        /// </summary>
        public string EmployerAddress { get; set; }

        /// <summary>
        ///     3. employer postal code
        /// </summary>
        public string EmployerPostalCode { get; set; }

        /// <summary>
        ///     3. employer city
        /// </summary>
        public string EmployerCity { get; set; }

        /// <summary>
        ///     3. employer phone
        /// </summary>
        public string EmployerPhone { get; set; }

        /// <summary>
        ///     3. employer email
        /// </summary>
        public string EmployerEmail { get; set; }

        /// <summary>
        ///     3. employer country
        /// </summary>
        public string EmployerCountry { get; set; }

        /// <summary>
        ///     3. employer social insurance name
        /// </summary>
        public string EmployerSocialInsuranceName { get; set; }

        /// <summary>
        ///     3. director name
        /// </summary>
        public string DirectorName { get; set; }

        /// <summary>
        ///     3. director first name
        /// </summary>
        public string DirectorFirstName { get; set; }

        /// <summary>
        ///     3. director birthday
        /// </summary>
        public DateTime DirectorBirthday { get; set; }

        /// <summary>
        ///     3. director birth place
        /// </summary>
        public string DirectorBirthPlace { get; set; }

        /// <summary>
        ///     3. director others
        /// </summary>
        public string DirectorOthers { get; set; }

        /// <summary>
        ///     3. travel costs paid by employer
        /// </summary>
        public bool TravelCostsPaidByEmployer { get; set; }

        /// <summary>
        ///     3. travel costs returned to driver
        /// </summary>
        public bool TravelCostsReturnedToDriver { get; set; }

        /// <summary>
        ///     3. meal costs paid by employer
        /// </summary>
        public bool MealCostsPaidByEmployer { get; set; }

        /// <summary>
        ///     3. meal costs returned to driver
        /// </summary>
        public bool MealCostsReturnedToDriver { get; set; }

        /// <summary>
        ///     3. accomodation costs paid by employer
        /// </summary>
        public bool AccomodationCostsPaidByEmployer { get; set; }

        /// <summary>
        ///     3. accomodation costs returned to driver
        /// </summary>
        public bool AccomodationCostsReturnedToDriver { get; set; }

        /// <summary>
        ///     3. travel costs
        /// </summary>
        public decimal TravelCosts { get; set; }

        /// <summary>
        ///     3. travel lump sum
        /// </summary>
        public decimal TravelLumpSum { get; set; }

        /// <summary>
        ///     3. meal costs
        /// </summary>
        public decimal MealCosts { get; set; }

        /// <summary>
        ///     3. meal lump sum
        /// </summary>
        public decimal MealLumpSum { get; set; }

        /// <summary>
        ///     3. accomodation costs
        /// </summary>
        public decimal AccomodationCosts { get; set; }

        /// <summary>
        ///     3. accomodation lump sum
        /// </summary>
        public decimal AccomodationLumpSum { get; set; }

        /// <summary>
        ///     3. date of preparation
        /// </summary>
        public DateTime PreparedDate { get; set; }

        /// <summary>
        ///     3. expiration date
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        ///     3. prepared place
        /// </summary>
        public string PreparedPlace { get; set; }
        #endregion

        /// <summary>
        ///     References entity driver
        /// </summary>
        public int DriverEntityId { get; set; }

        /// <summary>
        ///     References entity driver
        /// </summary>
        public virtual DriverEntity Driver { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverFranceDocumentEntity other)
        {
            // A null argument is never equal, and rejecting it first keeps the long field list
            // below from reading members of null.
            if (other is null)
            {
                return false;
            }

            // The same reference returns true at once, skipping the field-by-field walk, which
            // would reach the same answer.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The && chain stops at the first field that differs. Strings go through static
            // string.Equals, which is ordinal and case-sensitive and treats two nulls as equal, so
            // a null surname and an empty surname differ. DateTime.Equals compares ticks only and
            // ignores Kind. Decimals compare by numeric value, so 100.0m equals 100m. A property
            // added to the entity should be added here and to GetHashCode together: a field that
            // is hashed but not compared lets equal entities get different hashes.
            return DriverFranceDocumentEntityId == other.DriverFranceDocumentEntityId &&
                   string.Equals(EmployeeSurname, other.EmployeeSurname) &&
                   string.Equals(EmployeeName, other.EmployeeName) &&
                   string.Equals(EmployeeNationality, other.EmployeeNationality) &&
                   EmployeeBirthday.Equals(other.EmployeeBirthday) &&
                   string.Equals(EmployeeBirthPlace, other.EmployeeBirthPlace) &&
                   EmployeeContractDate.Equals(other.EmployeeContractDate) &&
                   string.Equals(EmployeeContractLaw, other.EmployeeContractLaw) &&
                   string.Equals(EmployeeAddress, other.EmployeeAddress) &&
                   string.Equals(EmployeePostalCode, other.EmployeePostalCode) &&
                   string.Equals(EmployeeCity, other.EmployeeCity) &&
                   string.Equals(EmployeeCountry, other.EmployeeCountry) &&
                   string.Equals(EmployeeDrivingLicence, other.EmployeeDrivingLicence) &&
                   string.Equals(EmployeePesel, other.EmployeePesel) &&
                   EmployeeGrossAmount == other.EmployeeGrossAmount &&
                   string.Equals(RepresentativeCompanyOrSurname, other.RepresentativeCompanyOrSurname) &&
                   string.Equals(RepresentativeFirstName, other.RepresentativeFirstName) &&
                   string.Equals(RepresentativeAddress, other.RepresentativeAddress) &&
                   string.Equals(RepresentativePostalCode, other.RepresentativePostalCode) &&
                   string.Equals(RepresentativeCity, other.RepresentativeCity) &&
                   string.Equals(RepresentativeEmail, other.RepresentativeEmail) &&
                   string.Equals(RepresentativePhone, other.RepresentativePhone) &&
                   string.Equals(EmployerCompanyOrSurname, other.EmployerCompanyOrSurname) &&
                   string.Equals(EmployerCompanyRegistryNumber, other.EmployerCompanyRegistryNumber) &&
                   string.Equals(EmployerLawForm, other.EmployerLawForm) &&
                   string.Equals(EmployerAddress, other.EmployerAddress) &&
                   string.Equals(EmployerPostalCode, other.EmployerPostalCode) &&
                   string.Equals(EmployerCity, other.EmployerCity) &&
                   string.Equals(EmployerPhone, other.EmployerPhone) &&
                   string.Equals(EmployerEmail, other.EmployerEmail) &&
                   string.Equals(EmployerCountry, other.EmployerCountry) &&
                   string.Equals(EmployerSocialInsuranceName, other.EmployerSocialInsuranceName) &&
                   string.Equals(DirectorName, other.DirectorName) &&
                   string.Equals(DirectorFirstName, other.DirectorFirstName) &&
                   DirectorBirthday.Equals(other.DirectorBirthday) &&
                   string.Equals(DirectorBirthPlace, other.DirectorBirthPlace) &&
                   string.Equals(DirectorOthers, other.DirectorOthers) &&
                   TravelCostsPaidByEmployer == other.TravelCostsPaidByEmployer &&
                   TravelCostsReturnedToDriver == other.TravelCostsReturnedToDriver &&
                   MealCostsPaidByEmployer == other.MealCostsPaidByEmployer &&
                   MealCostsReturnedToDriver == other.MealCostsReturnedToDriver &&
                   AccomodationCostsPaidByEmployer == other.AccomodationCostsPaidByEmployer &&
                   AccomodationCostsReturnedToDriver == other.AccomodationCostsReturnedToDriver &&
                   TravelCosts == other.TravelCosts && TravelLumpSum == other.TravelLumpSum &&
                   MealCosts == other.MealCosts && MealLumpSum == other.MealLumpSum &&
                   AccomodationCosts == other.AccomodationCosts &&
                   AccomodationLumpSum == other.AccomodationLumpSum && PreparedDate.Equals(other.PreparedDate) &&
                   ExpirationDate.Equals(other.ExpirationDate) &&
                   string.Equals(PreparedPlace, other.PreparedPlace) && DriverEntityId == other.DriverEntityId;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Null is never equal to an existing instance.
            if (obj is null)
            {
                return false;
            }

            // The same reference is equal without any further checks.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This is an exact runtime type match rather than an is-check, so an instance of a
            // class derived from this one is unequal even with identical field values, and
            // equality stays symmetric in both directions.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail here because the type check above has already matched.
            return Equals((DriverFranceDocumentEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash starts from the primary key and folds in each further field as hash * 397 ^
            // fieldHash, using the same fields as Equals. Worked start: key 2 gives 2. With a null
            // EmployeeSurname, which contributes 0, the next value is 2 * 397 ^ 0 = 794. If
            // EmployeeName is also null, the value after that is 794 * 397 ^ 0 = 315218.
            var hashCode = DriverFranceDocumentEntityId;
            // A null string contributes 0 instead of calling GetHashCode on null, so any of these
            // text fields may be null without throwing.
            hashCode = (hashCode * 397) ^ (EmployeeSurname != null ? EmployeeSurname.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeName != null ? EmployeeName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeNationality != null ? EmployeeNationality.GetHashCode() : 0);
            // DateTime hashes from its ticks and ignores Kind, which matches DateTime.Equals in
            // the comparison.
            hashCode = (hashCode * 397) ^ EmployeeBirthday.GetHashCode();
            hashCode = (hashCode * 397) ^ (EmployeeBirthPlace != null ? EmployeeBirthPlace.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ EmployeeContractDate.GetHashCode();
            hashCode = (hashCode * 397) ^ (EmployeeContractLaw != null ? EmployeeContractLaw.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeAddress != null ? EmployeeAddress.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeePostalCode != null ? EmployeePostalCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeCity != null ? EmployeeCity.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeCountry != null ? EmployeeCountry.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeeDrivingLicence != null ? EmployeeDrivingLicence.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployeePesel != null ? EmployeePesel.GetHashCode() : 0);
            // decimal.GetHashCode gives equal hashes for numerically equal values such as 100m and
            // 100.00m, which matches the == comparison in Equals.
            hashCode = (hashCode * 397) ^ EmployeeGrossAmount.GetHashCode();
            // The representative fields follow in form order. Only consistency with Equals matters
            // for correctness, but reordering the lines changes every computed hash value, though
            // not which entities count as equal.
            hashCode = (hashCode * 397) ^
                       (RepresentativeCompanyOrSurname != null ? RepresentativeCompanyOrSurname.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativeFirstName != null ? RepresentativeFirstName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativeAddress != null ? RepresentativeAddress.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativePostalCode != null ? RepresentativePostalCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativeCity != null ? RepresentativeCity.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativeEmail != null ? RepresentativeEmail.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (RepresentativePhone != null ? RepresentativePhone.GetHashCode() : 0);
            // The employer section, including the registry number, law form and social insurance
            // name, follows the same pattern, with each field contributing 0 when null.
            hashCode = (hashCode * 397) ^
                       (EmployerCompanyOrSurname != null ? EmployerCompanyOrSurname.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^
                       (EmployerCompanyRegistryNumber != null ? EmployerCompanyRegistryNumber.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerLawForm != null ? EmployerLawForm.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerAddress != null ? EmployerAddress.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerPostalCode != null ? EmployerPostalCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerCity != null ? EmployerCity.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerPhone != null ? EmployerPhone.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerEmail != null ? EmployerEmail.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerCountry != null ? EmployerCountry.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (EmployerSocialInsuranceName != null ? EmployerSocialInsuranceName.GetHashCode() : 0);
            // The director fields mix strings with DirectorBirthday, which is hashed through its
            // ticks like the other dates.
            hashCode = (hashCode * 397) ^ (DirectorName != null ? DirectorName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (DirectorFirstName != null ? DirectorFirstName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ DirectorBirthday.GetHashCode();
            hashCode = (hashCode * 397) ^ (DirectorBirthPlace != null ? DirectorBirthPlace.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (DirectorOthers != null ? DirectorOthers.GetHashCode() : 0);
            // bool.GetHashCode is 1 for true and 0 for false, so each of the six cost flags either
            // flips the lowest bit of the scaled running value or leaves it unchanged.
            hashCode = (hashCode * 397) ^ TravelCostsPaidByEmployer.GetHashCode();
            hashCode = (hashCode * 397) ^ TravelCostsReturnedToDriver.GetHashCode();
            hashCode = (hashCode * 397) ^ MealCostsPaidByEmployer.GetHashCode();
            hashCode = (hashCode * 397) ^ MealCostsReturnedToDriver.GetHashCode();
            hashCode = (hashCode * 397) ^ AccomodationCostsPaidByEmployer.GetHashCode();
            hashCode = (hashCode * 397) ^ AccomodationCostsReturnedToDriver.GetHashCode();
            // The six decimal amounts follow the flags. As with EmployeeGrossAmount, trailing
            // zeros in a decimal do not change its hash.
            hashCode = (hashCode * 397) ^ TravelCosts.GetHashCode();
            hashCode = (hashCode * 397) ^ TravelLumpSum.GetHashCode();
            hashCode = (hashCode * 397) ^ MealCosts.GetHashCode();
            hashCode = (hashCode * 397) ^ MealLumpSum.GetHashCode();
            hashCode = (hashCode * 397) ^ AccomodationCosts.GetHashCode();
            hashCode = (hashCode * 397) ^ AccomodationLumpSum.GetHashCode();
            hashCode = (hashCode * 397) ^ PreparedDate.GetHashCode();
            hashCode = (hashCode * 397) ^ ExpirationDate.GetHashCode();
            hashCode = (hashCode * 397) ^ (PreparedPlace != null ? PreparedPlace.GetHashCode() : 0);
            // DriverEntityId is an int and goes in as its own value. The Driver navigation
            // property is left out, so loading or not loading it never changes the hash.
            hashCode = (hashCode * 397) ^ DriverEntityId;
            // The hash depends on mutable properties, so an entity changed after being added to a
            // HashSet, or after being used as a dictionary key, can no longer be found there.
            return hashCode;
        }
    }
}
