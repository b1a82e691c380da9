/*
 * Reads a 3-byte big-endian unsigned value into an int and shows it as decimal text.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type INTEGER
    /// Data type for data fields of variable contents
    /// </remarks>
    /// </summary>
    public class Integer24 : IElementaryData
    {
        private int _intData;

        public int DataStructureSize
        {
            get { return 3; }
        }

        public int Value
        {
            get { return _intData; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // Joins the bytes most significant first, for example 0x01 0x02 0x03 gives 66051.
            // Three bytes never reach the sign bit, so the value stays in the range 0..16777215.
            _intData = (data[startPosition] << 16);
            _intData += (data[startPosition + 1] << 8);
            _intData += data[startPosition + 2];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return _intData.ToString();
        }

        public static implicit operator int(Integer24 value)
        {
            return value._intData;
        }
    }
}
