/*
 * Lists VuVdoAdditionalDataBlock entries by int key, allowing anything from an empty list up to
 * 65534 blocks.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class VuVdoAdditionalDataBlockList
        : ElementaryList<int, VuVdoAdditionalDataBlock>
    {
        public VuVdoAdditionalDataBlockList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }
        
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Unlike the sibling lists, this bound is not cached: each read constructs a new
                // block to measure its size.
                return new VuVdoAdditionalDataBlock().DataStructureSize * 65534;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return 0;
            }
        }
    }
}
