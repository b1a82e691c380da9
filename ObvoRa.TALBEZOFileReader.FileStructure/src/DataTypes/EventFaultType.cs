/*
 * Reads a one-byte event or fault code and turns it into text. The upper four bits pick a category
 * prefix and the full value picks a description.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type  
    /// Event or fault type
    /// </remarks>
    /// </summary>
    public class EventFaultType : IElementaryData
    {
        private byte _eventType;

        public bool IsValid
        {
            // Only the value 0 counts as invalid. Every other byte, including the reserved and
            // manufacturer-specific ranges, is valid.
            get { return _eventType != 0; }  //0= no further details
        }

        public int DataStructureSize
        {
            get { return 1; }
        }

        #region IElementaryData Members

        public int Parse(ref byte[] data, int startPosition)
        {
            _eventType = data[startPosition];
            return DataStructureSize;
        }
        #endregion

        public override string ToString()
        {
            return DecodeEventType(_eventType);
        }

        public static string DecodeEventType(byte eventType)
        {
            // Reserved gaps between the described groups return "RFU" with no category prefix.
            if (eventType >= 10 && eventType <= 15 ||
                eventType >= 25 && eventType <= 31 ||
                eventType >= 38 && eventType <= 47 ||
                eventType >= 54 && eventType <= 63 ||
                eventType >= 65 && eventType <= 127)
            {
                return "RFU";
            }
            // Every value from 128 to 255 is reported as manufacturer specific.
            if (eventType >= 0x80 && eventType <= 0xFF)
            {
                return "Manufacturer specific";
            }
            // After the two range checks above, only 0–9, 16–24, 32–37, 48–53 and 64 can reach
            // this table, and each of them has an entry. The 256-entry table is rebuilt on every
            // call.
            string[] numToStr = new string[256];

            numToStr[0] = "No further details";
            numToStr[1] = "Insertion of a non-valid card";
            numToStr[2] = "Card conflict";
            numToStr[3] = "Time overlap";
            numToStr[4] = "Driving without an appropriate card";
            numToStr[5] = "Card insertion while driving";
            numToStr[6] = "Last card session not correctly closed";
            numToStr[7] = "Over speeding";
            numToStr[8] = "Power supply interruption";
            numToStr[9] = "Motion data error";
            numToStr[16] = "No further details";
            numToStr[17] = "Motion sensor authentication failure";
            numToStr[18] = "Tachograph card authentication failure";
            numToStr[19] = "Unauthorised change of motion sensor";
            numToStr[20] = "Card data input integrity error";
            numToStr[21] = "Stored user data integrity error";
            numToStr[22] = "Internal data transfer error";
            numToStr[23] = "Unauthorised case opening";
            numToStr[24] = "Hardware sabotage";
            numToStr[32] = "No further details";
            numToStr[33] = "Authentication failure";
            numToStr[34] = "Stored data integrity error";
            numToStr[35] = "Internal data transfer error";
            numToStr[36] = "Unauthorised case opening";
            numToStr[37] = "Hardware sabotage";
            numToStr[48] = "No further details";
            numToStr[49] = "VU internal fault";
            numToStr[50] = "Printer fault";
            numToStr[51] = "Display fault";
            numToStr[52] = "Downloading fault";
            numToStr[53] = "Sensor fault";
            numToStr[64] = "No further details";
            // Joins the category prefix and the description. For example, 18 has upper nibble 1,
            // so it gives "Vehicle unit related security breach attempt events - Tachograph card
            // authentication failure". For 64 the nibble is 4, which gives "Card faults - No
            // further details".
            return $"{DecodeEventPrefix(eventType)} - {numToStr[eventType]}";
        }


        public static string DecodeEventPrefix(byte eventType)
        {
            string[] numToStr = new string[5];
            numToStr[0] = "General events";
            numToStr[1] = "Vehicle unit related security breach attempt events";
            numToStr[2] = "Sensor related security breach attempt events";
            numToStr[3] = "Recording equipment faults";
            numToStr[4] = "Card faults";
            // Shifts the upper nibble down to index the five categories. When the method is called
            // directly, a nibble of 5 or more gives an empty prefix.
            byte number = (byte)((eventType & 0xF0) >> 4);
            return number < numToStr.Length ? numToStr[number] : string.Empty;
        }

    }
}
