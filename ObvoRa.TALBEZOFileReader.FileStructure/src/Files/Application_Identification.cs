/*
 * Maps the card file with identifier 0x0501 onto a DriverCardApplicationIdentification body; the
 * inherited identifier check rejects parsed headers that carry any other ID.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Application_Identification : ElementaryFile<DriverCardApplicationIdentification>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0501; }
        }
        #endregion
    }
}
