/*
 * Count-prefixed block of overspeeding event records: an Integer8 counter followed by that many
 * VuOverSpeedingEventRecord entries. Parse resets the members to the counter alone and reads it
 * through the base class. Only for a count above zero does it size, add and parse a
 * VuOverSpeedingEventRecordList directly after the counter. The records member therefore exists
 * only after a Parse that read a positive count.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuOverSpeedingEventData : ElementaryDynamicStruct<VuOverSpeedingEventData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfVuOverSpeedingEvents, VuOverSpeedingEventRecords
        }

        public VuOverSpeedingEventData() : base(0) { }

        #region FileStruct Impementation
        public override int MaxPossibleDataStructureSize
        {
            // Largest block is the counter plus the maximum an empty record list reports.
            get { return StaticPartDataStructureSize + new VuOverSpeedingEventRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            // A zero count adds no list, so the counter alone is the smallest block.
            get { return StaticPartDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Only the counter is created here; the record list is added later by Parse once the
            // count is known, and the size argument is ignored.
            Add(StructureContent.NoOfVuOverSpeedingEvents, new Integer8());
        }
        #endregion

        public Integer8 NoOfVuOverSpeedingEvents
        {
            get { return (Integer8)this[StructureContent.NoOfVuOverSpeedingEvents]; }
        }

        public VuOverSpeedingEventRecordList VuOverSpeedingEventRecords
        {
            // Returns null until a Parse has read a count above zero.
            get { return ContainsKey(StructureContent.VuOverSpeedingEventRecords) ? (VuOverSpeedingEventRecordList)this[StructureContent.VuOverSpeedingEventRecords] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            // Resetting drops any record list left by an earlier Parse before the new count is
            // read.
            CreateStructureMembers(0);

            int parsedBytes = 0;
            parsedBytes += ParseStaticPartOfStructure(ref data, startPosition);

            if ((int)NoOfVuOverSpeedingEvents > 0)
            {
                // List size is the count times one record's size, so a count of 3 asks for three
                // record sizes; the list is read from startPosition plus the bytes the counter
                // consumed.
                int vuOverSpeedingEventRecordCollectionSize = (int)NoOfVuOverSpeedingEvents * new VuOverSpeedingEventRecord().DataStructureSize;
                Add(StructureContent.VuOverSpeedingEventRecords, new VuOverSpeedingEventRecordList(vuOverSpeedingEventRecordCollectionSize));
                parsedBytes += VuOverSpeedingEventRecords.Parse(ref data, startPosition + parsedBytes);
            }
            return parsedBytes;
        }

        #region Private Methods
        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Setting the field to the counter's size makes GetDataStructureSizeForParseValidation
            // report just that size while base.Parse runs, when the counter is the only member.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfVuOverSpeedingEvents.DataStructureSize; }
        }
        #endregion

    }
}
