/*
 * Describes a control-activity record as six fixed members: a control type, the time of the
 * control, the card number used, the vehicle registration, and the start and end times of a
 * download period. CreateStructureMembers builds these members in enum order. Each typed property
 * reads its member back by enum key and casts it to the type created for it.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// CardControlActivityDataRecord_t
    /// </summary>
    public class CardControlActivityDataRecord : ElementaryStaticStruct<CardControlActivityDataRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            controlType,                // ControlType
            controlTime,                // TimeReal
            controlCardNumber,          // FullCardNumber
            controlVehicleRegistration, // VehicleRegistrationIdentification
            controlDownloadPeriodBegin, // TimeReal
            controlDownloadPeriodEnd    // TimeReal
        }

        /// <summary>
        /// Ignores targetSizeOfStructure, so the member list is the same whatever size is passed
        /// in.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();

            Add(StructureContent.controlType, new ControlType());
            Add(StructureContent.controlTime, new TimeReal());
            Add(StructureContent.controlCardNumber, new FullCardNumber());
            Add(StructureContent.controlVehicleRegistration, new VehicleRegistrationIdentification());
            // Begin and end of the download period are separate TimeReal instances under distinct
            // keys, so each holds its own value.
            Add(StructureContent.controlDownloadPeriodBegin, new TimeReal());
            Add(StructureContent.controlDownloadPeriodEnd, new TimeReal());
        }

        /// <summary>
        /// Each cast must match the type added for that key in CreateStructureMembers; changing one
        /// without the other makes the property throw InvalidCastException.
        /// </summary>
        public ControlType controlType               => (ControlType)this[StructureContent.controlType];
        public TimeReal controlTime                  => (TimeReal)this[StructureContent.controlTime];
        public FullCardNumber controlCardNumber      => (FullCardNumber)this[StructureContent.controlCardNumber];
        public VehicleRegistrationIdentification controlVehicleRegistration  => (VehicleRegistrationIdentification)this[StructureContent.controlVehicleRegistration];
        public TimeReal controlDownloadPeriodBegin   => (TimeReal)this[StructureContent.controlDownloadPeriodBegin];
        public TimeReal controlDownloadPeriodEnd     => (TimeReal)this[StructureContent.controlDownloadPeriodEnd];
    }
}
