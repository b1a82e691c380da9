/*
 * Holds VuActivityChangeInfo entries but measures them with the entry size reported by
 * ActivityChangeInfoBase, allowing an empty list.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class VuActivityChangeInfoList
        : ElementaryList<int, VuActivityChangeInfo>
    {
        public VuActivityChangeInfoList(int targetSizeOfStructure)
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
                // A minimum of 0 lets the list be empty.
                return 0;
            }
        }

        /// <summary>
        /// Allows at most 1440 entries; the value is computed once when the type is initialized.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = ActivityChangeInfoBase.GetActivityChangeInfoStructureSize() * 1440;
    }
}
