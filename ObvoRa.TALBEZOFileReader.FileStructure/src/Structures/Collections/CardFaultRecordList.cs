/*
 * Holds CardFaultRecord entries keyed by int and gives byte bounds that FixedSizeList multiplies
 * when CardFaultRecords splits its size into two such lists.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardFaultRecordList
        : ElementaryList<int, CardFaultRecord>
    {
        public CardFaultRecordList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }

        /// <summary>
        /// Passes 0 as the target size so that the type satisfies the new() constraint of
        /// FixedSizeList.
        /// </summary>
        public CardFaultRecordList()
            : base(0)
        { }

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return _maxPossibleDataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return _minPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// The maximum counts 24 records at the record's maximum size and the minimum counts 12
        /// records at its minimum size; both are computed once.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new CardFaultRecord().MaxPossibleDataStructureSize * 24;
        static readonly int _minPossibleDataStructureSize = new CardFaultRecord().MinPossibleDataStructureSize * 12;
    }
}
