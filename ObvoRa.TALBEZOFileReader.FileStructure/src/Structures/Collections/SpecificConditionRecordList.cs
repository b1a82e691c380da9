/*
 * Lists SpecificConditionRecord entries by int key and reports byte bounds derived from one
 * record's own minimum and maximum sizes.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class SpecificConditionRecordList
        : ElementaryList<int, SpecificConditionRecord>
    {
        public SpecificConditionRecordList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }

        /// <summary>
        /// Passes 0 as the target size to the base list.
        /// </summary>
        public SpecificConditionRecordList()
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
        /// Both bounds use 56 records, so they differ only where the record's own minimum and
        /// maximum sizes differ; both are computed once.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new SpecificConditionRecord().MaxPossibleDataStructureSize * 56;
        static readonly int _minPossibleDataStructureSize = new SpecificConditionRecord().MinPossibleDataStructureSize * 56;
    }
}
