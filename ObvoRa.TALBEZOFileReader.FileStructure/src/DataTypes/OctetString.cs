/*
 * Holds a fixed-length array of raw octets. It copies them from the input, shows them as hex and
 * compares instances by their bytes.
 */
using ObvoRa.TALBEZOFileReader.LINQReplacement;

namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type OCTETSTRING
    /// Array of octets
    /// </remarks>
    /// <remarks>
    /// In opposite of all other types it is visualized as HEX
    /// </remarks>
    /// </summary>
    public class OctetString : IElementaryData
    {
        private byte[] _stringData;

        public OctetString(int stringSize)
        {
            // The length given here fixes how many bytes every later Parse copies.
            _stringData = new byte[stringSize];
        }

        public int DataStructureSize
        {
            get { return _stringData.Length; }
        }

        #region IElementaryData Members

        public int Parse(ref byte[] data, int startPosition)
        {
            // Array.Copy throws if the input has fewer than DataStructureSize bytes after
            // startPosition.
            Array.Copy(data, startPosition, _stringData, 0, DataStructureSize);

            return DataStructureSize;
        }

        /// <summary>
        /// Parses from the start of the buffer. This suits a buffer that holds only this value.
        /// </summary>
        public int Parse(ref byte[] data) => Parse(ref data, 0);

        #endregion

        #region Conversion

        public override string ToString()
        {
            // Two uppercase hex digits per byte with no separators, for example 0xAB 0x01 gives
            // "AB01".
            return BitConverter.ToString(_stringData).Replace("-", "");
        }

        public byte[] GetBytes()
        {
            // Hands out the internal array itself, not a copy.
            return _stringData;
        }

        #endregion

        public override bool Equals(object obj)
        {
            OctetString target = obj as OctetString;
            if (target == null)
                return false;
            // A null or non-OctetString argument is unequal. Otherwise the result comes from
            // SequenceEqual on the byte arrays.
            return _stringData.SequenceEqual(target.GetBytes());
        }
    }
}
