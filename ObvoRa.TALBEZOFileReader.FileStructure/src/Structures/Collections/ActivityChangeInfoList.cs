/*
 * Holds ActivityChangeInfo entries keyed by int and reports the byte range such a list may occupy,
 * measured in whole entries of the size that ActivityChangeInfoBase reports.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class ActivityChangeInfoList
        : ElementaryList<int, ActivityChangeInfo>
    {
        public ActivityChangeInfoList(int targetSizeOfStructure)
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
                return _minPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// The upper bound is 1440 entries and the lower bound, on the next line, is exactly one
        /// entry; both are computed once when the type is initialized.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = ActivityChangeInfoBase.GetActivityChangeInfoStructureSize() * 1440;
        static readonly int _minPossibleDataStructureSize = ActivityChangeInfoBase.GetActivityChangeInfoStructureSize();
    }
}
