/*
 * Splits the target size into 6 equally sized CardEventRecordList elements; a size that is not a
 * multiple of 6 makes FixedSizeList throw.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardEventRecords
        : FixedSizeList<int, CardEventRecordList>
    {
        public CardEventRecords(int targetSizeOfStructure)
            : base(targetSizeOfStructure, 6)
        { }
    }
}
