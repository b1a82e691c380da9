/*
 * Plain data holder for the fields of one driver's France document: employee, representative,
 * employer and director details, preparation and expiry data, and cost settings, plus a link to
 * the Driver. It has no behaviour, so every unset property keeps its language default.
 */
using System;
namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverFranceDocument
    {
        public int Id { get; set; }
        public string EmployeeSurname { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeNationality { get; set; }
        /// <summary>
        /// Non-nullable dates read as DateTime.MinValue until set; this holds for every DateTime
        /// property here.
        /// </summary>
        public DateTime EmployeeBirthday { get; set; }
        public string EmployeeBirthPlace { get; set; }
        public DateTime EmployeeContractDate { get; set; }
        public string EmployeeContractLaw { get; set; }
        public string EmployeeAddress { get; set; }
        public string EmployeePostalCode { get; set; }
        public string EmployeeCity { get; set; }
        public string EmployeeCountry { get; set; }
        public string EmployeeDrivingLicence { get; set; }
        public string EmployeePesel { get; set; }
        /// <summary>
        /// Decimal amounts read as zero until assigned.
        /// </summary>
        public decimal EmployeeGrossAmount { get; set; }
        public string RepresentativeCompanyOrSurname { get; set; }
        public string RepresentativeFirstName { get; set; }
        public string RepresentativeAddress { get; set; }
        public string RepresentativePostalCode { get; set; }
        public string RepresentativeCity { get; set; }
        public string RepresentativeEmail { get; set; }
        public string RepresentativePhone { get; set; }
        public string EmployerCompanyOrSurname { get; set; }
        public string EmployerCompanyRegistryNumber { get; set; }
        public string EmployerLawForm { get; set; }
        public string EmployerAddress { get; set; }
        public string EmployerPostalCode { get; set; }
        public string EmployerCity { get; set; }
        public string EmployerPhone { get; set; }
        public string EmployerEmail { get; set; }
        public string EmployerCountry { get; set; }
        public string EmployerSocialInsuranceName { get; set; }
        public string DirectorName { get; set; }
        public string DirectorFirstName { get; set; }
        public DateTime DirectorBirthday { get; set; }
        public string DirectorBirthPlace { get; set; }
        public string DirectorOthers { get; set; }
        public DateTime PreparedDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string PreparedPlace { get; set; }
        /// <summary>
        /// Each cost category (travel, meal, accommodation) has a pair of flags here. The class
        /// itself does not stop both flags of a pair from being true.
        /// </summary>
        public bool TravelCostsPaidByEmployer { get; set; }
        public bool TravelCostsReturnedToDriver { get; set; }
        public bool MealCostsPaidByEmployer { get; set; }
        public bool MealCostsReturnedToDriver { get; set; }
        public bool AccomodationCostsPaidByEmployer { get; set; }
        public bool AccomodationCostsReturnedToDriver { get; set; }
        /// <summary>
        /// Amount and lump-sum pairs for the same three categories, set independently of the flags
        /// above.
        /// </summary>
        public decimal TravelCosts { get; set; }
        public decimal TravelLumpSum { get; set; }
        public decimal MealCosts { get; set; }
        public decimal MealLumpSum { get; set; }
        public decimal AccomodationCosts { get; set; }
        public decimal AccomodationLumpSum { get; set; }
        /// <summary>
        /// Reference to the driver object, null until assigned.
        /// </summary>
        public Driver Driver { get; set; }
    }
}
