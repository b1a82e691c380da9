/*
 * Reads a signature that sits directly after the file it signs, and copies that file's body bytes
 * so both can be handed to a verifier. Parse first locates the signed body from the signed file's
 * size and the header size. It then parses the signature's own header and raw body through the
 * base class. The identifier check is switched off, while the size check keeps the inherited
 * behaviour.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class ElementSignature : ElementaryFile<RawDataStruct>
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
        public ElementSignature() { }
        /// <summary>
        /// Parse needs this constructor, since the parameterless one leaves the signed file null.
        /// </summary>
        public ElementSignature(IElementaryFile elementaryFileSigned)
        {
            _elementaryFileSigned = elementaryFileSigned;
        }
        #endregion

        #region INHERITED
        public override int Parse(ref byte[] data, int startPosition)
        {
            // The signed body leaves out its header, and the signature's header size is used for
            // that header. A 100-byte signed file with a 5-byte header and the signature at 200
            // gives 95 bytes read from 105 to 199.
            _bytesToVerify = new RawData(_elementaryFileSigned.DataStructureSize - fileStructureOverhead.DataStructureSize);
            _bytesToVerify.Parse(ref data, startPosition - _elementaryFileSigned.DataStructureSize + fileStructureOverhead.DataStructureSize);

            return base.Parse(ref data, startPosition);
        }
        #endregion
        #region PROTECTED
        /// <summary>
        /// Left empty so the signature's header may carry any ID; FileIdentifier -1 is never
        /// compared.
        /// </summary>
        protected override void ThrowExceptionIfObjectFileIdentifierIsDifferentThenSpecifiedFileID(int fileID)
        {

        }
        #endregion

        #region PRIVATE:FIELDS
        private readonly IElementaryFile _elementaryFileSigned;
        private RawData _bytesToVerify;
        #endregion
    }
}
