/*
 * Lays out the card's ICC identification as six fields in a fixed order. They are a one-byte
 * clockStop, a nested ExtendedSerialNumber, an eight-character A5String approval number, then
 * one-, five- and two-byte octet strings. Members are stored as IElementaryData, so each typed
 * property casts its member back to the class added in CreateStructureMembers.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// ICC identification
    /// </summary>
    public class CardIccIdentification : ElementaryStaticStruct<CardIccIdentification.StructureContent, IElementaryData>
    {
        #region Structure description
        public enum StructureContent
        {
            clockStop,                   // OctetString(1)
            cardExtendedSerialNumber,   // ExtendedSerialNumber
            cardApprovalNumber,         // 8 alphanumeric characters
            cardPersonaliserID,         // OctetString(1)
            embedderIcAssemblerId,      // OctetString(5)
            icIdentifier,               // OctetString(2)
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Clear removes earlier members first. The size argument is unused because every field
        /// size is fixed. The nested ExtendedSerialNumber brings its own four sub-fields.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.clockStop, new OctetString(1));
            Add(StructureContent.cardExtendedSerialNumber, new ExtendedSerialNumber());
            Add(StructureContent.cardApprovalNumber, new A5String(8));
            Add(StructureContent.cardPersonaliserID, new OctetString(1));
            Add(StructureContent.embedderIcAssemblerId, new OctetString(5));
            Add(StructureContent.icIdentifier, new OctetString(2));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each cast must match the type added for that key in CreateStructureMembers. If one is
        /// changed without the other, reading the property throws InvalidCastException.
        /// </summary>
        public OctetString clockStop
        {
            get { return (OctetString)this[StructureContent.clockStop]; }
        }
        public ExtendedSerialNumber cardExtendedSerialNumber
        {
            get { return (ExtendedSerialNumber)this[StructureContent.cardExtendedSerialNumber]; }
        }
        public A5String cardApprovalNumber
        {
            get { return (A5String)this[StructureContent.cardApprovalNumber]; }
        }
        public OctetString cardPersonaliserID
        {
            get { return (OctetString)this[StructureContent.cardPersonaliserID]; }
        }
        public OctetString embedderIcAssemblerId
        {
            get { return (OctetString)this[StructureContent.embedderIcAssemblerId]; }
        }
        public OctetString icIdentifier
        {
            get { return (OctetString)this[StructureContent.icIdentifier]; }
        }
        #endregion
    }
}
