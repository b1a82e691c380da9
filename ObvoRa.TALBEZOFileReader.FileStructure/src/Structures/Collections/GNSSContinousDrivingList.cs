/*
 * Lists GNSSContinousDrivingRecord entries by int key and reports byte bounds derived from one
 * record's own minimum and maximum sizes.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class GNSSContinousDrivingList
        : ElementaryList<int, GNSSContinousDrivingRecord>
    {
        public GNSSContinousDrivingList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }
        
        /// <summary>
        /// Passes 0 as the target size to the base list.
        /// </summary>
        public GNSSContinousDrivingList()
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
        /// The bounds run from 252 records at the minimum record size to 336 records at the
        /// maximum; each comes from a default instance created once at type initialization.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new GNSSContinousDrivingRecord().MaxPossibleDataStructureSize * 336;
        static readonly int _minPossibleDataStructureSize = new GNSSContinousDrivingRecord().MinPossibleDataStructureSize * 252;
    }
}
