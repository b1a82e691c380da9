namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// The raw data type has no representation in appendix 2
    /// It is defined by the bytes in the source file.
    /// TRTPData	Variable
    /// FlexibleData Variable
    /// </remarks>
    /// </summary>
    public class RawData : IElementaryData
    {
        private byte[] _rawData;

        public RawData(int rawDataSize)
        {
            _rawData = new byte[rawDataSize];
        }

        public int DataStructureSize
        {
            get
            {
                if (_rawData != null)
                {
                    return _rawData.Length;
                }

                return 0;
            }
        }

        /// <summary>
        /// When the input ends early, only the bytes that are present are copied and the rest stay
        /// zero. The full declared size is still returned, so the caller's position moves past the
        /// end of the input.
        /// </summary>
        public virtual int Parse(ref byte[] data, int startPosition)
        {
            int size = DataStructureSize;

            // Check the size
            if (startPosition + DataStructureSize > data.Length)
            {
                size = (data.Length - startPosition);
            }

            Array.Copy(data, startPosition, _rawData, 0, size);

            return DataStructureSize;
        }

        public byte[] ToByteArray()
        {
            return _rawData;
        }
    }
}
