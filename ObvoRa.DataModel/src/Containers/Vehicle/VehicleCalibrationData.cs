/*
 * Holds what one calibration records: the workshop and its card, the vehicle's identity, the
 * constants, tyre figures and authorised speed, and the odometer and time values before and after.
 * Apart from these twenty fields, it carries a linked vehicle identification that can only be
 * written through SetRelatedVehicleIdentification. ContentEquals and GetHashCode both cover just
 * the twenty fields, so the linked identification plays no part in comparing or hashing.
 */
using System;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Vehicle
{
    public class VehicleCalibrationData : IRelatedVehicleIdentification, IContentComparable<VehicleCalibrationData>
    {
        public int CalibrationPurpose { get; set; }

        public string WorkshopName { get; set; }

        public string WorkshopAddress { get; set; }

        public int WorkshopCardType { get; set; }

        public int WorkshopCardNation { get; set; }

        public string WorkshopCardNumber { get; set; }

        public DateTime WorkshopCardExpiryDate { get; set; }

        public string VinNumber { get; set; }

        public int RegistrationNation { get; set; }

        public VehicleRegistrationNumber RegistrationNumber { get; set; }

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

        /// <summary>
        /// This is kept apart from RegistrationNumber. The private setter means that, in the code
        /// shown, only SetRelatedVehicleIdentification writes it and VehicleIdentificationId.
        /// </summary>
        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }
        public int VehicleIdentificationId { get; private set; }

        /// <summary>
        /// Sets both linked values together and overwrites any earlier link; nothing here checks
        /// for null.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }

        /// <summary>
        /// Returns false at the first field that differs and true only when all twenty match.
        /// Strings and DateTimes compare by value with !=, so two null strings count as equal.
        /// RegistrationNumber goes through the static object.Equals, which treats two nulls as
        /// equal and one null as unequal, and otherwise calls that type's own Equals. If other is
        /// null, the first property read throws a NullReferenceException.
        /// </summary>
        public bool ContentEquals(VehicleCalibrationData other)
        {
            if (CalibrationPurpose != other.CalibrationPurpose ||
                WorkshopName != other.WorkshopName ||
                WorkshopAddress != other.WorkshopAddress ||
                WorkshopCardType != other.WorkshopCardType ||
                WorkshopCardNation != other.WorkshopCardNation ||
                WorkshopCardNumber != other.WorkshopCardNumber ||
                WorkshopCardExpiryDate != other.WorkshopCardExpiryDate ||
                VinNumber != other.VinNumber ||
                RegistrationNation != other.RegistrationNation ||
                !Equals(RegistrationNumber, other.RegistrationNumber) ||
                VehicleCharacteristicConstant != other.VehicleCharacteristicConstant ||
                ConstantOfRecordingEquipment != other.ConstantOfRecordingEquipment ||
                TyreCircumference != other.TyreCircumference ||
                TyreSize != other.TyreSize ||
                AuthorisedSpeed != other.AuthorisedSpeed ||
                OldOdometerValue != other.OldOdometerValue ||
                NewOdometerValue != other.NewOdometerValue ||
                OldTimeValue != other.OldTimeValue ||
                NewTimeValue != other.NewTimeValue ||
                NextCalibrationDate != other.NextCalibrationDate
            ) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same twenty fields that ContentEquals compares. Records it calls equal
        /// therefore get the same code, as long as VehicleRegistrationNumber's hash agrees with its
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Lets the repeated multiply wrap around on int overflow instead of throwing under
            // checked builds.
            unchecked
            {
                // Starts from 17, then for each field multiplies by 23 and adds that field's hash,
                // using 0 for a null reference. For example, CalibrationPurpose 1 gives 17 * 23 +
                // 1 = 392, because an int hashes to its own value. A null WorkshopName then gives
                // 392 * 23 + 0 = 9016.
                int result = 17;
                result = result * 23 + CalibrationPurpose.GetHashCode();
                result = result * 23 + (WorkshopName != null ? WorkshopName.GetHashCode() : 0);
                result = result * 23 + (WorkshopAddress != null ? WorkshopAddress.GetHashCode() : 0);
                result = result * 23 + WorkshopCardType.GetHashCode();
                result = result * 23 + WorkshopCardNation.GetHashCode();
                result = result * 23 + (WorkshopCardNumber != null ? WorkshopCardNumber.GetHashCode() : 0);
                result = result * 23 + WorkshopCardExpiryDate.GetHashCode();
                result = result * 23 + (VinNumber != null ? VinNumber.GetHashCode() : 0);
                result = result * 23 + RegistrationNation.GetHashCode();
                result = result * 23 + (RegistrationNumber != null ? RegistrationNumber.GetHashCode() : 0);
                result = result * 23 + VehicleCharacteristicConstant.GetHashCode();
                result = result * 23 + ConstantOfRecordingEquipment.GetHashCode();
                result = result * 23 + TyreCircumference.GetHashCode();
                result = result * 23 + (TyreSize != null ? TyreSize.GetHashCode() : 0);
                result = result * 23 + AuthorisedSpeed.GetHashCode();
                result = result * 23 + OldOdometerValue.GetHashCode();
                result = result * 23 + NewOdometerValue.GetHashCode();
                result = result * 23 + OldTimeValue.GetHashCode();
                result = result * 23 + NewTimeValue.GetHashCode();
                result = result * 23 + NextCalibrationDate.GetHashCode();
                return result;
            }
        }
    }
}
