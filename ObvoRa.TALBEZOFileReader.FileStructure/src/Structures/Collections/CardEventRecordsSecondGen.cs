/*
 * Works like CardEventRecords but splits into 11 CardEventRecordList elements, so the target size
 * must be a multiple of 11.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardEventRecordsSecondGen
        : FixedSizeList<int, CardEventRecordList>
    {
        public CardEventRecordsSecondGen(int targetSizeOfStructure)
            : base(targetSizeOfStructure, 11)
        { }
    }
}
