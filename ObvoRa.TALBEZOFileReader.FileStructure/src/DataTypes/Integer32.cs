/*
 * Reads a 4-byte big-endian value into a signed int. It exposes the value as Value, as decimal
 * text and through an implicit conversion to int.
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
    public class Integer32 : IElementaryData
    {
        private int _intData;

        public int DataStructureSize
        {
            get { return 4; }
        }

        public int Value
        {
            get { return _intData; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // A first byte of 0x80 or more ends up in the sign bit, so the result is negative. For
            // example, FF FF FF FF adds up to -1.
            _intData = (data[startPosition] << 24);
            _intData += (data[startPosition + 1] << 16);
            _intData += (data[startPosition + 2] << 8);
            _intData += data[startPosition + 3];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return _intData.ToString();
        }

        public static implicit operator int(Integer32 value)
        {
            return value._intData;
        }

    }
}
