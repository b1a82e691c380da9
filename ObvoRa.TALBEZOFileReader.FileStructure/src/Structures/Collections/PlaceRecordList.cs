/*
 * Lists PlaceRecord entries by int key and reports byte bounds derived from one record's own
 * minimum and maximum sizes.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class PlaceRecordList
        : ElementaryList<int, PlaceRecord>
    {
        public PlaceRecordList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }

        /// <summary>
        /// Passes 0 as the target size to the base list.
        /// </summary>
        public PlaceRecordList()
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
        /// The bounds run from 84 records at the minimum record size to 112 records at the maximum;
        /// each comes from a default instance created once at type initialization.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new PlaceRecord().MaxPossibleDataStructureSize * 112;
        static readonly int _minPossibleDataStructureSize = new PlaceRecord().MinPossibleDataStructureSize * 84;
    }
}
