/*
 * Builds the fixed member layout of a second-generation calibration record and exposes each member
 * as a typed property. CreateStructureMembers empties the structure, then adds eighteen data
 * elements in one fixed sequence, each under its own StructureContent key. The properties read an
 * element back by that key and cast it to the type it was added as. A property therefore only
 * returns a value once CreateStructureMembers has populated the structure.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// Keys are the nested StructureContent enum and values are IElementaryData, so any element
    /// type can be stored and the typed properties below restore the concrete type.
    /// </summary>
    public class VuCalibrationRecordSecondGen : ElementaryStaticStruct<VuCalibrationRecordSecondGen.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Enum members follow the same sequence as the Add calls in CreateStructureMembers, and
        /// each one is added exactly once.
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
          SealDataRecords
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear runs before any Add so that each call builds the member set afresh rather than
            // adding a second copy of every key.
            Clear();
            Add(StructureContent.CalibrationPurpose, new Integer8());
            Add(StructureContent.WorkshopName, new Name());
            Add(StructureContent.WorkshopAddress, new Address());
            Add(StructureContent.WorkshopCardNumber, new FullCardNumber());
            // Four members use TimeReal: the card expiry here and the old time, new time and next
            // calibration date further down.
            Add(StructureContent.WorkshopCardExpiryDate, new TimeReal());
            // The identification number and the tyre size further down are both A5String and
            // differ only in the constructor argument, 17 here and 15 there.
            Add(StructureContent.VehicleIdentificationNumber, new A5String(17));
            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.VehicleCharacteristicConstant, new Integer16());
            Add(StructureContent.ConstantOfRecordingEquipment, new Integer16());
            // The vehicle characteristic constant, the recording equipment constant and the tyre
            // circumference are three consecutive Integer16 elements, so nothing but their keys
            // tells them apart.
            Add(StructureContent.TyreCircumference, new Integer16());
            Add(StructureContent.TyreSize, new A5String(15));
            Add(StructureContent.AuthorisedSpeed, new Speed(1));
            // The old and new odometer values share the OdometerShort type and sit side by side.
            Add(StructureContent.OldOdometerValue, new OdometerShort());
            Add(StructureContent.NewOdometerValue, new OdometerShort());
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
            Add(StructureContent.NextCalibrationDate, new TimeReal());
            // The seal data is added last as a RawData element constructed with 55, with no
            // further typed breakdown.
            Add(StructureContent.SealDataRecords, new RawData(55));
        }

        /// <summary>
        /// Each property casts the stored element explicitly, so if the type added under a key in
        /// CreateStructureMembers changes, reading that property throws InvalidCastException.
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
