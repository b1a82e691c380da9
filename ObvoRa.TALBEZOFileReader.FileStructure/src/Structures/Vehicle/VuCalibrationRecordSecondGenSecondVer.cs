/*
 * Builds the member layout of a later second-generation calibration record and exposes typed
 * properties for part of it. CreateStructureMembers clears the structure and adds twenty-four
 * elements under StructureContent keys, starting with the same seventeen as the first layout in
 * the same order. Three ExtendedSerialNumber elements follow the next calibration date, seal data
 * comes after them, and a load type, a calibration country and its timestamp close the layout.
 * Each property casts the element stored under its key back to the type it was added as.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// The class is declared exactly like the first calibration record, keyed by its own nested
    /// StructureContent enum with IElementaryData values, so the two layouts share no keys even
    /// where member names match.
    /// </summary>
    public class VuCalibrationRecordSecondGenSecondVer : ElementaryStaticStruct<VuCalibrationRecordSecondGenSecondVer.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Enum members follow the Add sequence in CreateStructureMembers, including the three
        /// serial numbers that come before SealDataRecords.
        /// </summary>
        public enum StructureContent
        {
          CalibrationPurpose,
          WorkshopName,
          WorkshopAddress,
          WorkshopCardNumber,
          WorkshopCardExpiryDate,
          VehicleIdentificationNumber,
          VehicleRegistrationIdentification,
          VehicleCharacteristicConstant,
          ConstantOfRecordingEquipment,
          TyreCircumference,
          TyreSize,
          AuthorisedSpeed,
          OldOdometerValue,
          NewOdometerValue,
          OldTimeValue,
          NewTimeValue,
          NextCalibrationDate,
          SensorSerialNnumber,
          SensorGNSSSerialNumber,
          RcmSerialNumber,
          SealDataRecords,
          ByDefaultLoadType,
          CalibrationCountry,
          CalibrationCountryTimestamp
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear runs first so that each call rebuilds the layout from scratch instead of
            // adding duplicate keys.
            Clear();
            // Everything from here through NextCalibrationDate repeats the first calibration
            // layout element for element, with the same types and constructor arguments.
            Add(StructureContent.CalibrationPurpose, new Integer8());
            Add(StructureContent.WorkshopName, new Name());
            Add(StructureContent.WorkshopAddress, new Address());
            Add(StructureContent.WorkshopCardNumber, new FullCardNumber());
            Add(StructureContent.WorkshopCardExpiryDate, new TimeReal());
            Add(StructureContent.VehicleIdentificationNumber, new A5String(17));
            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.VehicleCharacteristicConstant, new Integer16());
            Add(StructureContent.ConstantOfRecordingEquipment, new Integer16());
            Add(StructureContent.TyreCircumference, new Integer16());
            Add(StructureContent.TyreSize, new A5String(15));
            Add(StructureContent.AuthorisedSpeed, new Speed(1));
            Add(StructureContent.OldOdometerValue, new OdometerShort());
            Add(StructureContent.NewOdometerValue, new OdometerShort());
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
            Add(StructureContent.NextCalibrationDate, new TimeReal());
            // Three ExtendedSerialNumber elements are added in a row under the sensor, GNSS sensor
            // and RCM keys; the SensorSerialNnumber key keeps its spelling and must be used
            // exactly as written.
            Add(StructureContent.SensorSerialNnumber, new ExtendedSerialNumber());
            Add(StructureContent.SensorGNSSSerialNumber, new ExtendedSerialNumber());
            Add(StructureContent.RcmSerialNumber, new ExtendedSerialNumber());
            // Seal data keeps the RawData element constructed with 55 but now sits between the
            // serial numbers and the load type instead of at the end.
            Add(StructureContent.SealDataRecords, new RawData(55));
            // The load type is an Integer8 like the calibration purpose, and the calibration
            // country is a NationNumeric followed by its own TimeReal timestamp.
            Add(StructureContent.ByDefaultLoadType, new Integer8());
            Add(StructureContent.CalibrationCountry, new NationNumeric());
            Add(StructureContent.CalibrationCountryTimestamp, new TimeReal());
        }

        /// <summary>
        /// Each property casts the element stored under its key to a concrete type, so a changed
        /// element type in CreateStructureMembers surfaces as InvalidCastException when the
        /// property is read.
        /// </summary>
        public Integer8 CalibrationPurpose { get { return (Integer8)this[StructureContent.CalibrationPurpose]; } }
        public Name WorkshopName { get { return (Name)this[StructureContent.WorkshopName]; } }
        public Address WorkshopAddress { get { return (Address)this[StructureContent.WorkshopAddress]; } }
        public FullCardNumber WorkshopCardNumber { get { return (FullCardNumber)this[StructureContent.WorkshopCardNumber]; } }
        public TimeReal WorkshopCardExpiryDate { get { return (TimeReal)this[StructureContent.WorkshopCardExpiryDate]; } }
        public A5String VehicleIdentificationNumber { get { return (A5String)this[StructureContent.VehicleIdentificationNumber]; } }
        public VehicleRegistrationIdentification VehicleRegistrationIdentification { get { return (VehicleRegistrationIdentification)this[StructureContent.VehicleRegistrationIdentification]; } }
        public Integer16 VehicleCharacteristicConstant { get { return (Integer16)this[StructureContent.VehicleCharacteristicConstant]; } }
        public Integer16 ConstantOfRecordingEquipment { get { return (Integer16)this[StructureContent.ConstantOfRecordingEquipment]; } }
        public Integer16 TyreCircumference { get { return (Integer16)this[StructureContent.TyreCircumference]; } }
        public A5String TyreSize { get { return (A5String)this[StructureContent.TyreSize]; } }
        public Speed AuthorisedSpeed { get { return (Speed)this[StructureContent.AuthorisedSpeed]; } }
        public OdometerShort OldOdometerValue { get { return (OdometerShort)this[StructureContent.OldOdometerValue]; } }
        public OdometerShort NewOdometerValue { get { return (OdometerShort)this[StructureContent.NewOdometerValue]; } }
        public TimeReal OldTimeValue { get { return (TimeReal)this[StructureContent.OldTimeValue]; } }
        public TimeReal NewTimeValue { get { return (TimeReal)this[StructureContent.NewTimeValue]; } }
        public TimeReal NextCalibrationDate { get { return (TimeReal)this[StructureContent.NextCalibrationDate]; } }
        public RawData SealDataRecords { get { return (RawData)this[StructureContent.SealDataRecords]; } }      
    }
}
