/*
 * Splits a card number into three A5String parts, constructed with lengths 14, 1 and 1, and
 * rebuilds the text from them. Validity holds when any one part is valid, and ToString returns the
 * joined parts only in that case, otherwise an empty string.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardNumber : ElementaryStaticStruct<CardNumber.StructureContent, A5String>
    {
        public enum StructureContent
        {
            driverIdentification,
            cardReplacementIndex,
            cardRenewalIndex
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.driverIdentification, new A5String(14));
            Add(StructureContent.cardReplacementIndex, new A5String(1));
            Add(StructureContent.cardRenewalIndex, new A5String(1));
        }

        #region Properties

        public A5String driverIdentification
        {
            // The base indexer already yields A5String, so no cast is needed.
            get { return base[StructureContent.driverIdentification]; }
        }

        public A5String cardReplacementIndex
        {
            get { return base[StructureContent.cardReplacementIndex]; }
        }

        public A5String cardRenewalIndex
        {
            get { return base[StructureContent.cardRenewalIndex]; }
        }

        public bool IsValid
        {
            // For example, an invalid identification with a valid renewal index still counts as
            // valid.
            get { return driverIdentification.IsValid || cardReplacementIndex.IsValid || cardRenewalIndex.IsValid; }
        }

        #endregion

        public override string ToString()
        {
            if (IsValid)
            {
                // All three parts are joined even if only one is valid, so invalid parts add
                // whatever their own ToString returns.
                return driverIdentification.ToString() + cardReplacementIndex.ToString() +
                       cardRenewalIndex.ToString();
            }
            return string.Empty;
        }
    }
}
