/*
 * Copies calibration records of three record generations into the flat VehicleCalibrationData
 * model, one output object per input record, in input order. Each overload returns an empty list
 * for null input, so callers can enumerate the result without a null check. The field mapping is
 * written out three times and is identical across overloads. A new field or a changed conversion
 * therefore has to be added to all three to keep the generations consistent. The only computed
 * field is the authorised speed, which GetAuthorisedSpeed reduces to the first byte of the encoded
 * speed.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class VehicleCallibrationDataConverter
    {
        /// <summary>
        /// First-generation overload: the source is a VuCalibrationRecordList and only its Values
        /// are enumerated. Any keys are dropped, and the output order is whatever Values yields.
        /// </summary>
        public static List<VehicleCalibrationData> ToVehicleCalibrationData(this VuCalibrationRecordList callibrationRecordList)
        {
            var returnCollection = new List<VehicleCalibrationData>();
            if (callibrationRecordList == null)
                return returnCollection;
            foreach (var callibrationRecord in callibrationRecordList.Values)
            {
                // Coded values (purpose, constants, tyre circumference, odometer values) are
                // converted with explicit int casts. Text fields use their Decoded form, card
                // numbers, the VIN and the tyre size use ToString, and dates are passed through as
                // RawDate. The registration number is wrapped in a VehicleRegistrationNumber built
                // from its decoded text.
                var callibrationData = new VehicleCalibrationData
                {
                    CalibrationPurpose =(int) callibrationRecord.CalibrationPurpose,
                    WorkshopName = callibrationRecord.WorkshopName.Decoded,
                    WorkshopAddress = callibrationRecord.WorkshopAddress.Decoded,
                    WorkshopCardType = callibrationRecord.WorkshopCardNumber.cardType.EquipmentTypeValue,
                    WorkshopCardNation = callibrationRecord.WorkshopCardNumber.cardIssuingMemberState.NationCode,
                    WorkshopCardNumber = callibrationRecord.WorkshopCardNumber.cardNumber.ToString(),
                    WorkshopCardExpiryDate = callibrationRecord.WorkshopCardExpiryDate.RawDate,
                    VinNumber = callibrationRecord.VehicleIdentificationNumber.ToString(),
                    RegistrationNation = callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode,
                    RegistrationNumber = new VehicleRegistrationNumber(callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded),
                    VehicleCharacteristicConstant =(int) callibrationRecord.VehicleCharacteristicConstant,
                    ConstantOfRecordingEquipment = (int)callibrationRecord.ConstantOfRecordingEquipment,
                    TyreCircumference = (int)callibrationRecord.TyreCircumference,
                    TyreSize = callibrationRecord.TyreSize.ToString(),
                    AuthorisedSpeed = GetAuthorisedSpeed(callibrationRecord.AuthorisedSpeed),
                    OldOdometerValue = (int)callibrationRecord.OldOdometerValue.Value,
                    NewOdometerValue = (int)callibrationRecord.NewOdometerValue.Value,
                    OldTimeValue = callibrationRecord.OldTimeValue.RawDate,
                    NewTimeValue = callibrationRecord.NewTimeValue.RawDate,
                    NextCalibrationDate = callibrationRecord.NextCalibrationDate.RawDate
               };
                returnCollection.Add(callibrationData);
            }
            return returnCollection;
        }

        /// <summary>
        /// Second-generation overload over a plain list; its body matches the first-generation
        /// mapping field for field.
        /// </summary>
        public static List<VehicleCalibrationData> ToVehicleCalibrationData(this List<VuCalibrationRecordSecondGen> callibrationRecordList)
        {
            var returnCollection = new List<VehicleCalibrationData>();
            if (callibrationRecordList == null)
                return returnCollection;
            foreach (var callibrationRecord in callibrationRecordList)
            {
                var callibrationData = new VehicleCalibrationData
                {
                    CalibrationPurpose = (int)callibrationRecord.CalibrationPurpose,
                    WorkshopName = callibrationRecord.WorkshopName.Decoded,
                    WorkshopAddress = callibrationRecord.WorkshopAddress.Decoded,
                    WorkshopCardType = callibrationRecord.WorkshopCardNumber.cardType.EquipmentTypeValue,
                    WorkshopCardNation = callibrationRecord.WorkshopCardNumber.cardIssuingMemberState.NationCode,
                    WorkshopCardNumber = callibrationRecord.WorkshopCardNumber.cardNumber.ToString(),
                    WorkshopCardExpiryDate = callibrationRecord.WorkshopCardExpiryDate.RawDate,
                    VinNumber = callibrationRecord.VehicleIdentificationNumber.ToString(),
                    RegistrationNation = callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode,
                    RegistrationNumber = new VehicleRegistrationNumber(callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded),
                    VehicleCharacteristicConstant = (int)callibrationRecord.VehicleCharacteristicConstant,
                    ConstantOfRecordingEquipment = (int)callibrationRecord.ConstantOfRecordingEquipment,
                    TyreCircumference = (int)callibrationRecord.TyreCircumference,
                    TyreSize = callibrationRecord.TyreSize.ToString(),
                    AuthorisedSpeed = GetAuthorisedSpeed(callibrationRecord.AuthorisedSpeed),
                    OldOdometerValue = (int)callibrationRecord.OldOdometerValue.Value,
                    NewOdometerValue = (int)callibrationRecord.NewOdometerValue.Value,
                    OldTimeValue = callibrationRecord.OldTimeValue.RawDate,
                    NewTimeValue = callibrationRecord.NewTimeValue.RawDate,
                    NextCalibrationDate = callibrationRecord.NextCalibrationDate.RawDate
                };
                returnCollection.Add(callibrationData);
            }
            return returnCollection;
        }

        /// <summary>
        /// Second-version overload; the same mapping again, differing only in the record type it
        /// reads.
        /// </summary>
        public static List<VehicleCalibrationData> ToVehicleCalibrationData(this List<VuCalibrationRecordSecondGenSecondVer> callibrationRecordList)
        {
            var returnCollection = new List<VehicleCalibrationData>();
            if (callibrationRecordList == null)
                return returnCollection;
            foreach (var callibrationRecord in callibrationRecordList)
            {
                var callibrationData = new VehicleCalibrationData
                {
                    CalibrationPurpose = (int)callibrationRecord.CalibrationPurpose,
                    WorkshopName = callibrationRecord.WorkshopName.Decoded,
                    WorkshopAddress = callibrationRecord.WorkshopAddress.Decoded,
                    WorkshopCardType = callibrationRecord.WorkshopCardNumber.cardType.EquipmentTypeValue,
                    WorkshopCardNation = callibrationRecord.WorkshopCardNumber.cardIssuingMemberState.NationCode,
                    WorkshopCardNumber = callibrationRecord.WorkshopCardNumber.cardNumber.ToString(),
                    WorkshopCardExpiryDate = callibrationRecord.WorkshopCardExpiryDate.RawDate,
                    VinNumber = callibrationRecord.VehicleIdentificationNumber.ToString(),
                    RegistrationNation = callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNation.NationCode,
                    RegistrationNumber = new VehicleRegistrationNumber(callibrationRecord.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded),
                    VehicleCharacteristicConstant = (int)callibrationRecord.VehicleCharacteristicConstant,
                    ConstantOfRecordingEquipment = (int)callibrationRecord.ConstantOfRecordingEquipment,
                    TyreCircumference = (int)callibrationRecord.TyreCircumference,
                    TyreSize = callibrationRecord.TyreSize.ToString(),
                    AuthorisedSpeed = GetAuthorisedSpeed(callibrationRecord.AuthorisedSpeed),
                    OldOdometerValue = (int)callibrationRecord.OldOdometerValue.Value,
                    NewOdometerValue = (int)callibrationRecord.NewOdometerValue.Value,
                    OldTimeValue = callibrationRecord.OldTimeValue.RawDate,
                    NewTimeValue = callibrationRecord.NewTimeValue.RawDate,
                    NextCalibrationDate = callibrationRecord.NextCalibrationDate.RawDate
                };
                returnCollection.Add(callibrationData);
            }
            return returnCollection;
        }

        /// <summary>
        /// Returns the first byte of the speed's byte encoding as an int, so the result lies
        /// between 0 and 255. For example, an encoding of { 0x5A } gives 90. Any further bytes are
        /// ignored, and an empty array from GetBytes would throw IndexOutOfRangeException.
        /// </summary>
        private static int GetAuthorisedSpeed(Speed authorisedSpeed)
        {
            return authorisedSpeed.GetBytes()[0];
        }
    }
}
