/*
 * Divides the target size into two CardFaultRecordList halves, so an odd target size makes
 * FixedSizeList throw.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardFaultRecords
        : FixedSizeList<int, CardFaultRecordList>
    {
        public CardFaultRecords(int targetSizeOfStructure)
            : base(targetSizeOfStructure, 2)
        { }
    }
}
