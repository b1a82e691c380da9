/*
 * Describes vehicle-unit identification data as ten fixed members: manufacturer name and address,
 * part number, serial number, software identification, manufacturing date, approval number,
 * generation, an ability byte and a digital map version. CreateStructureMembers builds them in
 * enum order with fixed string lengths. Each typed property fetches its member by enum key and
 * casts it to the type created for it.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class VuIdentificationSecondGenSecondVer : ElementaryStaticStruct<VuIdentificationSecondGenSecondVer.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            VuManufacturerName,             // Name
            VuManufacturerAddress,          // Address
            VuPartNumber,                   // A5String
            VuSerialNumber,                 // ExtendedSerialNumber
            VuSoftwareIdentification,       // VuSoftwareIdentification
            VuManufacturingDate,            // TimeReal
            VuApprovalNumber,               // A5String
            VuGeneration,                   // Integer8
            VuAbility,                      // Octet(1)
            VuDigitalMapVersion             // A5String
        }

        /// <summary>
        /// targetSizeOfStructure is ignored; the lengths passed to A5String and OctetString (16,
        /// 16, 1 and 12) are fixed here rather than derived from it.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.VuManufacturerName, new Name());
            // The address member is a nested Address structure, whose code page and 35-byte text
            // can be turned into a string through its Decoded property.
            Add(StructureContent.VuManufacturerAddress, new Address());
            Add(StructureContent.VuPartNumber, new A5String(16));
            Add(StructureContent.VuSerialNumber, new ExtendedSerialNumber());
            Add(StructureContent.VuSoftwareIdentification, new VuSoftwareIdentification());
            Add(StructureContent.VuManufacturingDate, new TimeReal());
            Add(StructureContent.VuApprovalNumber, new A5String(16));
            Add(StructureContent.VuGeneration, new Integer8());
            // VuAbility is kept as a one-byte OctetString rather than an integer, so it is exposed
            // as a raw byte.
            Add(StructureContent.VuAbility, new OctetString(1));
            Add(StructureContent.VuDigitalMapVersion, new A5String(12));
        }

        public Name VuManufacturerName => (Name)this[StructureContent.VuManufacturerName];
        public Address VuManufacturerAddress => (Address)this[StructureContent.VuManufacturerAddress];
        public A5String VuPartNumber => (A5String)this[StructureContent.VuPartNumber];
        public ExtendedSerialNumber VuSerialNumber => (ExtendedSerialNumber)this[StructureContent.VuSerialNumber];
        public VuSoftwareIdentification VuSoftwareIdentification => (VuSoftwareIdentification)this[StructureContent.VuSoftwareIdentification];
        public TimeReal VuManufacturingDate => (TimeReal)this[StructureContent.VuManufacturingDate];
        public A5String VuApprovalNumber => (A5String)this[StructureContent.VuApprovalNumber];
        public Integer8 VuGeneration => (Integer8)this[StructureContent.VuGeneration];
        public OctetString VuAbility => (OctetString)this[StructureContent.VuAbility];
        public A5String VuDigitalMapVersion => (A5String)this[StructureContent.VuDigitalMapVersion];
    }
}
