/*
 * Describes a manufacturer-specific event or fault entry as an Integer8 manufacturer code followed
 * by a three-long octet string for the error code.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class ManufacturerSpecificEventFaultData : ElementaryStaticStruct<ManufacturerSpecificEventFaultData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            ManufacturerCode,
            ManufacturerSpecificErrorCode
        }

        /// <summary>
        /// targetSizeOfStructure is ignored because both members have fixed types and lengths.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.ManufacturerCode, new Integer8());
            // The length 3 is a constant, so the error code does not vary with the target size.
            Add(StructureContent.ManufacturerSpecificErrorCode, new OctetString(3));
        }


        public Integer8 ManufacturerCode
        {
            get { return (Integer8)this[StructureContent.ManufacturerCode]; }
        }

        public OctetString ManufacturerSpecificErrorCode
        {
            get { return (OctetString)this[StructureContent.ManufacturerSpecificErrorCode]; }
        }

    }
}
