/*
 * Describes a load/unload record: a timestamp, an operation type, driver and co-driver card
 * numbers with generation, a GNSS place record and an odometer reading. CreateStructureMembers
 * builds these six members in enum order, and typed properties read them back by enum key.
 * Validity is judged from the timestamp alone.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// VuLoadUnloadRecord_t
    /// </summary>
    public class VuLoadUnloadRecord : ElementaryStaticStruct<VuLoadUnloadRecord.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Only the timestamp is checked, so a record with a valid time counts as valid whatever
        /// the other members hold.
        /// </summary>
        public bool IsValid => timeStamp.IsValid;

        public enum StructureContent
        {
            timeStamp,                            // TimeReal
            operationType,                        // OperationTypeData
            cardNumberAndGenDriverSlot,           // FullCardNumberAndGeneration
            cardNumberAndGenCodriverSlot,         // FullCardNumberAndGeneration
            gnssPlaceAuthRecord,                  // GNSSPlaceAuthRecord
            vehicleOdometerValue                  // OdometerShort
        }

        /// <summary>
        /// The size argument is unused; each call clears the members and rebuilds the same six.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.timeStamp, new TimeReal());
            Add(StructureContent.operationType, new OperationTypeData());
            // The driver and co-driver slots use the same type under different keys, so each
            // property must name the matching key.
            Add(StructureContent.cardNumberAndGenDriverSlot, new FullCardNumberAndGeneration());
            Add(StructureContent.cardNumberAndGenCodriverSlot, new FullCardNumberAndGeneration());
            Add(StructureContent.gnssPlaceAuthRecord, new GNSSPlaceAuthRecord());
            Add(StructureContent.vehicleOdometerValue, new OdometerShort());
        }

        public TimeReal timeStamp => (TimeReal)this[StructureContent.timeStamp];
        public OperationTypeData operationType => (OperationTypeData)this[StructureContent.operationType];
        public FullCardNumberAndGeneration cardNumberAndGenDriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenDriverSlot];
        public FullCardNumberAndGeneration cardNumberAndGenCodriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenCodriverSlot];
        public GNSSPlaceAuthRecord gnssPlaceAuthRecord => (GNSSPlaceAuthRecord)this[StructureContent.gnssPlaceAuthRecord];
        public OdometerShort vehicleOdometerValue => (OdometerShort)this[StructureContent.vehicleOdometerValue];
    }
}
