/*
 * Reads a 3-byte big-endian odometer value as an unsigned number and treats the all-ones value as
 * invalid.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type
    /// Data type for short odometer field
    /// </remarks>
    /// </summary>
    public class OdometerShort : IElementaryData
    {
        private uint _intData;

        public int DataStructureSize
        {
            get { return 3; }
        }

        public uint Value
        {
            get { return _intData; }
        }

        public static uint MaxValue
        {
            get { return 0xFFFFFF; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // Joins three bytes most significant first, so the value ranges from 0 to 0xFFFFFF.
            // For example, 0x00 0x01 0x00 gives 256.
            _intData = ((uint)data[startPosition] << 16);
            _intData += ((uint)data[startPosition + 1] << 8);
            _intData += (uint)data[startPosition + 2];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return _intData.ToString();
        }

        public bool IsValid
        {
            get
            {
                // Only 0xFFFFFF (bytes FF FF FF) is invalid. Zero is a valid reading.
                return (_intData != MaxValue);
            }
        }

    }
}
