/*
 * Reads a single manufacturer code byte, which is shown only as its decimal number.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type 
    /// Manufacturer code
    /// </remarks>
    /// </summary>
    public class ManufacturerCode : IElementaryData
    {
        private byte _manufacturerCode;


        #region IElementaryData Members

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _manufacturerCode = data[startPosition];
            return DataStructureSize;
        }
        #endregion

        public override string ToString()
        {
            // No name lookup is done, so the byte is printed as a number from 0 to 255.
            return _manufacturerCode.ToString();
        }
    }
}
