/*
 * Holds driving-licence details as three fixed members: the issuing authority's name, the issuing
 * nation code and a 16-character licence number. Each member is read back through a typed
 * property.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// CardDrivingLicenceInformation_t
    /// </summary>
    public class CardDrivingLicenceInformation : ElementaryStaticStruct<CardDrivingLicenceInformation.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            /// <summary>
            /// The enum order matches the order in which CreateStructureMembers adds the members.
            /// </summary>
            drivingLicenceIssuingAuthority, // Name
            drivingLicenceIssuingNation,    // NationNumeric
            drivingLicenceNumber            // A5String
        }

        /// <summary>
        /// targetSizeOfStructure is ignored, so the layout is set by the three member types alone.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.drivingLicenceIssuingAuthority, new Name());
            Add(StructureContent.drivingLicenceIssuingNation, new NationNumeric());
            Add(StructureContent.drivingLicenceNumber, new A5String(16)); // decimal size of drivingLicenceNumber
        }

        public Name drivingLicenceIssuingAuthority => (Name)this[StructureContent.drivingLicenceIssuingAuthority];
        public NationNumeric drivingLicenceIssuingNation => (NationNumeric)this[StructureContent.drivingLicenceIssuingNation];
        public A5String drivingLicenceNumber => (A5String)this[StructureContent.drivingLicenceNumber];
    }
}
