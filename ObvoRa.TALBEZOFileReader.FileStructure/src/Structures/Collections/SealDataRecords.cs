/*
 * Divides the target size into 5 equal SealDataVu elements; each bound is the bound of a default
 * SealDataVu multiplied by 5.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class SealDataRecords
        : FixedSizeList<int, SealDataVu>
    {
        public SealDataRecords(int targetSizeOfStructure)
            : base(targetSizeOfStructure, 5)
        { }
    }
}
