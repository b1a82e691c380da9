/*
 * Describes a card's identification block as nine fixed members: issuing member state, card
 * number, issuing authority name, three TimeReal dates for issue, validity begin and expiry,
 * holder name, holder birth date and preferred language. CreateStructureMembers builds them in
 * enum order regardless of the size argument, and each property fetches its member by enum key and
 * casts it to the type added for that key.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardIdentification : ElementaryStaticStruct<CardIdentification.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            cardIssuingMemberState,
            cardNumber,
            cardIssuingAuthorityName,
            cardIssueDate,
            cardValidityBegin,
            cardExpiryDate,
            cardHolderName,
            cardHolderBirthDate,
            cardHolderPreferredLanguage,
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.cardIssuingMemberState, new NationNumeric());
            // The card number is the structured CardNumberDriver, so its three parts can be read
            // one by one, while its ToString joins them.
            Add(StructureContent.cardNumber, new CardNumberDriver());
            Add(StructureContent.cardIssuingAuthorityName, new Name());
            Add(StructureContent.cardIssueDate, new TimeReal());
            Add(StructureContent.cardValidityBegin, new TimeReal());
            Add(StructureContent.cardExpiryDate, new TimeReal());
            Add(StructureContent.cardHolderName, new HolderName());
            // The birth date uses Datef rather than TimeReal, unlike the three card dates above.
            Add(StructureContent.cardHolderBirthDate, new Datef());
            // The preferred language is a fixed A5String built with length argument 2.
            Add(StructureContent.cardHolderPreferredLanguage, new A5String(2));
        }

        #region Properties

        public NationNumeric cardIssuingMemberState
        {
            // Each cast throws InvalidCastException if the stored member's type differs from the
            // one added above, so both places must change together.
            get { return (NationNumeric) this[StructureContent.cardIssuingMemberState]; }
        }

        public CardNumberDriver cardNumber
        {
            get { return (CardNumberDriver) this[StructureContent.cardNumber]; }
        }

        public Name cardIssuingAuthorityName
        {
            get { return (Name) this[StructureContent.cardIssuingAuthorityName]; }
        }

        public TimeReal cardIssueDate
        {
            get { return (TimeReal) this[StructureContent.cardIssueDate]; }
        }

        public TimeReal cardValidityBegin
        {
            get { return (TimeReal) this[StructureContent.cardValidityBegin]; }
        }

        public TimeReal cardExpiryDate
        {
            get { return (TimeReal) this[StructureContent.cardExpiryDate]; }
        }

        public HolderName cardHolderName
        {
            get { return (HolderName) this[StructureContent.cardHolderName]; }
        }

        public Datef cardHolderBirthDate
        {
            get { return (Datef) this[StructureContent.cardHolderBirthDate]; }
        }

        public A5String cardHolderPreferredLanguage
        {
            get { return (A5String) this[StructureContent.cardHolderPreferredLanguage]; }
        }

        #endregion
    }
}
