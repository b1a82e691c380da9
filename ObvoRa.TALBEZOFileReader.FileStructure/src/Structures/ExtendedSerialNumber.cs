/*
 * Splits an extended serial number into an Integer32 serial, a two-byte BCD monthYear, an
 * EquipmentType and a ManufacturerCode, read as one fixed-size structure. CardIccIdentification
 * embeds it as a single member.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class ExtendedSerialNumber : ElementaryStaticStruct<ExtendedSerialNumber.StructureContent, IElementaryData>
    {
        #region Structure description
        public enum StructureContent
        {
            serialNumber,
            monthYear,
            equipmentType,
            manufacturerCode,
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// The Add calls follow the enum order. Sizes are fixed, so the argument is ignored, and
        /// Clear makes a repeated call rebuild the members rather than extend them.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.serialNumber, new Integer32());
            Add(StructureContent.monthYear, new BCDString(2));
            Add(StructureContent.equipmentType, new EquipmentType());
            Add(StructureContent.manufacturerCode, new ManufacturerCode());
        }
        #endregion

        #region Properties

        public Integer32 serialNumber
        {
            get { return (Integer32)this[StructureContent.serialNumber]; }
        }
        /// <summary>
        /// monthYear stays a BCDString. Nothing here converts it to numbers, unlike Datef.Date.
        /// </summary>
        public BCDString monthYear
        {
            get { return (BCDString)this[StructureContent.monthYear]; }
        }
        public EquipmentType equipmentType
        {
            get { return (EquipmentType)this[StructureContent.equipmentType]; }
        }
        public ManufacturerCode manufacturerCode
        {
            get { return (ManufacturerCode)this[StructureContent.manufacturerCode]; }
        }
        #endregion
    }
}
