/*
 * Describes the chip identification as two fixed four-byte octet strings, icSerialNumber then
 * icManufacturingReferences. They are held in a static structure whose member type is OctetString,
 * so the properties return members without casting.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// Identification of the chip
    /// </summary>
    public class CardChipIdentification : ElementaryStaticStruct<CardChipIdentification.StructureContent, OctetString>
    {
        #region Structure description
        public enum StructureContent
        {
            icSerialNumber,             // OctetString(4)
            icManufacturingReferences,  // OctetString(4)
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Clear empties any earlier members before the two fields are re-added in enum order. The
        /// size argument is unused because both sizes are fixed.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.icSerialNumber, new OctetString(4));
            Add(StructureContent.icManufacturingReferences, new OctetString(4));
        }
        #endregion

        #region Properties

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.OctetString icSerialNumber
        {
            get { return this[StructureContent.icSerialNumber]; }
        }
        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.OctetString icManufacturingReferences
        {
            get { return this[StructureContent.icManufacturingReferences]; }
        }
        #endregion
    }
}
