/*
 * Describes a seal identifier as two octet strings of fixed length, the manufacturer code first
 * and the identifier second.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class ExtendedSealIdentifier : ElementaryStaticStruct<ExtendedSealIdentifier.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            ManufacturerCode,
            SealIdentifier
        }

        /// <summary>
        /// targetSizeOfStructure plays no part here: both lengths are constants, so the layout is
        /// the same on every call.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Length 2 for the code and 6 for the identifier; the Add order is the field order.
            Add(StructureContent.ManufacturerCode, new OctetString(2));
            Add(StructureContent.SealIdentifier, new OctetString(6));
        }


        public OctetString ManufacturerCode
        {
            get { return (OctetString)this[StructureContent.ManufacturerCode]; }
        }

        public OctetString SealIdentifier
        {
            get { return (OctetString)this[StructureContent.SealIdentifier]; }
        }
    }
}
