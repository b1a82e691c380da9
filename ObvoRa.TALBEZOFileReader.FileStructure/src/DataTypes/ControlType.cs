/*
 * Reads one byte of control flags. Each of the upper four bits is shown as its own boolean
 * property, and ToString joins the names of the set flags into one line.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System.Collections.Generic;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE [(1 bit)] 
    /// Control type for company and workshop cards
    /// </remarks>
    /// </summary>
    public class ControlType : IElementaryData
    {
        private byte _controlType;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _controlType = data[startPosition];
            return DataStructureSize;
        }

        public bool CardDownloading
        {
            // Each flag property tests one of the upper four bits: 0x80, 0x40, 0x20 and 0x10 in
            // that order. The lower four bits are never read.
            get { return (_controlType & 0x80) != 0; }
        }

        public bool VUdownloading
        {
            get { return (_controlType & 0x40) != 0; }
        }

        public bool Printing
        {
            get { return (_controlType & 0x20) != 0; }
        }

        public bool Display
        {
            get { return (_controlType & 0x10) != 0; }
        }

        public override string ToString()
        {
            List<string> codes = new List<string>();

            if (CardDownloading)
            {
                codes.Add("Card downloaded");
            }
            if (VUdownloading)
            {
                codes.Add("VU downloaded");
            }
            if (Printing)
            {
                codes.Add("Printing done");
            }
            if (Display)
            {
                codes.Add("Display used");
            }

            // Joins the set flags with ", " in a fixed order. For example, 0xA0 gives "Card
            // downloaded, Printing done". A byte with none of the upper four bits set gives an
            // empty string.
            string result = string.Empty;
            foreach (string code in codes)
            {
                if (result.Length > 0)
                {
                    result += ", ";
                }
                result += code;
            }

            return result;
        }
    }
}
