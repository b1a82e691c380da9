/*
 * Reads a single byte that says which card slot is meant and gives an enum value and a display
 * string for it.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    
    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE [1]
    /// Card slot number
    /// </remarks>
    /// </summary>
    public class CardSlotNumber : IElementaryData
    {
        public enum SlotNumber
        {
            DriverSlot = 0,
            CoDriverSlot = 1
        }
        private byte _intData;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _intData = data[startPosition];
            return DataStructureSize;
        }

        public SlotNumber Slot
        {
            get
            {
                // Only the byte value 0 is the driver slot. Any non-zero value is treated as the
                // co-driver slot.
                if (_intData == 0)
                {
                    return SlotNumber.DriverSlot;
                }

                return SlotNumber.CoDriverSlot;
            }
        }

        public override string ToString()
        {
            return Slot == SlotNumber.DriverSlot ? "Driver Slot" : "Co-driver Slot";
        }
    }
}
