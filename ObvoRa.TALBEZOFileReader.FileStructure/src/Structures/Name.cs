/*
 * Reads a name as a one-byte code page followed by a 35-byte octet string. Decoded turns those
 * bytes into text using that code page, then trims the result.
 */
using System;
using System.Linq;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    using ObvoRa.TALBEZOFileReader.FileStructure.Helpers;

    public class Name : ElementaryStaticStruct<Name.StructureContent, IElementaryData>
    {
        #region Structure description
        public enum StructureContent
        {
            codePage,
            name,
        }
        #endregion

        #region Overridden Members

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.codePage, new Integer8());
            Add(StructureContent.name, new OctetString(35));
        }
        #endregion

        #region Properties

        public Integer8 codePage
        {
            get { return (Integer8)this[StructureContent.codePage]; }
        }
        public OctetString name
        {
            get { return (OctetString)this[StructureContent.name]; }
        }
        #endregion

        #region Convenience methods

        /// <summary>
        /// Retrieves the encoded string, decoded from ISO/IEC 8859
        /// </summary>
        public string Decoded
        {
            get
            {
                // Both members go to the decoder, because the code page read with the name picks
                // the ISO/IEC 8859 part used to decode the bytes.
                string decodedStr = ISOIEC8859Decoder.DecodeStringISOIEC8859(this.name, this.codePage);
                return TrimName(decodedStr);
            }
        }

        /// <summary>
        /// Trims whitespace first, then NUL characters, so padding of either kind is removed when
        /// it lies on the outside. For example, AB followed by two NULs and a space becomes AB. AB
        /// followed by a space and two NULs keeps its space, because NUL is not whitespace for
        /// Trim.
        /// </summary>
        public string TrimName(string nameToTrim)
        {
            return nameToTrim.Trim().Trim('\0');
        }

        #endregion
    }
}
