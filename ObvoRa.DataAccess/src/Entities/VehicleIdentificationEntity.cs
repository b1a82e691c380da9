/*
 * Identifies a vehicle record. It holds a registration number with NotNormalizedRegistrationNumber
 * and AliasOfRegistrationNumber variants, a registration country code, equipment and calibration
 * dates, the previous download time, and the tachograph manufacturer and generation. It belongs to
 * one VehicleEntity through VehicleEntityId and owns eight lists: activities, places, odometer
 * values, faults, events, card activities, out-of-scope periods and calibrations. Equals and
 * GetHashCode use only the twelve scalar and id fields, never those lists or the Vehicle object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleIdentificationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleIdentificationEntity>
    {
        public int VehicleIdentificationEntityId { get; set; }
        /// <summary>
        /// Limited to 13 characters and indexed, so lookups by this column can use a database
        /// index. The two variant fields below share the 13-character limit but carry no index.
        /// </summary>
        [StringLength(13)]
        [Index]
        public string RegistrationNumber { get; set; }
        public int RegistrationCountryCode { get; set; }
        public DateTime? EquipmentCurrentDateTime { get; set; }
        public DateTime? CalibrationDate { get; set; }
        public DateTime? NextCalibrationDate { get; set; }
        public DateTime? PreviousDownloadTime { get; set; }
        [StringLength(13)]
        public string NotNormalizedRegistrationNumber { get; set; }
        [StringLength(13)]
        public string AliasOfRegistrationNumber { get; set; }
        public string TachographManufacturer { get; set; }
        public string TachographGeneration { get; set; }

        /// <summary>
        /// None of the eight child collections takes part in Equals or GetHashCode. Comparing two
        /// instances does not depend on which collections are populated.
        /// </summary>
        public virtual List<VehicleActivityEntity> Activities { get; set; }
        public virtual List<VehiclePlaceEntity> Places { get; set; }
        public virtual List<VehicleOdometerEntity> OdometerValues { get; set; }
        public virtual List<VehicleFaultEntity> Faults { get; set; }
        public virtual List<VehicleEventEntity> Events { get; set; }
        public virtual List<VehicleCardActivityEntity> CardActivities { get; set; }
        public virtual List<VehicleOutOfScopeEntity> OutOfScopes { get; set; }
        public virtual List<VehicleCalibrationDataEntity> VehicleCalibrations { get; set; }
        /// <summary>
        /// Foreign key to the owning VehicleEntity. Equality compares this id, not the Vehicle
        /// object.
        /// </summary>
        public int VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }

        /// <summary>
        /// Nullable dates use Nullable&lt;DateTime&gt;.Equals: both null matches, and null against
        /// a value does not. Strings are compared ordinally and case-sensitively, so registration
        /// numbers that differ only in letter case are unequal.
        /// </summary>
        public bool Equals(VehicleIdentificationEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return VehicleIdentificationEntityId == other.VehicleIdentificationEntityId
                    && string.Equals(RegistrationNumber, other.RegistrationNumber)
                    && RegistrationCountryCode == other.RegistrationCountryCode
                    && EquipmentCurrentDateTime.Equals(other.EquipmentCurrentDateTime)
                    && CalibrationDate.Equals(other.CalibrationDate)
                    && NextCalibrationDate.Equals(other.NextCalibrationDate)
                    && PreviousDownloadTime.Equals(other.PreviousDownloadTime)
                    && string.Equals(NotNormalizedRegistrationNumber, other.NotNormalizedRegistrationNumber)
                    && string.Equals(AliasOfRegistrationNumber, other.AliasOfRegistrationNumber)
                    && VehicleEntityId == other.VehicleEntityId
                    && string.Equals(TachographManufacturer, other.TachographManufacturer)
                    && string.Equals(TachographGeneration, other.TachographGeneration);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The type check runs before the cast, so passing an object of another type returns
            // false rather than throwing.
            return obj.GetType() == GetType() && Equals((VehicleIdentificationEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mirrors the Equals field order. Null dates and null strings each add 0 after the
                // 397 scaling.
                var hashCode = VehicleIdentificationEntityId;
                hashCode = (hashCode * 397) ^ (RegistrationNumber != null ? RegistrationNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ RegistrationCountryCode;
                hashCode = (hashCode * 397) ^ EquipmentCurrentDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ CalibrationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ NextCalibrationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ PreviousDownloadTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (NotNormalizedRegistrationNumber != null ? NotNormalizedRegistrationNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (AliasOfRegistrationNumber != null ? AliasOfRegistrationNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleEntityId;
                hashCode = (hashCode * 397) ^ (TachographManufacturer != null ? TachographManufacturer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TachographGeneration != null ? TachographGeneration.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
