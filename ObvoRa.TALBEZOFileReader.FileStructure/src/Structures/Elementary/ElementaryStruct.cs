/*
 * Base for structures made of ordered child elements that parse themselves from a byte array.
 * Parse first runs ValidateBasicParseConditions, then walks the elements in index order, each one
 * starting where the previous one stopped, and returns the total number of bytes consumed.
 * Subclasses supply the minimum and maximum size bounds and decide how members are created. They
 * can also change the size checked during validation by overriding
 * GetDataStructureSizeForParseValidation.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.LINQReplacement;
using Resources = ObvoRa.Localization.Properties.Resources;
using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    public abstract class ElementaryStruct<TKey, TValue> : ElementaryDataContainer<TKey, TValue>, IElementaryStruct
        where TValue : IElementaryData
    {
        public abstract int MaxPossibleDataStructureSize { get; }
        public abstract int MinPossibleDataStructureSize { get; }

        public abstract void CreateStructureMembers(int targetSizeOfStructure);

        /// <summary>
        /// The no-argument form passes a target size of 0.
        /// </summary>
        public void CreateStructureMembers() => CreateStructureMembers(0);

        /// <summary>
        /// Parsing starts at offset 0 of the array.
        /// </summary>
        public int Parse(ref Byte[] data) => Parse(ref data, 0);

        public virtual int DataStructureSize
        {
            get
            {
                return GetDataContainerSize();
            }
        }

        public virtual int Parse(ref Byte[] data, int startPosition)
        {
            ValidateBasicParseConditions(ref data, startPosition);

            int parseIncrement = 0;

            for (var i = 0; i < Count; i++)
            {
                var element = this.ElementAt(i);
                // Each child returns the bytes it consumed; for example, children of 4 and 6 bytes
                // starting at 10 parse at offsets 10 and 14, and the method returns 10.
                parseIncrement += element.Value.Parse(ref data, startPosition + parseIncrement);
            }

            return parseIncrement;
        }

        protected virtual void ValidateBasicParseConditions(
            ref Byte[] data,
            int startPosition)
        {
            // The checks run in a fixed order and the first one that fails throws a
            // FileParseException; a zero-length array always fails the start-position check, since
            // 0 >= 0.
            var dataStructureSize = GetDataStructureSizeForParseValidation();
            if (data == null)
            {
                throw new FileParseException(
                    this,
                    Resources.NoDataToParseException);
            }
            if (startPosition < 0)
            {
                throw new FileParseException(
                    this,
                    Resources.NegativeStartPositionException);
            }
            if (startPosition >= data.Length)
            {
                throw new FileParseException(
                    this,
                    string.Format(
                        Resources.StartPositionOutOfBoundsException,
                        data.Length,
                        startPosition));
            }
            // For example, 20 bytes left when 24 are needed throws here, before any child reads
            // data.
            if (data.Length - startPosition < dataStructureSize)
            {
                throw new FileParseException(
                    this,
                    string.Format(
                        Resources.ParsingTooMuchDataException,
                        data.Length - startPosition,
                        dataStructureSize));
            }
            // This check and the next one compare the structure's own size with its bounds,
            // whatever the input holds.
            if (dataStructureSize < MinPossibleDataStructureSize)
            {
                throw new FileParseException(
                    this,
                    string.Format(
                        Resources.ElementSizeBelowMinimalLevelException,
                        dataStructureSize,
                        MinPossibleDataStructureSize));
            }
            if (dataStructureSize > MaxPossibleDataStructureSize)
            {
                throw new FileParseException(
                    this,
                    string.Format(
                        Resources.ElementSizeAboveMaximalLevelException,
                        dataStructureSize,
                        MaxPossibleDataStructureSize));
            }
        }

        protected virtual int GetDataStructureSizeForParseValidation()
        {
            // By default validation uses the structure's own size; CardActivityDailyRecordList
            // overrides this to validate against its minimum size instead.
            return DataStructureSize;
        }
    }
}
