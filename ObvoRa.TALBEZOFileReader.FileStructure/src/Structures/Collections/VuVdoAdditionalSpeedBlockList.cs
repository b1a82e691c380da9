/*
 * Lists VuVdoAdditionalSpeedBlock entries by int key, allowing anything from an empty list up to a
 * fixed number of blocks.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class VuVdoAdditionalSpeedBlockList
        : ElementaryList<int, VuVdoAdditionalSpeedBlock>
    {
        public VuVdoAdditionalSpeedBlockList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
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
                // A minimum of 0 means an empty block passes the size bounds.
                return 0;
            }
        }

        /// <summary>
        /// Allows at most 65534 blocks, sized from a default instance created once at type
        /// initialization.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new VuVdoAdditionalSpeedBlock().DataStructureSize * 65534;
    }
}
