/*
 * Describes the vehicle unit's identification as seven fixed members: the manufacturer's name and
 * address, a part number, a serial number, a nested software identification structure, a
 * manufacturing date and an approval number. CreateStructureMembers creates these under enum keys.
 * The typed properties cast the stored IElementaryData entries back to those concrete types.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuIdentification : ElementaryStaticStruct<VuIdentification.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means a repeated call rebuilds the members instead of keeping earlier
            // ones.
            this.Clear();
            this.Add(StructureContent.VuManufacturerName, new Name());
            this.Add(StructureContent.VuManufacturerAddress, new Address());
            // The part number and approval number are both A5String members, built with 16 and 8
            // respectively. That argument is the only difference between the two.
            this.Add(StructureContent.VuPartNumber, new A5String(16));
            this.Add(StructureContent.VuSerialNumber, new ExtendedSerialNumber());
            // This member is itself a composite structure, not a single value.
            this.Add(StructureContent.VuSoftwareIdentification, new VuSoftwareIdentification());
            this.Add(StructureContent.VuManufacturingDate, new TimeReal());
            this.Add(StructureContent.VuApprovalNumber, new A5String(8));
        }

        public Name VuManufacturerName { get { return (Name)this[StructureContent.VuManufacturerName]; } }
        public Address VuManufacturerAddress { get { return (Address)this[StructureContent.VuManufacturerAddress]; } }
        public A5String VuPartNumber { get { return (A5String)this[StructureContent.VuPartNumber]; } }
        public ExtendedSerialNumber VuSerialNumber { get { return (ExtendedSerialNumber)this[StructureContent.VuSerialNumber]; } }
        /// <summary>
        /// The property has the same name as its type; inside the cast, C# resolves
        /// VuSoftwareIdentification to the type, so the getter compiles and returns the stored
        /// entry.
        /// </summary>
        public VuSoftwareIdentification VuSoftwareIdentification { get { return (VuSoftwareIdentification)this[StructureContent.VuSoftwareIdentification]; } }
        public TimeReal VuManufacturingDate { get { return (TimeReal)this[StructureContent.VuManufacturingDate]; } }
        public A5String VuApprovalNumber { get { return (A5String)this[StructureContent.VuApprovalNumber]; } }

        public enum StructureContent
        {
            /// <summary>
            ///  vuManufacturerName
            /// </summary>
            VuManufacturerName,

            /// <summary>
            /// vuManufacturerAddress
            /// </summary>
            VuManufacturerAddress,

            /// <summary>
            /// vuPartNumber
            /// </summary>
            VuPartNumber,

            /// <summary>
            /// vuSerialNumber
            /// </summary>
            VuSerialNumber,

            /// <summary>
            /// vuSoftwareIdentification
            /// </summary>
            VuSoftwareIdentification,

            /// <summary>
            /// vuManufacturingDate
            /// </summary>
            VuManufacturingDate,

            /// <summary>
            /// vuApprovalNumber
            /// </summary>
            VuApprovalNumber
        }
    }
}
