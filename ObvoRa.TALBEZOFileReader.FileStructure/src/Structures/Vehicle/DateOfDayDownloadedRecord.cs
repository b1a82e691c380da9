/*
 * Wraps a single TimeReal, the downloaded day, as a record whose allowed size is fixed to its
 * current size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DateOfDayDownloadedRecord : ElementaryStruct<DateOfDayDownloadedRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            DateOfDayDownloaded
        }

        /// <summary>
        /// targetSizeOfStructure is ignored, because TimeReal is created without a size.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.DateOfDayDownloaded, new TimeReal());
        }

        /// <summary>
        /// Max and min both return DataStructureSize, so the allowed range collapses to the one
        /// current size.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return DataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return DataStructureSize;
            }
        }


        public TimeReal DateOfDayDownloaded
        {
            get { return (TimeReal)this[StructureContent.DateOfDayDownloaded]; }
        }
    }
}
