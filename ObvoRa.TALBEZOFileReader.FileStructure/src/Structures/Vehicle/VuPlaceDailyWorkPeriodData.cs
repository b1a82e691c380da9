/*
 * Reads a place record block laid out as an Integer8 count followed by that many
 * VuPlaceDailyWorkPeriodRecord entries. Parse discards earlier members and reads the count through
 * the base class, with the expected size narrowed to the counter. For a count above zero, it
 * appends a VuPlaceDailyWorkPeriodRecordList sized for exactly that many records and parses it
 * from the next position. Callers get the total bytes consumed.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuPlaceDailyWorkPeriodData : ElementaryDynamicStruct<VuPlaceDailyWorkPeriodData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfPlaceRecords, VuPlaceDailyWorkPeriodRecords
        }

        public VuPlaceDailyWorkPeriodData() : base(0) { }

        #region FileStruct Impementation
        public override int MaxPossibleDataStructureSize
        {
            // Counter size plus the maximum reported by an empty place record list.
            get { return StaticPartDataStructureSize + new VuPlaceDailyWorkPeriodRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            // With no place records the block is only the counter.
            get { return StaticPartDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // The list is left out here because its size depends on the count read during Parse.
            Add(StructureContent.NoOfPlaceRecords, new Integer8());
        }
        #endregion

        public Integer8 NoOfPlaceRecords
        {
            get { return (Integer8)this[StructureContent.NoOfPlaceRecords]; }
        }

        public VuPlaceDailyWorkPeriodRecordList VuPlaceDailyWorkPeriodRecords
        {
            // Null after a Parse that read zero records, or before any Parse.
            get { return ContainsKey(StructureContent.VuPlaceDailyWorkPeriodRecords) ? (VuPlaceDailyWorkPeriodRecordList)this[StructureContent.VuPlaceDailyWorkPeriodRecords] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            // Starts from a fresh counter so records from a previous Parse are gone.
            CreateStructureMembers(0);

            int parsedBytes = 0;
            parsedBytes += ParseStaticPartOfStructure(ref data, startPosition);

            if ((int)NoOfPlaceRecords > 0)
            {
                // A count of 4 gives a list built for four record sizes, which the list's own size
                // check then enforces; it is read right after the counter.
                int vuPlaceDailyWorkPeriodRecordCollectionSize = (int)NoOfPlaceRecords * new VuPlaceDailyWorkPeriodRecord().DataStructureSize;
                Add(StructureContent.VuPlaceDailyWorkPeriodRecords, new VuPlaceDailyWorkPeriodRecordList(vuPlaceDailyWorkPeriodRecordCollectionSize));
                parsedBytes += VuPlaceDailyWorkPeriodRecords.Parse(ref data, startPosition + parsedBytes);
            }
            return parsedBytes;
        }

        #region Private Methods
        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // The expected size is narrowed to the counter so
            // GetDataStructureSizeForParseValidation matches the single member base.Parse sees.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfPlaceRecords.DataStructureSize; }
        }
        #endregion

    }
}
