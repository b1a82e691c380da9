namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE [(1 bit)]
    /// Type of connected equipment 
    /// </remarks>
    /// </summary>
    public class EquipmentType : IElementaryData
    {
        private byte _equipmentType;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int EquipmentTypeValue
        {
            get { return _equipmentType; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _equipmentType = data[startPosition];
            return DataStructureSize;
        }

        public override string ToString()
        {
            const int maxTypes = 8;

            // uses the definition of Appendix 1: Definitions EquipmentType
            // for a better presentation
            string[] equipmentTypes = { "Reserved", "Driver Card", "Workshop Card", "Control Card", "Company Card", "Manufacturing Card", "Vehicle Unit", "Motion Sensor" };

            // The bound of 8 matches the name array, so 0 to 7 index it and 8 to 255 print as
            // "RFU: n".
            if (_equipmentType < maxTypes)
            {
                // return a equipment name
                return equipmentTypes[_equipmentType];
            }
            // return an RFU value
            return string.Format("RFU: {0}", _equipmentType);
        }
    }
}
