/*
 * Parses time adjustment data: an Integer8 counter and, when it is positive, a
 * VuTimeAdjustmentRecordList holding that many VuTimeAdjustmentRecord entries read immediately
 * after it. Each Parse starts from a fresh counter and sets the expected size to the counter's
 * size for the base parse. It returns the counter bytes plus the list bytes.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuTimeAdjustmentData : ElementaryDynamicStruct<VuTimeAdjustmentData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfVuTimeAdjRecords, VuTimeAdjustmentRecords
        }

        public VuTimeAdjustmentData() : base(0) { }

        #region FileStruct Impementation
        public override int MaxPossibleDataStructureSize
        {
            // Counter size plus the maximum an empty time adjustment record list reports.
            get { return StaticPartDataStructureSize + new VuTimeAdjustmentRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            // The minimum also adds what an empty time adjustment record list reports as its
            // minimum, on top of the counter.
            get { return StaticPartDataStructureSize + new VuTimeAdjustmentRecordList(0).MinPossibleDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Only the counter exists until Parse knows how many records follow; the size argument
            // is ignored.
            Add(StructureContent.NoOfVuTimeAdjRecords, new Integer8());
        }
        #endregion

        public Integer8 NoOfVuTimeAdjRecords
        {
            get { return (Integer8)this[StructureContent.NoOfVuTimeAdjRecords]; }
        }

        public VuTimeAdjustmentRecordList VuTimeAdjustmentRecords
        {
            // Null until a Parse reads a positive count.
            get { return ContainsKey(StructureContent.VuTimeAdjustmentRecords) ? (VuTimeAdjustmentRecordList)this[StructureContent.VuTimeAdjustmentRecords] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            // Earlier records are dropped so each Parse reflects only the current data.
            CreateStructureMembers(0);

            int parsedBytes = 0;
            parsedBytes += ParseStaticPartOfStructure(ref data, startPosition);

            if ((int)NoOfVuTimeAdjRecords > 0)
            {
                // A count of 2 asks the list for twice one record's size, and the list starts
                // where the counter ended.
                int vuTimeAdjustmentRecordCollectionSize = (int)NoOfVuTimeAdjRecords * new VuTimeAdjustmentRecord().DataStructureSize;
                Add(StructureContent.VuTimeAdjustmentRecords, new VuTimeAdjustmentRecordList(vuTimeAdjustmentRecordCollectionSize));
                parsedBytes += VuTimeAdjustmentRecords.Parse(ref data, startPosition + parsedBytes);
            }
            return parsedBytes;
        }

        #region Private Methods
        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // The expected size becomes the counter's size, so
            // GetDataStructureSizeForParseValidation reports exactly the member base.Parse reads.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfVuTimeAdjRecords.DataStructureSize; }
        }
        #endregion

    }
}
