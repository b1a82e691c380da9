/*
 * Reads a single byte that says whether manual entries were made and gives an enum value and a
 * display string for it.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE(1)
    /// Manual input flag
    /// </remarks>
    /// </summary>
    public class ManualInputFlag : IElementaryData
    {
        public enum InputFlag
        {
            NoEntry = 0,
            ManualEntries = 1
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

        public InputFlag Flag
        {
            get
            {
                // Only 0 means no entry. Any non-zero byte counts as manual entries.
                if (_intData == 0)
                {
                    return InputFlag.NoEntry;
                }

                return InputFlag.ManualEntries;
            }
        }

        public override string ToString()
        {
            return Flag == InputFlag.NoEntry ? "No Entry" : "Manual Entries";
        }
    }
}
