/*
 * Describes a driver: identity and contact data, licence, work and residence permits, certificate
 * and ID document details, five country references, flags and the lists of cards and schedule
 * templates. Equals walks every scalar column, each country id and RowVersion, but none of the
 * navigation properties or lists. GetHashCode uses only DriverEntityId, so equal objects share a
 * hash. Because RowVersion is part of equality, the same driver read before and after an update
 * compares unequal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver with personal, document and permit details; RowVersion guards concurrent edits.
    /// </summary>
    public class DriverEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverEntity>, IVersionable
    {
        public int DriverEntityId { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        /// <summary>
        /// Compared ordinally like the other strings; no format is checked in this class.
        /// </summary>
        public string PESEL { get; set; }
        public string CustomId { get; set; }
        public string GpsId { get; set; }
        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public DateTime? Birthday { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? DrivingLicenceValidTo { get; set; }
        /// <summary>
        /// Optional, and like the other nullable dates equal only when both are null or both hold
        /// the same ticks.
        /// </summary>
        public DateTime? WorkingStartTime { get; set; }
        public string ExternalId { get; set; }
        public EntitySource Source { get; set; }
        public string PlaceOfBirth { get; set; }
        /// <summary>
        /// Held as a raw short, so any value fits and none is checked here; DriverDocumentType
        /// below works the same way.
        /// </summary>
        public short DriverSex { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string PositionInFrance { get; set; }
        public string PositionInAustria { get; set; }
        public string WorkPermitNumber { get; set; }
        public DateTime? WorkPermitStartDate { get; set; }
        public DateTime? WorkPermitExpirationDate { get; set; }
        public string WorkPermitIssuingAuthority { get; set; }
        public string ResidencePermitNumber { get; set; }
        public DateTime? ResidencePermitStartDate { get; set; }
        public DateTime? ResidencePermitExpirationDate { get; set; }
        public string ResidencePermitIssuingAuthority { get; set; }
        public bool SkipViolationCalculation { get; set; }
        /// <summary>
        /// Three-state: Equals treats null, true and false as three different values.
        /// </summary>
        public bool? IsA1CertificateIssued { get; set; }
        public string A1CertificateNumber { get; set; }
        public string DriverIdCardNumber { get; set; }
        public short DriverDocumentType { get; set; }
        public DateTime? DocumentValidFrom { get; set; }
        public DateTime? DocumentValidTo { get; set; }
        public string LicenseType { get; set; }
        /// <summary>
        /// The five country ids are int, not int?, so each always holds a number and is 0 when
        /// never set; each pairs with the CountryDictionaryEntity navigation below it.
        /// </summary>
        public int BirthCountryId { get; set; }
        public virtual CountryDictionaryEntity BirthCountry { get; set; }
        public int NationalityId { get; set; }
        public virtual CountryDictionaryEntity Nationality { get; set; }
        public int CountryId { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        public int A1CertificateIssuerId { get; set; }
        public virtual CountryDictionaryEntity A1CertificateIssuer { get; set; }
        public int DriverIdCardNumberIssuingCountryId { get; set; }
        public virtual CountryDictionaryEntity DriverIdCardNumberIssuingCountry { get; set; }
        /// <summary>
        /// As a [Timestamp] column the value is produced by the database on each write and checked
        /// on update, so saving a stale copy fails instead of overwriting newer data.
        /// </summary>
        [Timestamp]
        public byte[] RowVersion { get; set; }
        /// <summary>
        /// Neither list has an initializer, so both are null until assigned.
        /// </summary>
        public virtual List<DriverCardEntity> DriverCards { get; set; }
        public virtual List<TimesheetScheduleTemplateEntity> TimesheetScheduleTemplates { get; set; }

        public bool Equals(DriverEntity other)
        {
            // Strings compare ordinally and null-safely; RowVersion goes through object.Equals,
            // which compares the arrays by reference, so two separately read copies of the same
            // row with equal version bytes still compare unequal.
            return other != null && DriverEntityId == other.DriverEntityId && IsActive == other.IsActive && string.Equals(Name, other.Name) && string.Equals(Surname, other.Surname) && string.Equals(PESEL, other.PESEL) && string.Equals(CustomId, other.CustomId) && string.Equals(GpsId, other.GpsId) && string.Equals(PhoneNumber, other.PhoneNumber) && string.Equals(Email, other.Email) && Birthday == other.Birthday && string.Equals(DrivingLicenceNumber, other.DrivingLicenceNumber) && DrivingLicenceValidTo == other.DrivingLicenceValidTo && WorkingStartTime == other.WorkingStartTime && string.Equals(ExternalId, other.ExternalId) && Source == other.Source && string.Equals(PlaceOfBirth, other.PlaceOfBirth) && DriverSex == other.DriverSex && string.Equals(Address, other.Address) && string.Equals(City, other.City) && string.Equals(PostalCode, other.PostalCode) && string.Equals(PositionInFrance, other.PositionInFrance) && string.Equals(PositionInAustria, other.PositionInAustria) && string.Equals(WorkPermitNumber, other.WorkPermitNumber) && WorkPermitStartDate == other.WorkPermitStartDate && WorkPermitExpirationDate == other.WorkPermitExpirationDate && string.Equals(WorkPermitIssuingAuthority, other.WorkPermitIssuingAuthority) && string.Equals(ResidencePermitNumber, other.ResidencePermitNumber) && ResidencePermitStartDate == other.ResidencePermitStartDate && ResidencePermitExpirationDate == other.ResidencePermitExpirationDate && string.Equals(ResidencePermitIssuingAuthority, other.ResidencePermitIssuingAuthority) && SkipViolationCalculation == other.SkipViolationCalculation && IsA1CertificateIssued == other.IsA1CertificateIssued && string.Equals(A1CertificateNumber, other.A1CertificateNumber) && string.Equals(DriverIdCardNumber, other.DriverIdCardNumber) && DriverDocumentType == other.DriverDocumentType && DocumentValidFrom == other.DocumentValidFrom && DocumentValidTo == other.DocumentValidTo && string.Equals(LicenseType, other.LicenseType) && BirthCountryId == other.BirthCountryId && NationalityId == other.NationalityId && CountryId == other.CountryId && A1CertificateIssuerId == other.A1CertificateIssuerId && DriverIdCardNumberIssuingCountryId == other.DriverIdCardNumberIssuingCountryId && Equals(RowVersion, other.RowVersion);
        }

        public override bool Equals(object obj)
        {
            // An exact type match is required, so a derived-type instance never equals a
            // DriverEntity.
            return obj != null && obj.GetType() == GetType() && Equals((DriverEntity)obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals because equal objects share a key, but every differing copy of one
            // driver also shares this single hash.
            return DriverEntityId.GetHashCode();
        }
    }
}
