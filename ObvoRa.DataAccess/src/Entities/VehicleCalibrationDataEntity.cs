/*
 * Holds one calibration record for a vehicle. It covers the purpose, the workshop and its card,
 * the VIN and registration, the recording constants, tyre data, authorised speed, old and new
 * odometer and time values, and the next calibration date, tied to a vehicle identification.
 * Equals compares all twenty-two declared non-navigation properties. GetHashCode mixes the same
 * twenty-two in the same order. The VehicleIdentification navigation object and inherited members
 * are left out of both.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class VehicleCalibrationDataEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehicleCalibrationDataEntity>
    {
        public int VehicleCalibrationDataEntityId { get; set; }
        public int CalibrationPurpose { get; set; }
        public string WorkshopName { get; set; }
        public string WorkshopAddress { get; set; }
        public int WorkshopCardType { get; set; }
        public int WorkshopCardNation { get; set; }
        public string WorkshopCardNumber { get; set; }
        public DateTime WorkshopCardExpiryDate { get; set; }
        public string VinNumber { get; set; }
        public int RegistrationNation { get; set; }
        public string RegistrationNumber { get; set; }
        public int VehicleCharacteristicConstant { get; set; }
        public int ConstantOfRecordingEquipment { get; set; }
        public int TyreCircumference { get; set; }
        public string TyreSize { get; set; }
        public int AuthorisedSpeed { get; set; }
        public int OldOdometerValue { get; set; }
        public int NewOdometerValue { get; set; }
        public DateTime OldTimeValue { get; set; }
        public DateTime NewTimeValue { get; set; }
        public DateTime NextCalibrationDate { get; set; }
        public int VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        public bool Equals(VehicleCalibrationDataEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals(a, b) is ordinal and case-sensitive, and two null strings match, so a
            // VIN that differs only in letter case makes the records unequal. The DateTime fields
            // compare by ticks alone, ignoring Kind.
            return VehicleCalibrationDataEntityId == other.VehicleCalibrationDataEntityId && CalibrationPurpose == other.CalibrationPurpose && string.Equals(WorkshopName, other.WorkshopName) && string.Equals(WorkshopAddress, other.WorkshopAddress) && WorkshopCardType == other.WorkshopCardType && WorkshopCardNation == other.WorkshopCardNation && string.Equals(WorkshopCardNumber, other.WorkshopCardNumber) && WorkshopCardExpiryDate.Equals(other.WorkshopCardExpiryDate) && string.Equals(VinNumber, other.VinNumber) && RegistrationNation == other.RegistrationNation && string.Equals(RegistrationNumber, other.RegistrationNumber) && VehicleCharacteristicConstant == other.VehicleCharacteristicConstant && ConstantOfRecordingEquipment == other.ConstantOfRecordingEquipment && TyreCircumference == other.TyreCircumference && string.Equals(TyreSize, other.TyreSize) && AuthorisedSpeed == other.AuthorisedSpeed && OldOdometerValue == other.OldOdometerValue && NewOdometerValue == other.NewOdometerValue && OldTimeValue.Equals(other.OldTimeValue) && NewTimeValue.Equals(other.NewTimeValue) && NextCalibrationDate.Equals(other.NextCalibrationDate) && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type is required, so a subclass instance never equals a base
            // instance here, whatever its field values.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((VehicleCalibrationDataEntity) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // With twenty-two fields the running value wraps many times under unchecked. For
                // example, id 2 and purpose 3 give (2*397)^3 = 794^3 = 793.
                var hashCode = VehicleCalibrationDataEntityId;
                hashCode = (hashCode * 397) ^ CalibrationPurpose;
                // Null strings hash to 0, consistent with two nulls comparing equal in Equals.
                // Hash values are only meaningful within one process and should not be persisted.
                hashCode = (hashCode * 397) ^ (WorkshopName != null ? WorkshopName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (WorkshopAddress != null ? WorkshopAddress.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WorkshopCardType;
                hashCode = (hashCode * 397) ^ WorkshopCardNation;
                hashCode = (hashCode * 397) ^ (WorkshopCardNumber != null ? WorkshopCardNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WorkshopCardExpiryDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (VinNumber != null ? VinNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ RegistrationNation;
                hashCode = (hashCode * 397) ^ (RegistrationNumber != null ? RegistrationNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VehicleCharacteristicConstant;
                hashCode = (hashCode * 397) ^ ConstantOfRecordingEquipment;
                hashCode = (hashCode * 397) ^ TyreCircumference;
                hashCode = (hashCode * 397) ^ (TyreSize != null ? TyreSize.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ AuthorisedSpeed;
                hashCode = (hashCode * 397) ^ OldOdometerValue;
                hashCode = (hashCode * 397) ^ NewOdometerValue;
                hashCode = (hashCode * 397) ^ OldTimeValue.GetHashCode();
                hashCode = (hashCode * 397) ^ NewTimeValue.GetHashCode();
                hashCode = (hashCode * 397) ^ NextCalibrationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId;
                return hashCode;
            }
        }
    }
}
