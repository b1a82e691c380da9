/*
 * Lists CardEventRecord entries by int key. Its size bounds are fixed multiples of one record's
 * size, and FixedSizeList reads them when it sizes CardEventRecords and CardEventRecordsSecondGen.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardEventRecordList
        : ElementaryList<int, CardEventRecord>
    {
        public CardEventRecordList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }

        /// <summary>
        /// The parameterless constructor passes 0 as the target size and satisfies the new()
        /// constraint of FixedSizeList.
        /// </summary>
        public CardEventRecordList()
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
        /// The bounds run from 6 to 12 records; the record size is measured from a default
        /// instance, once, at type initialization.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new CardEventRecord().DataStructureSize * 12;
        static readonly int _minPossibleDataStructureSize = new CardEventRecord().DataStructureSize * 6;
    }
}
