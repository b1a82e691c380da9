/*
 * Reads a signature block together with the bytes it covers, which lie directly before it in the
 * same buffer. Parse adds up the sizes of elements that were already parsed and copies that many
 * bytes. Those bytes end just before a collection header, and that header ends where the signature
 * starts. Parse then reads the signature itself, and both byte blocks are exposed as arrays for a
 * verifier.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class CollectionSignature : RawData
    {
        #region PROPERTIES
        public byte[] OriginalRawData
        {
            get
            {
                // Null until Parse has run, because the covered bytes are only located there.
                return _bytesToVerify?.ToByteArray();
            }
        }

        public byte[] SignatureRawData
        {
            get
            {
                return ToByteArray();
            }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Without a size argument the signature is 128 bytes and the header size stays 0, so the
        /// covered bytes end right where the signature starts.
        /// </summary>
        public CollectionSignature() : base(128) { }
        public CollectionSignature(ICollection<IElementaryData> parsedBytesToVerify) : base(128)
        {
            _parsedBytesToVerify = parsedBytesToVerify;
        }

        public CollectionSignature(ICollection<IElementaryData> parsedBytesToVerify, int collectionHeaderSize, int size) : base(size)
        {
            _collectionHeaderSize = collectionHeaderSize;
            _parsedBytesToVerify = parsedBytesToVerify;
        }
        #endregion

        #region PARSE FUNCTIONS
        public override int Parse(ref byte[] data, int startPosition)
        {
            int bytesToVerifySize = CalculateParsedDataSize();
            _bytesToVerify = new RawData(bytesToVerifySize);
            // Example: elements of 40 and 60 bytes, a 4-byte header and a signature at 500 give
            // 100 covered bytes read from 396 to 495, with the header at 496 to 499.
            _bytesToVerify.Parse(ref data, startPosition - _collectionHeaderSize - bytesToVerifySize);
            return base.Parse(ref data, startPosition);
        }
        #endregion

        #region PRIVATE:FIELDS
        private readonly int _collectionHeaderSize;
        private readonly ICollection<IElementaryData> _parsedBytesToVerify;
        private RawData _bytesToVerify;
        #endregion

        #region PRIVATE:METHODS
        /// <summary>
        /// Uses each element's DataStructureSize as it stands when Parse runs, and an empty
        /// collection gives a zero-length covered block. Parse therefore needs a constructor that
        /// supplies the collection.
        /// </summary>
        private int CalculateParsedDataSize()
        {
            int elementsSize = 0;
            foreach (var element in _parsedBytesToVerify)
            {
                elementsSize = elementsSize + element.DataStructureSize;
            }
            return elementsSize;
        }
        #endregion
    }
}
