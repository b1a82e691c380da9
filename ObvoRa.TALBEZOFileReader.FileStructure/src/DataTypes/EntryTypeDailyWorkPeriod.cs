/*
 * Reads a single byte and sorts it into either the Begin or the End of a daily work period.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    ///    <remarks>
    ///        Appendix 2: Data dictionary
    ///        Basic data type BYTE [(2 bit)]
    ///        Entry type for daily work period
    ///    </remarks>
    /// </summary>
    public class EntryTypeDailyWorkPeriod : IElementaryData
    {
        public enum DailyWorkEntryType
        {
            Begin = 0,
            End = 1
        }

        private byte _intData;

        public DailyWorkEntryType EntryType
        {
            get
            {
                // The values 0, 2 and 4 mean Begin. All other values, including 1, 3, 5 and
                // everything above 5, mean End.
                if (_intData == 0x00 ||
                    _intData == 0x02 ||
                    _intData == 0x04)
                {
                    return DailyWorkEntryType.Begin;
                }

                return DailyWorkEntryType.End;
            }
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
            // EntryType == 0 compares against Begin, the enum member whose value is 0.
            return EntryType == 0 ? "Begin" : "End";
        }
    }
}
