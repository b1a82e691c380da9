/*
 * Lists SpecificConditionRecord entries by int key for vehicle-unit data, allowing anything from
 * an empty list up to a fixed number of records.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class VuSpecificConditionRecordList
        : ElementaryList<int, SpecificConditionRecord>
    {
        public VuSpecificConditionRecordList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }
        
        /// <summary>
        /// Passes 0 as the target size to the base list.
        /// </summary>
        public VuSpecificConditionRecordList()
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
                return 0;
            }
        }

        /// <summary>
        /// Allows at most 65534 records, sized from a default instance created once at type
        /// initialization.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new SpecificConditionRecord().DataStructureSize * 65534;
    }
}
