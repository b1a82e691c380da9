/*
 * Reads any file as a raw body. The identifier check is empty, so FileIdentifier -1 is never
 * compared, and the size check runs only when the declared size is non-negative.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class RawDataFile : ElementaryFile<RawDataStruct>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return -1; }
        }
        #endregion

        #region PROTECTED
        protected override void ThrowExceptionIfObjectFileIdentifierIsDifferentThenSpecifiedFileID(int fileID)
        {
        }

        protected override void ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(int structureSize, int declaredStructureSize)
        {
            // A negative declared size accepts any length. Otherwise a 64-byte body against a
            // declared 64 passes, and 63 throws FileParseException.
            if (declaredStructureSize < 0) return;
            if (structureSize != declaredStructureSize)
            {
                throw new FileParseException(this, $"Rozmiar utworzonej struktury {structureSize} jest różny od deklarowanego rozmiaru struktury {declaredStructureSize}");
            }
        }
        #endregion
    }
}
