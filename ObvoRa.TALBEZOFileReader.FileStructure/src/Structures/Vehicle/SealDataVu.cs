/*
 * Describes one seal record: an equipment-type byte followed by an extended seal identifier.
 * Unlike the other fixed records here, both constructors build the members at once, so the
 * properties can be read straight after construction.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class SealDataVu : ElementaryStaticStruct<SealDataVu.StructureContent, IElementaryData>
    {
        public SealDataVu(int size)
        {
            // Builds the two members right away; the parameterless constructor does the same,
            // passing 0.
            CreateStructureMembers(size);
        }

        public SealDataVu()
        {
            CreateStructureMembers(0);
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Equipment type comes first as a single Integer8, ahead of the identifier.
            Add(StructureContent.EquipmentType, new Integer8());
            Add(StructureContent.ExtendedSealIdentifier, new ExtendedSealIdentifier());
        }

        public Integer8 EquipmentType
        {
            get { return (Integer8) this[StructureContent.EquipmentType]; }
        }

        public ExtendedSealIdentifier ExtendedSealIdentifier
        {
            get { return (ExtendedSealIdentifier) this[StructureContent.ExtendedSealIdentifier]; }
        }

        /// <summary>
        /// Dane plomby założonej na urządzeniu
        /// </summary>
        public enum StructureContent
        {
            EquipmentType, /*1.A.C.163 A */
            ExtendedSealIdentifier /*1.A.C.169 A*/
        }
    }
}
