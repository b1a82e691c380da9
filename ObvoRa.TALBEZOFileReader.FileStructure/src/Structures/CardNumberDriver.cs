/*
 * Holds the same three-part card number layout as CardNumber, A5String parts constructed with 14,
 * 1 and 1, but has no validity property. ToString always joins the three parts in order with no
 * check, so an unfilled number yields whatever the parts' own ToString returns rather than an
 * empty string.
 */
using System.Text;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardNumberDriver : ElementaryStaticStruct<CardNumberDriver.StructureContent, A5String>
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

        #endregion

        public override string ToString()
        {
            var outValue = new StringBuilder();
            outValue.Append(driverIdentification.ToString());
            outValue.Append(cardReplacementIndex.ToString());
            outValue.Append(cardRenewalIndex.ToString());

            return outValue.ToString();
        }
    }
}
