/*
 * Reads the driver activity area: two pointer fields followed by a list of daily records that
 * fills the rest of the target size. CreateStructureMembers must run first, with the total size,
 * because it sizes the list and sets the expected collection size. Parse then reads the pointers,
 * passes their values into the list and lets the list parse the remaining bytes. The size bounds
 * are the pointer bytes plus the list's own bounds.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
    using System.Collections.Generic;

    public class CardDriverActivity : ElementaryDynamicStruct<CardDriverActivity.StructureContent, IElementaryData>
    {
        #region Structure description

        public enum StructureContent
        {
            activityPointerOldestDayRecord, // 16  Oldest Daily Record
            activityPointerNewestRecord,    // 16  Newest Daily Record
            activityDailyRecords,           // CardActivityDailyRecord[]
        }


        #endregion

        #region Constructors

        public CardDriverActivity() : base(0)
        { }

        #endregion

        #region Overridden Members

        #region ExpectedDataStructureSize

        /// <summary>
        /// Parse validation checks against the minimum size rather than an exact one, since the
        /// record list varies in length.
        /// </summary>
        protected override int GetDataStructureSizeForParseValidation()
        {
            return MinPossibleDataStructureSize;
        }

        #endregion

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.activityPointerOldestDayRecord, new Integer16());
            Add(StructureContent.activityPointerNewestRecord, new Integer16());
            // Only the two pointers are present yet, so the static size here is just their bytes.
            // Example: with a target of 100 and pointers totalling 4, the list gets 96 bytes, and
            // 96 also becomes the expected collection size.
            int sizeOfDynamicPart = targetSizeOfStructure - StaticPartDataStructureSize;
            Add(StructureContent.activityDailyRecords, new CardActivityDailyRecordList(sizeOfDynamicPart));
            _expectedCollectionSizeInByte = sizeOfDynamicPart;
        }

        /// <summary>
        /// Does not build members itself; it parses whatever CreateStructureMembers set up, with
        /// each field starting where the previous one ended. Returns the total number of bytes
        /// consumed.
        /// </summary>
        public override int Parse(ref byte[] data, int startPosition)
        {
            ValidateBasicParseConditions(ref data, startPosition);

            int length = 0;

            length += this[StructureContent.activityPointerOldestDayRecord].Parse(ref data, startPosition);
            length += this[StructureContent.activityPointerNewestRecord].Parse(ref data, startPosition + length);
            // The pointer values are handed to the list before its Parse call, so they are in
            // place when the list reads the records.
            this.activityDailyRecords.PointerOldestDayRecord = (int)this.activityPointerOldestDayRecord;
            this.activityDailyRecords.PointerNewestRecord = (int)this.activityPointerNewestRecord;
            length += this.activityDailyRecords.Parse(ref data, startPosition + length);

            return length;
        }

        #endregion

        #region Properties

        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16 activityPointerOldestDayRecord
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16)this[StructureContent.activityPointerOldestDayRecord]; }
        }
        public ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16 activityPointerNewestRecord
        {
            get { return (ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.Integer16)this[StructureContent.activityPointerNewestRecord]; }
        }

        public CardActivityDailyRecordList activityDailyRecords
        {
            get { return (CardActivityDailyRecordList)this[StructureContent.activityDailyRecords]; }
        }
        #endregion


        protected int StaticPartDataStructureSize
        {
            get
            {
                int length = 0;
                foreach (KeyValuePair<StructureContent, IElementaryData> p in this)
                {
                    // The type must match exactly, so every member except the record list counts
                    // toward the static size.
                    if (p.Value.GetType() != typeof(CardActivityDailyRecordList))
                        length += p.Value.DataStructureSize;
                }
                return length;
            }
        }

        override public int MaxPossibleDataStructureSize
        {
            // Reads the current list member, so CreateStructureMembers must have run before these
            // bounds are read.
            get { return StaticPartDataStructureSize + activityDailyRecords.MaxPossibleDataStructureSize; }
        }

        override public int MinPossibleDataStructureSize
        {
            get { return StaticPartDataStructureSize + activityDailyRecords.MinPossibleDataStructureSize; }
        }

    }
}
