/*
 * Lists CardVehicleRecordSecondGen entries by int key and reports byte bounds scaled from one
 * second-generation record's own limits.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardVehicleRecordSecondGenList
        : ElementaryList<int, CardVehicleRecordSecondGen>
    {
        public CardVehicleRecordSecondGenList(int targetSizeOfStructure)
            : base(targetSizeOfStructure)
        { }

        /// <summary>
        /// Passes 0 as the target size to the base list.
        /// </summary>
        public CardVehicleRecordSecondGenList()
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
        /// The bounds run from 84 records at the minimum record size to 200 records at the maximum;
        /// each comes from a default instance created once when the type initializes.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new CardVehicleRecordSecondGen().MaxPossibleDataStructureSize * 200;
        static readonly int _minPossibleDataStructureSize = new CardVehicleRecordSecondGen().MinPossibleDataStructureSize * 84;
    }
}
