/*
 * Wraps one collection of card fault records as a fixed-layout structure whose size bounds are
 * those of the collection. CreateStructureMembers rebuilds the single member from scratch and
 * hands it the full target size, and the property returns it without a cast.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardFaultData : ElementaryStaticStruct<CardFaultData.StructureContent, CardFaultRecords>
    {
        public enum StructureContent
        {
            cardFaultRecords
        }

        /// <summary>
        /// Read once per type from an empty collection, so the bounds do not depend on this
        /// instance's contents.
        /// </summary>
        private static readonly int _maxPossibleDataStructureSize = new CardFaultRecords(0).MaxPossibleDataStructureSize;
        private static readonly int _minPossibleDataStructureSize = new CardFaultRecords(0).MinPossibleDataStructureSize;

        public override int MaxPossibleDataStructureSize
        {
            get { return _maxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return _minPossibleDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.cardFaultRecords, new CardFaultRecords(targetSizeOfStructure));
        }

        #region Properties

        public CardFaultRecords cardFaultRecords
        {
            get { return this[StructureContent.cardFaultRecords]; }
        }

        #endregion
    }
}
