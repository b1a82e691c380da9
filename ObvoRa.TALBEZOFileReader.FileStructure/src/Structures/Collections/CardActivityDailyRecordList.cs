/*
 * Parses a block of daily activity records that is stored as a cyclic buffer. The caller sets the
 * oldest and newest record pointers first. Parse then copies the block out of the input and passes
 * it, with the oldest pointer, to CyclicBuffer.ConvertToLinera. It then reads variable-size
 * CardActivityDailyRecord entries one after another until it passes the real length that
 * CyclicBuffer reports. The size limits come from fixed counts of days and activity changes, not
 * from a count of elements.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using Resources = ObvoRa.Localization.Properties.Resources;
using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    public class CardActivityDailyRecordList
       : ElementaryDynamicStruct<int, CardActivityDailyRecord>
    {
        #region Constructor

        public CardActivityDailyRecordList(
            int expectedCollectionSizeInByte)
            : base(expectedCollectionSizeInByte)
        { }

        #endregion

        #region Overrides of Elementary Struct

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // With 28 days, the upper bound counts 28 × 240 = 6720 activity changes plus 28
                // static day parts.
                return (_numberOfDaysStored * _maxNumberOfActivityChangesStored * ActivityChangeInfoBase.GetActivityChangeInfoStructureSize())
                    + (_numberOfDaysStored * CardActivityDailyRecord.GetStaticPartDataStructureSize());
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                // The lower bound counts 28 × 93 = 2604 activity changes plus the same 28 static
                // day parts.
                return (_numberOfDaysStored * _minNumberOfActivityChangesStored * ActivityChangeInfoBase.GetActivityChangeInfoStructureSize())
                    + (_numberOfDaysStored * CardActivityDailyRecord.GetStaticPartDataStructureSize());
            }
        }

        public override int DataStructureSize
        {
            get
            {
                // Returns the size given to the constructor rather than a sum of members, because
                // the members only exist after Parse.
                return ExpectedCollectionSizeInByte;
            }
        }

        /// <summary>
        /// Both pointers are write-only and must be set before Parse; if they are not set, Parse
        /// uses their default of 0.
        /// </summary>
        public int PointerOldestDayRecord { set { _pointerOldestDayRecord = value; } }
        public int PointerNewestRecord { set { _pointerNewestRecord = value; } }
        #endregion

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // This function is NOP, since this is a dynamic structure.
        }

        public override int Parse(ref Byte[] data, int startPosition)
        {
            ValidateBasicParseConditions(ref data, startPosition);

            // Example: if 200 bytes are expected but only 90 remain after startPosition, only
            // those 90 bytes are copied, so Array.Copy stays within the input array.
            var elementSize = DataStructureSize;
            // to prevent parsing too far behind last structure element
            if (elementSize >= data.Length - startPosition)
                elementSize = data.Length - startPosition;

            var dataOfThisStructure = ExctractDataDedicatedForThisStructureOnly(ref data, startPosition, elementSize);
            var realLengthOfCyclicBuffer = CyclicBuffer.GetCyclicBufferRealLength(
                _pointerOldestDayRecord,
                _pointerNewestRecord,
                elementSize);

            // Earlier entries are dropped so that parsing again does not append to them;
            // Add(Count, ...) then keys the new records 0, 1, 2 in parse order.
            Clear();
            int currentPosition = 0;
            while (currentPosition <= realLengthOfCyclicBuffer)
            {
                CardActivityDailyRecord newRecord = new CardActivityDailyRecord();
                newRecord.Parse(ref dataOfThisStructure, currentPosition);
                Add(Count, newRecord);
                currentPosition += newRecord.DataStructureSize;
            }

            // The returned value is an offset within the linearized copy, not within the caller's
            // array.
            return currentPosition;
        }

        byte[] ExctractDataDedicatedForThisStructureOnly(
            ref byte[] data,
            int dataStartPosition,
            int destinationStructureSize)
        {
            Byte[] dataOfRequestedLength = new Byte[destinationStructureSize];
            // The oldest-day pointer becomes the start offset for linearizing; the newest pointer
            // is used only to compute the real length.
            var startOffsetToStartElementalyParsing = _pointerOldestDayRecord;
            Array.Copy(data, dataStartPosition, dataOfRequestedLength, 0, destinationStructureSize);
            return CyclicBuffer.ConvertToLinera(dataOfRequestedLength, startOffsetToStartElementalyParsing);
        }

        protected override int GetDataStructureSizeForParseValidation()
        {
            // Validation checks the remaining data against the minimum size instead of the
            // constructor size, and the clamp in Parse then handles blocks that are shorter than
            // expected.
            return MinPossibleDataStructureSize;
        }

        const int _numberOfDaysStored = 28;
        const int _minNumberOfActivityChangesStored = 93;
        const int _maxNumberOfActivityChangesStored = 240;

        private int _pointerOldestDayRecord;
        private int _pointerNewestRecord;
    }
}
