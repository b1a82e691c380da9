/*
 * Base for parsed files built from two members, a header at index 0 and a body at index 1, both
 * created fresh by CreateStructureMembers. Parse reads the header and checks its file ID against
 * FileIdentifier. It then reads the body right after the header and checks the body's size against
 * the target size given to CreateStructureMembers. Subclasses change parsing by overriding the two
 * protected checks to disable or relax them. The size limits are the header's limits plus the
 * body's.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
    public abstract class ElementaryFileBase<TStructureOverhead, TBaseStructureOfFile> : ElementaryStruct<int, IElementaryStruct>, IElementaryFile
        where TStructureOverhead : IElementaryStruct, IFileStructureOverhead, new()
        where TBaseStructureOfFile : IElementaryStruct, new()
    {
        /// <summary>
        /// Casts the member at index 0, so it is only valid after CreateStructureMembers has added
        /// the header.
        /// </summary>
        public TStructureOverhead fileStructureOverhead
        {
            get
            {
                return (TStructureOverhead)this[0];
            }
        }

        public TBaseStructureOfFile fileStructure
        {
            get
            {
                return (TBaseStructureOfFile)this[1];
            }
        }

        public abstract int FileIdentifier { get; }
        public virtual int FileType
        {
            get { return 0; }
        }
        public override int MaxPossibleDataStructureSize
        {
            get { return fileStructureOverhead.MaxPossibleDataStructureSize + fileStructure.MaxPossibleDataStructureSize; }
        }
        public override int MinPossibleDataStructureSize
        {
            get { return fileStructureOverhead.MinPossibleDataStructureSize + fileStructure.MinPossibleDataStructureSize; }
        }

        public bool IsCorrupted { get; set; }

        /// <summary>
        /// Clears first so a repeated call starts from empty. The target size goes to the body and
        /// is also kept for the size check in Parse.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(0, new TStructureOverhead());
            Add(1, new TBaseStructureOfFile());
            fileStructure.CreateStructureMembers(targetSizeOfStructure);
            _targetSizeOfStructure = targetSizeOfStructure;
        }

        /// <summary>
        /// Needs CreateStructureMembers to have run, because both members are read by index.
        /// </summary>
        public override int Parse(ref byte[] data, int startPosition)
        {
            int bytesParsed = 0;
            bytesParsed = bytesParsed + fileStructureOverhead.Parse(ref data, startPosition);
            ThrowExceptionIfObjectFileIdentifierIsDifferentThenSpecifiedFileID(fileStructureOverhead.FileID);

            // The body starts after the header's parsed size: a 5-byte header at 100 puts the body
            // at 105, and the method returns 5 plus the body's byte count.
            bytesParsed = bytesParsed + fileStructure.Parse(ref data, startPosition + fileStructureOverhead.DataStructureSize);
            ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(fileStructure.DataStructureSize, _targetSizeOfStructure);


            return bytesParsed;
        }

        /// <summary>
        /// Runs before the body is parsed, so a mismatched ID stops parsing before the body is
        /// read; the exception message names both IDs.
        /// </summary>
        protected virtual void ThrowExceptionIfObjectFileIdentifierIsDifferentThenSpecifiedFileID(int fileID)
        {
            if (FileIdentifier != fileID)
            {
                throw new FileParseException(this, $"Próba parsowania danych pliku o ID {fileStructureOverhead.FileID} do struktury pliku o ID {FileIdentifier}");

            }
        }

        /// <summary>
        /// Exact equality between the parsed body size and the stored target; subclasses either
        /// disable this or skip negative targets.
        /// </summary>
        protected virtual void ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(int structureSize, int declaredStructureSize)
        {
            if (structureSize != declaredStructureSize)
            {
                throw new FileParseException(this, $"Rozmiar utworzonej struktury {structureSize} jest różny od deklarowanego rozmiaru struktury {declaredStructureSize}");
            }
        }
        private int _targetSizeOfStructure;
    }
}
