/*
 * Holds a fixed number of raw bytes copied from the input. It shows them as a hex string and
 * compares instances by their bytes.
 */
using ObvoRa.TALBEZOFileReader.LINQReplacement;

namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System;

    /// <summary>
    /// <remarks>
    /// In opposite of all other types it is visualized as HEX
    /// </remarks>
    /// </summary>
    public class BCDString : IElementaryData
    {
        private byte[] _stringData;

        public BCDString(int size)
        {
            _stringData = new byte[size];
        }

        public int DataStructureSize
        {
            get { return _stringData.Length; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // Copies exactly DataStructureSize bytes starting at startPosition. Array.Copy throws
            // if fewer bytes remain in the input.
            Array.Copy(data, startPosition, _stringData, 0, DataStructureSize);

            return DataStructureSize;
        }

        #region Conversion

        public override string ToString()
        {
            // Each byte becomes two uppercase hex digits with the dashes removed, for example
            // bytes 0x12 0x34 give "1234".
            return BitConverter.ToString(_stringData).Replace("-", "");
        }

        public byte[] GetBytes()
        {
            // Returns the internal array itself, so changes made by the caller change this
            // instance.
            return _stringData;
        }

        #endregion

        public override bool Equals(object obj)
        {
            BCDString target = obj as BCDString;
            if (target == null)
                return false;
            // Any non-BCDString argument, including null, is unequal. Otherwise the result comes
            // from SequenceEqual on the two byte arrays.
            return _stringData.SequenceEqual(target.GetBytes());
        }
    }
}
