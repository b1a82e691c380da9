/*
 * Holds an address as a one-byte code page followed by a 35-byte octet string. Decoded turns the
 * pair into text by decoding the bytes with that code page and then stripping padding from both
 * ends.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Helpers;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class Address : ElementaryStaticStruct<Address.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            codePage,
            address
        }

        /// <summary>
        /// targetSizeOfStructure is not used; the layout is always one Integer8 followed by 35
        /// bytes.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.codePage, new Integer8());
            Add(StructureContent.address, new OctetString(35));
        }

        public Integer8 codePage => (Integer8)this[StructureContent.codePage];
        public OctetString address => (OctetString)this[StructureContent.address];

        public string Decoded
        {
            get
            {
                string addressString = ISOIEC8859Decoder.DecodeStringISOIEC8859(address, codePage);
                return TrimAddress(addressString);
            }
        }

        /// <summary>
        /// Whitespace is trimmed before NUL characters, so "  Main St\0\0" becomes "Main St".
        /// </summary>
        public string TrimAddress(string adressToTrim)
        {
            return adressToTrim.Trim().Trim('\0');
        }
    }
}
