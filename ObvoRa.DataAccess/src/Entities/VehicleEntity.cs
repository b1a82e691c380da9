/*
 * Describes a vehicle: active flag, make, model, company, VIN and registry number, phone number,
 * purchase and sale dates, a counter state with its date, insurance and checkup dates, comments,
 * and a type and source enum. It owns lists of VehicleIdentificationEntity and
 * VehicleImportInfomationEntity records, which stay outside equality. Equals and GetHashCode run
 * over the same seventeen scalar fields in the same order, so equal vehicles always produce the
 * same hash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleEntity>
    {
        public int VehicleEntityId { get; set; }
        public bool IsActive { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// StringLength caps the VIN at 17 characters, and longer values fail validation.
        /// </summary>
        [StringLength(17)]
        public string VinNumber { get; set; }
        public string RegistryNumber { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? SaleDate { get; set; }
        public string PhoneNumber { get; set; }
        /// <summary>
        /// Nullable decimal compared with the lifted ==. Decimal equality ignores trailing zeros,
        /// so 100.0 and 100.00 match, and two nulls match.
        /// </summary>
        public decimal? CounterState { get; set; }
        public DateTime? CounterStateDate { get; set; }
        public string Comments { get; set; }
        public VehicleType Type { get; set; }
        public EntitySource Source { get; set; }
        public DateTime? InsuranceValidityDate { get; set; }
        public DateTime? CheckupDate { get; set; }

        /// <summary>
        /// Child collections are neither compared nor hashed. Two vehicles are equal regardless of
        /// which identifications or import records they hold.
        /// </summary>
        public virtual List<VehicleIdentificationEntity> VehicleIdentifications { get; set; }
        public virtual List<VehicleImportInfomationEntity> ImportInformations { get; set; }

        /// <summary>
        /// String fields use static string.Equals, so null equals null but null never equals an
        /// empty string. The comparison is case-sensitive.
        /// </summary>
        public bool Equals(VehicleEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return VehicleEntityId == other.VehicleEntityId
                && IsActive == other.IsActive
                && string.Equals(Make, other.Make)
                && string.Equals(Model, other.Model)
                && string.Equals(Company, other.Company)
                && string.Equals(VinNumber, other.VinNumber)
                && string.Equals(RegistryNumber, other.RegistryNumber)
                && PurchaseDate.Equals(other.PurchaseDate)
                && SaleDate.Equals(other.SaleDate)
                && string.Equals(PhoneNumber, other.PhoneNumber)
                && CounterState == other.CounterState
                && CounterStateDate.Equals(other.CounterStateDate)
                && string.Equals(Comments, other.Comments)
                && Type == other.Type
                && Source == other.Source
                && InsuranceValidityDate.Equals(other.InsuranceValidityDate)
                && CheckupDate.Equals(other.CheckupDate);
        }

        /// <summary>
        /// An exact runtime type match is required. An instance of any subclass of VehicleEntity
        /// never equals a plain one with the same fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((VehicleEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Worked first step: id 3 with IsActive true gives (3 * 397) ^ 1 = 1191 ^ 1 =
                // 1190.
                var hashCode = VehicleEntityId;
                hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
                hashCode = (hashCode * 397) ^ (Make != null ? Make.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Model != null ? Model.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Company != null ? Company.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (VinNumber != null ? VinNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (RegistryNumber != null ? RegistryNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PurchaseDate.GetHashCode();
                hashCode = (hashCode * 397) ^ SaleDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (PhoneNumber != null ? PhoneNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CounterState.GetHashCode();
                hashCode = (hashCode * 397) ^ CounterStateDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (Comments != null ? Comments.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (int)Source;
                hashCode = (hashCode * 397) ^ InsuranceValidityDate.GetHashCode();
                hashCode = (hashCode * 397) ^ CheckupDate.GetHashCode();
                return hashCode;
            }
        }
    }
}
