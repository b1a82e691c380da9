/*
 * A fixed header of two Integer8 members, SID then TREP, read in that order. FileID joins the two
 * values into one Integer16 so the base file's identifier check can compare a single number.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
    public class VuStructureOverhead : ElementaryStruct<VuStructureOverhead.StructureContent, IElementaryData>, IFileStructureOverhead

    {
        #region ENUMS
        public enum StructureContent
        {
            SID,
            TREP,
        }
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Members are built here because ElementaryFileBase creates the header with new() and
        /// parses it without calling CreateStructureMembers on it.
        /// </summary>
        public VuStructureOverhead()
        {
            CreateStructureMembers(0);
        }
        #endregion

        #region INHERITED PROPERTIES
        /// <summary>
        /// Minimum and maximum both equal the current size because the header's layout never
        /// changes.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return this.DataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return this.DataStructureSize;
            }
        }
        #endregion

        #region INHERITED METHODS
        /// <summary>
        /// The target size is ignored, and the layout is always SID followed by TREP.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.SID, new Integer8());
            Add(StructureContent.TREP, new Integer8());
        }
        #endregion
        #region PUBLIC PROPERTIES
        public Integer8 SID => (Integer8)this[StructureContent.SID];
        public Integer8 TREP => (Integer8)this[StructureContent.TREP];
        public Integer16 FileID
        {
            get
            {
                Integer16 value = new Integer16();
                // SID becomes the first byte and TREP the second, and Integer16.Parse reads them
                // as one value; the byte casts keep only the low eight bits of each.
                byte[] data = new byte[] { (byte)(int)SID, (byte)(int)TREP };
                value.Parse(ref data, 0);
                return value;
            }
        }
        #endregion

    }
}
