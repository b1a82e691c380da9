/*
 * Holds the current date and time as a single TimeReal member. Minimum and maximum sizes both
 * equal DataStructureSize, so only one size is allowed.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class CurrentDateTimeRecord : ElementaryStruct<CurrentDateTimeRecord.StructureContent, IElementaryData>
    {
        public override int MaxPossibleDataStructureSize => DataStructureSize;
        public override int MinPossibleDataStructureSize => DataStructureSize;

        public enum StructureContent
        {
            CurrentDateTime
        }

        /// <summary>
        /// targetSizeOfStructure is ignored, and the one member is always a TimeReal.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.CurrentDateTime, new DataTypes.TimeReal());
        }

        public DataTypes.TimeReal CurrentDateTime => ( this[StructureContent.CurrentDateTime] as DataTypes.TimeReal )!;

    }
}
