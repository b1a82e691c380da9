/*
 * Groups a full card number from three typed members: card type, issuing member state and card
 * number. They sit in a fixed-size structure whose properties cast each IElementaryData member
 * back to its class.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class FullCardNumber : ElementaryStaticStruct<FullCardNumber.StructureContent, IElementaryData>
    {
        #region Structure description
        public enum StructureContent
        {
            cardType,
            cardIssuingMemberState,
            cardNumber,
        }
        #endregion

        #region Overridden Members

        /// <summary>
        /// Clear runs first, then three Adds in enum order. The size argument is unused because
        /// every member brings its own size.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.cardType, new EquipmentType());
            Add(StructureContent.cardIssuingMemberState, new NationNumeric());
            Add(StructureContent.cardNumber, new CardNumber());
        }
        #endregion

        #region Properties

        public EquipmentType cardType
        {
            get { return (EquipmentType)this[StructureContent.cardType]; }
        }
        public NationNumeric cardIssuingMemberState
        {
            get { return (NationNumeric)this[StructureContent.cardIssuingMemberState]; }
        }
        public CardNumber cardNumber
        {
            get { return (CardNumber)this[StructureContent.cardNumber]; }
        }
        #endregion
    }
}
