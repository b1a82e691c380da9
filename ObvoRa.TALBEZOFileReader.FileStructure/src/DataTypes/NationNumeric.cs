/*
 * Reads a one-byte nation code and turns it into a country or region name. The table is built from
 * fixed entries, with reserved markers for the unassigned range.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE [1]
    /// Nation numerics 
    /// </remarks>
    /// </summary>
    public class NationNumeric : IElementaryData
    {
        private byte _nationNumericCode;

        public bool IsValid
        {
            // Only the value 0 is invalid. Codes in the reserved range still count as valid.
            get { return _nationNumericCode != 0x0; } //as per appendix 2: Data Dictionary NationNumericType =0 -> No information available
        }

        public int NationCode
        {
            // The raw byte as an int, for callers that need the code rather than the name.
            get { return _nationNumericCode; }
        }

        #region IElementaryData Members

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _nationNumericCode = data[startPosition];
            return DataStructureSize;
        }
        #endregion

        public override string ToString()
        {
            return DecodeNation(_nationNumericCode);
        }


        /// <summary>
        /// Encode a Nation code into a Nation Character
        /// </summary>
        /// <returns></returns>
        public static string DecodeNation(byte nationCode)
        {
            // A 256-entry table is rebuilt on every call, so any byte can index it without a
            // bounds check.
            string[] numToStr = new string[256];

            // uses the table of Appendix 1: Definitions
            numToStr[0] = "No information available";
            numToStr[1] = "Austria";
            numToStr[2] = "Albania";
            numToStr[3] = "Andorra";
            numToStr[4] = "Armenia";
            numToStr[5] = "Azerbaijan";
            numToStr[6] = "Belgium";
            numToStr[7] = "Bulgaria";
            numToStr[8] = "Bosnia and Herzegovina";
            numToStr[9] = "Belarus";
            numToStr[10] = "Switzerland";
            numToStr[11] = "Cyprus";
            numToStr[12] = "Czech Republic";
            numToStr[13] = "Germany";
            numToStr[14] = "Denmark";
            numToStr[15] = "Spain";
            numToStr[16] = "Estonia";
            numToStr[17] = "France";
            numToStr[18] = "Finland";
            numToStr[19] = "Liechtenstein";
            numToStr[20] = "Faeroe Islands";
            numToStr[21] = "United Kingdom";
            numToStr[22] = "Georgia";
            numToStr[23] = "Greece";
            numToStr[24] = "Hungary";
            numToStr[25] = "Croatia";
            numToStr[26] = "Italy";
            numToStr[27] = "Ireland";
            numToStr[28] = "Iceland";
            numToStr[29] = "Kazakhstan";
            numToStr[30] = "Luxembourg";
            numToStr[31] = "Lithuania";
            numToStr[32] = "Latvia";
            numToStr[33] = "Malta";
            numToStr[34] = "Monaco";
            numToStr[35] = "Republic of Moldova";
            numToStr[36] = "Macedonia";
            numToStr[37] = "Norway";
            numToStr[38] = "Netherlands";
            numToStr[39] = "Portugal";
            numToStr[40] = "Poland";
            numToStr[41] = "Romania";
            numToStr[42] = "San Marino";
            numToStr[43] = "Russian Federation";
            numToStr[44] = "Sweden";
            numToStr[45] = "Slovakia";
            numToStr[46] = "Slovenia";
            numToStr[47] = "Turkmenistan";
            numToStr[48] = "Turkey";
            numToStr[49] = "Ukraine";
            numToStr[50] = "Vatican City";
            numToStr[51] = "Yugoslavia";
            // The three highest codes, 253 to 255, name groups of countries rather than a single
            // nation.
            numToStr[0xFD] = "European Community";
            numToStr[0xFE] = "Rest of Europe";
            numToStr[0xFF] = "Rest of the world";
            // Fills 52 to 252 with "RFU". Together with the explicit entries this gives every byte
            // value a non-null string, so 13 gives "Germany" and 100 gives "RFU".
            for(int i = 52; i <= 0xFC; ++i)
                numToStr[i] = "RFU";

            return numToStr[nationCode];
        }
    }
}
