/*
 * Describes a border-crossing record: card number and generation for the driver and co-driver
 * slots, the country left, the country entered, a GNSS place record and an odometer reading.
 * CreateStructureMembers builds these six members in enum order. Each typed property looks up its
 * member by enum key and casts it to the type created for that key.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// VuBorderCrossingRecord_t
    /// </summary>
    public class VuBorderCrossingRecord : ElementaryStaticStruct<VuBorderCrossingRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            cardNumberAndGenDriverSlot,           // FullCardNumberAndGeneration
            cardNumberAndGenCodriverSlot,         // FullCardNumberAndGeneration
            countryLeft,                          // NationNumeric
            countryEntered,                       // NationNumeric
            gnssPlaceAuthRecord,                  // GNSSPlaceAuthRecord
            vehicleOdometerValue                  // OdometerShort
        }

        /// <summary>
        /// targetSizeOfStructure is not used; each call clears the previous members and rebuilds
        /// the same six.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.cardNumberAndGenDriverSlot, new FullCardNumberAndGeneration());
            Add(StructureContent.cardNumberAndGenCodriverSlot, new FullCardNumberAndGeneration());
            // countryLeft and countryEntered are separate NationNumeric instances, so the two
            // countries are held independently.
            Add(StructureContent.countryLeft, new NationNumeric());
            Add(StructureContent.countryEntered, new NationNumeric());
            Add(StructureContent.gnssPlaceAuthRecord, new GNSSPlaceAuthRecord());
            Add(StructureContent.vehicleOdometerValue, new OdometerShort());
        }

        /// <summary>
        /// The driver and co-driver slots share a type but use distinct keys; swapping the keys
        /// here would swap which slot each property returns.
        /// </summary>
        public FullCardNumberAndGeneration cardNumberAndGenDriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenDriverSlot];
        public FullCardNumberAndGeneration cardNumberAndGenCodriverSlot => (FullCardNumberAndGeneration)this[StructureContent.cardNumberAndGenCodriverSlot];
        public NationNumeric countryLeft => (NationNumeric)this[StructureContent.countryLeft];
        public NationNumeric countryEntered => (NationNumeric)this[StructureContent.countryEntered];
        public GNSSPlaceAuthRecord gnssPlaceAuthRecord => (GNSSPlaceAuthRecord)this[StructureContent.gnssPlaceAuthRecord];
        public OdometerShort vehicleOdometerValue => (OdometerShort)this[StructureContent.vehicleOdometerValue];
    }
}
