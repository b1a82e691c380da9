namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    ///<summary>
    /// <remarks>
    /// Appendix 2: Data Dictionary
    /// Data type and description for file structure overhead
    /// If a file follows the elementary file structure, then a file structure overhead has to be included.
    /// For the description of the file structure see: Appendix 7 File_Structure_Files
    /// </remarks>
    /// </summary>
    public class FileStructureOverhead : ElementaryStruct<FileStructureOverhead.StructureContent, IElementaryData>, IFileStructureOverhead
    {
        public enum StructureContent
        {
            FileID,
            FileType,
            Size,
        };

        /// <summary>
        /// Indicates a first generation file
        /// See also ReadablePartOfVehicleUnit.FileStructureVersion
        /// </summary>
        public const int SignatureTag = 1;

        /// <summary>
        /// Indicates a second generation file
        /// See also ReadablePartOfVehicleUnit.FileStructureVersion
        /// </summary>
        public const int SignatureTagSecondGen = 3;

        /// <summary>
        /// The members are built at once so the fixed size is known before any parse.
        /// </summary>
        public FileStructureOverhead()
        {
            CreateStructureMembers(0);
        }

        /// <summary>
        /// Returns the Maximum Size of the Structure.
        /// For Structures whitch contain DataStructues with a flexible size, this value must be overridden to return a certain maximum value.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            // The overhead has a fixed size, so the maximum and minimum both equal the actual
            // size.
            get { return DataStructureSize; }
        }

        /// <summary>
        /// Returns the Minimum Size of the Structure.
        /// For Structures whitch contain DataStructues with a flexible size, this value must be overridden to return a certain minimum value.
        /// </summary>
        public override int MinPossibleDataStructureSize
        {
            get { return DataStructureSize; }
        }


        /// <summary>
        /// Fixed layout of two, one and two bytes, five bytes in all, read in this order;
        /// reordering the Add calls changes which bytes land in each field. The target size is
        /// ignored because the size never varies.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.FileID, new Integer16());
            Add(StructureContent.FileType, new Integer8());
            Add(StructureContent.Size, new Integer16());
        }

        public Integer16 FileID
        {
            get { return (Integer16)this[StructureContent.FileID]; }
        }

        public Integer8 FileType
        {
            get { return (Integer8)this[StructureContent.FileType]; }
        }

        public Integer16 Size
        {
            get { return (Integer16)this[StructureContent.Size]; }
        }
    }
}
