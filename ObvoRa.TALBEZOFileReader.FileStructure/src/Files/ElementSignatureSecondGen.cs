/*
 * Reads a signature that sits directly after the file it signs, and copies that file's body bytes
 * for a verifier. Parse locates the signed body from the signed file's size minus the header size,
 * then parses the signature's header and raw body through the base class. The identifier check is
 * switched off. Unlike ElementSignature, a negative declared size skips the size check.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class ElementSignatureSecondGen : ElementaryFile<RawDataStruct>
    {
        #region PROPERTIES
        public IElementaryFile FileSigned
        {
            get
            {
                return _elementaryFileSigned;
            }
        }

        public byte[] SignedFileRawData
        {
            get
            {
                return _bytesToVerify.ToByteArray();
            }
        }

        public byte[] SignatureRawData
        {
            get
            {
                return fileStructure.rawData.ToByteArray();
            }
        }
        #endregion

        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return -1; }
        }
        #endregion

        #region CONSTRUCTORS
        public ElementSignatureSecondGen() { }
        /// <summary>
        /// Parse needs this constructor, since the parameterless one leaves the signed file null.
        /// </summary>
        public ElementSignatureSecondGen(IElementaryFile elementaryFileSigned)
        {
            _elementaryFileSigned = elementaryFileSigned;
        }
        #endregion

        #region INHERITED
        public override int Parse(ref byte[] data, int startPosition)
        {
            // Example: a 100-byte signed file with a 5-byte header and the signature at 200 gives
            // 95 body bytes read from 105 to 199.
            _bytesToVerify = new RawData(_elementaryFileSigned.DataStructureSize - fileStructureOverhead.DataStructureSize);
            _bytesToVerify.Parse(ref data, startPosition - _elementaryFileSigned.DataStructureSize + fileStructureOverhead.DataStructureSize);

            return base.Parse(ref data, startPosition);
        }
        #endregion

        #region PROTECTED
        /// <summary>
        /// Empty, so a header with any ID is accepted and FileIdentifier -1 is never used.
        /// </summary>
        protected override void ThrowExceptionIfObjectFileIdentifierIsDifferentThenSpecifiedFileID(int fileID)
        {

        }

        protected override void ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(int structureSize, int declaredStructureSize)
        {
            // A negative declared size disables the check. Otherwise the match must be exact:
            // declared 64 with 64 parsed passes, while 63 throws FileParseException.
            if (declaredStructureSize < 0) return;
            if (structureSize != declaredStructureSize)
            {
                throw new FileParseException(this, $"Rozmiar utworzonej struktury {structureSize} jest różny od deklarowanego rozmiaru struktury {declaredStructureSize}");
            }
        }
        #endregion

        #region PRIVATE:FIELDS
        private readonly IElementaryFile _elementaryFileSigned;
        private RawData _bytesToVerify;
        #endregion
    }
}
