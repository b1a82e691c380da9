/*
 * Reads a second-generation record block: a header with the record type, the size of one record
 * and the number of records, followed by that many records of type TElement. Parse rebuilds the
 * three header members and reads them through the base parser as a fixed-length collection. It
 * then checks the type byte against the type given to the constructor, and only after that adds
 * and parses the Records array, sized from the header. On any failure the members are reset to
 * empty defaults and the error is rethrown wrapped in ListParseException.
 */
using System;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class MainLevelSecondGenRecordArray<TElement> : ElementaryDynamicStruct<MainLevelSecondGenRecordArray<TElement>.StructureContent, IElementaryData>
        where TElement : IElementaryStruct, new()
    {
        /// <summary>
        /// Must equal the combined size of the three header members added in
        /// CreateStructureMembers, because ParseStaticPartOfStructure uses it to limit the base
        /// parser to the header.
        /// </summary>
        private const int _staticPartDataStructureSize = 5; //typ rekordu + rozmiaj pojedynczego rekordu + liczba rekordów
        private readonly RecordTypeEnum _recordType;

        public MainLevelSecondGenRecordArray(RecordTypeEnum recordType)
            : base(0)
        {
            _recordType = recordType;
        }

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // The throwaway empty array is built with the currently held RecordSize, so the
                // result follows the header as last parsed.
                return StaticPartDataStructureSize + new ElementaryArray<TElement>(RecordSize, 0).MaxPossibleDataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new ElementaryArray<TElement>(RecordSize, 0).MinPossibleDataStructureSize;
            }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.RecordType, new OctetString(1));
            Add(StructureContent.RecordSize, new Integer16());
            Add(StructureContent.NoOfRecords, new Integer16());
        }

        public OctetString RecordType
        {
            get { return (OctetString)this[StructureContent.RecordType]; }
        }

        public Integer16 RecordSize
        {
            get { return (Integer16)this[StructureContent.RecordSize]; }
        }

        public Integer16 NoOfRecords
        {
            get
            {
                // When the member is absent, a fresh default Integer16 is returned instead of
                // indexing.
                if (!ContainsKey(StructureContent.NoOfRecords))
                    return new Integer16();
                return (Integer16)this[StructureContent.NoOfRecords];
            }
        }

        public ElementaryArray<TElement> Records
        {
            get
            {
                // Stays null until Parse adds the array; after a failed Parse it is an empty
                // array, not null.
                if (!ContainsKey(StructureContent.Records))
                    return null;
                return (ElementaryArray<TElement>) this[StructureContent.Records];
            }
        }

        public override int Parse(ref Byte[] data, int startPosition)
        {
            CreateStructureMembers(0);
            int length = 0;
            try
            {
                length += ParseStaticPartOfStructure(ref data, startPosition);
                ValidateRecordType();
                // The array can only be created here, once the header has supplied the record size
                // and count.
                Add(StructureContent.Records, new ElementaryArray<TElement>(RecordSize, NoOfRecords));
                if (NoOfRecords > 0)
                {
                    // Records are read from just after the header: with startPosition 100 and a
                    // 5-byte header they start at 105, and the returned length is 5 plus the bytes
                    // the array consumed.
                    length += Records.Parse(ref data, startPosition + length);
                }
            }
            catch (Exception e)
            {
                // Leaves a complete set of empty members, so the accessors still return values
                // after the exception.
                Clear();
                Add(StructureContent.RecordType, new OctetString(1));
                Add(StructureContent.RecordSize, new Integer16());
                Add(StructureContent.NoOfRecords, new Integer16());
                Add(StructureContent.Records, new ElementaryArray<TElement>(0, 0));
                throw new ListParseException(e);
            }
            return length;
        }

        private int ParseStaticPartOfStructure(ref Byte[] data, int startPosition)
        {
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private void ValidateRecordType()
        {
            // The expected type is cast to byte, so only its low eight bits count, and it is
            // formatted as two hex digits: 0x05 gives "05". The "-" removal has no effect on a
            // single byte.
            String recordType = BitConverter.ToString(new[] { (byte)_recordType });
            recordType = recordType.Replace("00", "");
            recordType = recordType.Replace("-", "");
            // The check passes only when the parsed RecordType's text equals that hex text; inside
            // Parse, a mismatch ends in ListParseException.
            if (recordType != RecordType.ToString())
                throw new Exception(String.Format("Oczekiwano typu {0} natomiast otrzymano {1}", recordType, RecordType.ToString()));
        }

        private int StaticPartDataStructureSize
        {
            get { return _staticPartDataStructureSize; }
        }

        /// <summary>
        /// Treść podstawowego wykazu zdarzeń 2 generacji bez bloku podpisu 
        /// </summary>
        public enum StructureContent
        {
            RecordType,
            RecordSize,
            NoOfRecords,
            Records
        }
    }
}
