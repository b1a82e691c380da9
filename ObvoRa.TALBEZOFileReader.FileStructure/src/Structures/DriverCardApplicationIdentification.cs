/*
 * Describes the driver card's application identification: the card type, a two-byte structure
 * version, and five counts and lengths read as Integer8 or Integer16. The fields are fixed in size
 * and stored as IElementaryData, so each property casts its member back to the type created in
 * CreateStructureMembers.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class DriverCardApplicationIdentification : ElementaryStaticStruct<DriverCardApplicationIdentification.StructureContent, IElementaryData>
    {
        #region Structure description
        public enum StructureContent
        {
            typeOfTachographCardId,         // EquipmentType
            cardStructureVersion,           // OctetString(2)
            noOfEventsPerType,              // Integer8
            noOfFaultsPerType,              // Integer8
            activityStructureLength,        // Integer16
            noOfCardVehicleRecords,         // Integer16
            noOfCardPlaceRecords,           // Integer8
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Adds the seven fields in enum order after Clear drops any earlier set. The size argument
        /// is unused because nothing here varies in length. If a member type is changed here, the
        /// matching property cast must change too, or reading that property throws
        /// InvalidCastException.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.typeOfTachographCardId, new EquipmentType());
            Add(StructureContent.cardStructureVersion, new OctetString(2));
            Add(StructureContent.noOfEventsPerType, new Integer8());
            Add(StructureContent.noOfFaultsPerType, new Integer8());
            Add(StructureContent.activityStructureLength, new Integer16());
            Add(StructureContent.noOfCardVehicleRecords, new Integer16());
            Add(StructureContent.noOfCardPlaceRecords, new Integer8());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Uses the same EquipmentType class that FullCardNumber and ExtendedSerialNumber use for
        /// their type fields.
        /// </summary>
        public EquipmentType typeOfTachographCardId
        {
            get { return (EquipmentType)this[StructureContent.typeOfTachographCardId]; }
        }

        public OctetString cardStructureVersion
        {
            get { return (OctetString)this[StructureContent.cardStructureVersion]; }
        }

        public Integer8 noOfEventsPerType
        {
            get { return (Integer8)this[StructureContent.noOfEventsPerType]; }
        }

        public Integer8 noOfFaultsPerType
        {
            get { return (Integer8)this[StructureContent.noOfFaultsPerType]; }
        }

        public Integer16 activityStructureLength
        {
            get { return (Integer16)this[StructureContent.activityStructureLength]; }
        }

        public Integer16 noOfCardVehicleRecords
        {
            get { return (Integer16)this[StructureContent.noOfCardVehicleRecords]; }
        }

        public Integer8 noOfCardPlaceRecords
        {
            get { return (Integer8)this[StructureContent.noOfCardPlaceRecords]; }
        }
        #endregion
    }
}
