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
    public class Integer16 : IElementaryData
    {
        private short _intData;

        public int DataStructureSize
        {
            get { return 2; }
        }

        /// <summary>
        /// Big-endian read into a signed short: 0xFF 0xFE gives -2, not 65534.
        /// </summary>
        public int Parse(ref byte[] data, int startPosition)
        {
            _intData = (short)(data[startPosition] << 8);
            _intData += data[startPosition+1];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return _intData.ToString();
        }

        public static implicit operator int(Integer16 value)
        {
            return value._intData;
        }

    }
}
