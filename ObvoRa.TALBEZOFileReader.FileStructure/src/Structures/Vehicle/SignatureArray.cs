/*
 * Reads a signature block laid out like the record arrays: a header with the record type, the size
 * of one record and the number of records, followed by the signature records. Parse reads the
 * header through the base parser and checks the type byte. It then adds a
 * CollectionSignatureRecords built from the header values, the header length and the collection
 * given to the constructor, and parses it right after the header. Unlike
 * MainLevelSecondGenRecordArray, errors are not caught, so a failure propagates unchanged and
 * leaves whatever members had already been added.
 */
using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class SignatureArray : ElementaryDynamicStruct<SignatureArray.StructureContent, IElementaryData>
    {
        private readonly RecordTypeEnum _recordType;
        /// <summary>
        /// Held by reference and passed to every CollectionSignatureRecords this class creates,
        /// including the throwaway ones built for size queries.
        /// </summary>
        private readonly ICollection<IElementaryData> _parsedBytesToVerify;

        private int StaticPartDataStructureSize
        {
            get { return _staticPartDataStructureSize; }
        }

        /// <summary>
        /// Must equal the combined size of the three header members, because
        /// ParseStaticPartOfStructure uses it to limit the base parser to the header.
        /// </summary>
        private const int _staticPartDataStructureSize = 5;

        public SignatureArray(ICollection<IElementaryData> parsedBytesToVerify, RecordTypeEnum recordType) : base (0)
        {
            _parsedBytesToVerify = parsedBytesToVerify;
            _recordType = recordType;
        }

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Built with the currently held RecordSize and zero records, so the result follows
                // the header as last parsed.
                return StaticPartDataStructureSize + new CollectionSignatureRecords(RecordSize, 0, 0, _parsedBytesToVerify).MaxPossibleDataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new CollectionSignatureRecords(RecordSize, 0, 0, _parsedBytesToVerify).MinPossibleDataStructureSize;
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
                if (!ContainsKey(StructureContent.NoOfRecords))
                    return new Integer16();
                return (Integer16)this[StructureContent.NoOfRecords];
            }
        }

        public CollectionSignatureRecords Records
        {
            get
            {
                if (!ContainsKey(StructureContent.Records))
                    return null;
                return (CollectionSignatureRecords) this[StructureContent.Records];
            }
        }
        public override int Parse(ref Byte[] data, int startPosition)
        {
            CreateStructureMembers(0);
            int offset = 0;
            // The header length is kept in its own variable because CollectionSignatureRecords
            // also receives it as a constructor argument.
            int numbersToStartOfRecords = ParseStaticPartOfStructure(ref data, startPosition);
            offset += numbersToStartOfRecords;
            ValidateRecordType();
            Add(StructureContent.Records, new CollectionSignatureRecords(RecordSize, NoOfRecords, numbersToStartOfRecords, _parsedBytesToVerify));
            // With zero records, the Records member still exists but is never parsed, and the
            // returned offset is only the header length.
            if (NoOfRecords > 0)
            {
                // Reads from just after the header, for example from 105 when startPosition is 100
                // and the header took 5 bytes.
                offset += Records.Parse(ref data, startPosition + offset);
            }
            return offset;
        }

        private int ParseStaticPartOfStructure(ref Byte[] data, int startPosition)
        {
            _expectedCollectionSizeInByte = StaticPartDataStructureSize;
            return base.Parse(ref data, startPosition);
        }

        private void ValidateRecordType()
        {
            // The same check as in MainLevelSecondGenRecordArray: the expected type is cast to
            // byte and compared as two hex digits, so 0x05 must match "05".
            String recordType = BitConverter.ToString(new[] { (byte)_recordType });
            recordType = recordType.Replace("00", "");
            recordType = recordType.Replace("-", "");
            if (recordType != RecordType.ToString())
                throw new Exception(String.Format("Oczekiwano typu {0} natomiast otrzymano {1}", recordType, RecordType.ToString()));
        }

        /// <summary>
        /// Treść bloku podpisu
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
