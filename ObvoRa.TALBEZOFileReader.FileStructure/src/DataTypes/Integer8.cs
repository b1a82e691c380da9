/*
 * Holds one byte read from the input as a small integer. Implicit conversions go both ways between
 * this type and int.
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
    public class Integer8 : IElementaryData
    {
        #region IElementaryData Members
        private byte _intData;

        public Integer8()
        {
            
        }

        /// <summary>
        /// Used only by the implicit conversion from int, which builds an instance directly without
        /// parsing.
        /// </summary>
        private Integer8(byte intData)
        {
            _intData = intData;
        }

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _intData = data[startPosition];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return _intData.ToString();
        }
        #endregion

        public static implicit operator int(Integer8 value)
        {
            return value._intData;
        }

        public static implicit operator Integer8(int value)
        {
            // Casting to byte keeps only the low 8 bits in an unchecked context, so 300 becomes 44
            // and -1 becomes 255.
            return new Integer8((byte)value);
        }
    }
}
