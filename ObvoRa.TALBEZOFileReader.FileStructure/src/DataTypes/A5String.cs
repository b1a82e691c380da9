namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System;
    using System.Text;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type A5 [5]
    /// Ascii string of exactly 5 characters
    /// 
    /// A5User is a subset of A5String of length 5
    /// Basic data type A5 [5]
    /// Ascii string of exactly 5 characters
    /// </remarks>
    /// </summary>
    public class A5String : IElementaryData
    {
        private byte[] _stringData;

        /// <summary>
        /// The caller sets the length; the class accepts sizes other than five.
        /// </summary>
        public A5String(int size)
        {
            _stringData = new byte[size];
        }

        public int DataStructureSize
        {
            get { return _stringData.Length; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            System.Array.Copy(data, startPosition, _stringData, 0, DataStructureSize);

            return DataStructureSize;
        }

        public override string ToString()
        {
            // Bytes above 0x7F decode as '?' under ASCII.
            return Encoding.ASCII.GetString(_stringData);
        }

        /// <summary>
        /// All 0xFF bytes mark the field as unset. A zero-length string also reports invalid,
        /// because the loop never finds a byte other than 0xFF.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (byte content in _stringData)
                {
                    if (content != 0xFF)
                        return true;
                }

                return false;
            }
        }
    }
}
