/*
 * Holds a fixed number of raw speed bytes copied from the input and gives them back unchanged,
 * with no numeric reading.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;


    public class Speed : IElementaryData
    {
        /// <summary>
        /// Contains the raw bytes, use te get bytes method to return them!
        /// </summary>
        private byte[] _data;

        public Speed(int size)
        {
            _data = new byte[size];
        }

        public int DataStructureSize
        {
            get { return _data.Length; }
        }


        public int Parse(ref byte[] data, int startPosition)
        {
            // Array.Copy throws if the input has fewer bytes than the size given at construction.
            System.Array.Copy(data, startPosition, _data, 0, DataStructureSize);

            return DataStructureSize;
        }

        public byte[] GetBytes()
        {
            // Returns the internal array itself, not a copy.
            return _data;
        }
    }
}
