/*
 * Wraps a raw certificate body under the identifier -0x3F00, which the inherited identifier check
 * compares with the parsed header's ID.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class EncodedCardCertificate : ElementaryFile<RawDataStruct>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return -0x3F00; }
        }
        #endregion
    }
}
