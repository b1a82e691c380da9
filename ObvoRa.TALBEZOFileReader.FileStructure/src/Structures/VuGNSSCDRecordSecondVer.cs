/*
 * Describes a GNSS record made of a timestamp, driver and co-driver card numbers with generation,
 * and a place record with odometer. The four members are built in enum order and read back through
 * typed properties.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class VuGNSSCDRecordSecondVer : ElementaryStruct<VuGNSSCDRecordSecondVer.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            timeStamp,                            // TimeReal
            cardNumberAndGenDriverSlot,           // FullCardNumberAndGeneration
            cardNumberAndGenCodriverSlot,         // FullCardNumberAndGeneration
            gnssPlaceRecord                       // GNSSPlaceRecordWithOdometerSecondVer
        }

        /// <summary>
        /// Derives from ElementaryStruct rather than the static variant, so it states its own
        /// bounds. Both bounds return the current DataStructureSize, so the minimum and maximum are
        /// always equal.
        /// </summary>
        public override int MaxPossibleDataStructureSize => DataStructureSize;
        public override int MinPossibleDataStructureSize => DataStructureSize;

        /// <summary>
        /// The size argument is ignored; each call clears the members and adds the same four types.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.timeStamp, new TimeReal());
            Add(StructureContent.cardNumberAndGenDriverSlot, new FullCardNumberAndGeneration());
            Add(StructureContent.cardNumberAndGenCodriverSlot, new FullCardNumberAndGeneration());
            Add(StructureContent.gnssPlaceRecord, new GNSSPlaceRecordWithOdometerSecondVer());
        }

        public TimeReal timeStamp => (TimeReal)this[StructureContent.timeStamp];
        /// <summary>
        /// The driver and co-driver slots share a type, so only the key tells them apart.
        /// </summary>
        public FullCardNumberAndGeneration cardNumberAndGenDriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenDriverSlot];
        public FullCardNumberAndGeneration cardNumberAndGenCodriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenCodriverSlot];
        public GNSSPlaceRecordWithOdometerSecondVer gnssPlaceRecord => (GNSSPlaceRecordWithOdometerSecondVer)this[StructureContent.gnssPlaceRecord];
    }
}
