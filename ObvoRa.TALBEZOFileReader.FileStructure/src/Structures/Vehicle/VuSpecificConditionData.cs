/*
 * Count-prefixed block of specific condition records: an Integer16 counter followed by that many
 * records, each sized as a SpecificConditionRecord and held in a VuSpecificConditionRecordList.
 * Parse rebuilds the members to the counter alone, reads it through the base class, then, for a
 * positive count, builds and parses the list right after it. Any failure while building or parsing
 * the list leaves a new counter and an empty list in place and is rethrown as ListParseException.
 */
using System;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuSpecificConditionData : ElementaryDynamicStruct<VuSpecificConditionData.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            NoOfSpecificConditionRecords, SpecificConditionRecords
        }

        public VuSpecificConditionData() : base(0) { }

        #region FileStruct Implementation
        public override int MaxPossibleDataStructureSize
        {
            // Counter size plus the maximum an empty condition record list reports.
            get { return StaticPartDataStructureSize + new VuSpecificConditionRecordList(0).MaxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.NoOfSpecificConditionRecords, new Integer16());
        }
        #endregion

        public Integer16 NoOfSpecificConditionRecords
        {
            get { return (Integer16)this[StructureContent.NoOfSpecificConditionRecords]; }
        }

        public VuSpecificConditionRecordList SpecificConditionRecords
        {
            // Null when the last Parse read a count of zero; after a failed list parse it is the
            // empty list added in the catch block.
            get { return ContainsKey(StructureContent.SpecificConditionRecords) ? (VuSpecificConditionRecordList)this[StructureContent.SpecificConditionRecords] : null; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            // Rebuilding to the counter alone removes any list from an earlier Parse.
            CreateStructureMembers(0);

            int parsedBytes = 0;
            parsedBytes += ParseStaticPartOfStructure(ref data, startPosition);

            if ((int)NoOfSpecificConditionRecords > 0)
            {
                try
                {
                    // A count of 5 builds the list for five SpecificConditionRecord sizes and
                    // reads it from startPosition plus the counter's bytes.
                    int vuSpecificConditionRecordCollectionSize = (int)NoOfSpecificConditionRecords * new SpecificConditionRecord().DataStructureSize;
                    Add(StructureContent.SpecificConditionRecords, new VuSpecificConditionRecordList(vuSpecificConditionRecordCollectionSize));
                    parsedBytes += SpecificConditionRecords.Parse(ref data, startPosition + parsedBytes);
                }
                catch (Exception parseError)
                {
                    // Partly parsed state is discarded: the parsed counter is replaced by a new
                    // Integer16 and the records by a list built with size 0, before the original
                    // exception is wrapped and rethrown.
                    Clear();
                    Add(StructureContent.NoOfSpecificConditionRecords, new Integer16());
                    Add(StructureContent.SpecificConditionRecords, new VuSpecificConditionRecordList(0));
                    throw new ListParseException(parseError);
                }
            }
            return parsedBytes;
        }

        #region Private Methods
        private int ParseStaticPartOfStructure(ref byte[] data, int startPosition)
        {
            // Narrowing the expected size to the counter keeps
            // GetDataStructureSizeForParseValidation in line with the only member present during
            // base.Parse.
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private int StaticPartDataStructureSize
        {
            get { return NoOfSpecificConditionRecords.DataStructureSize; }
        }
        #endregion

    }
}
