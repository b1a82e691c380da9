/*
 * Maps the card file with identifier 0x050E onto a LastCardDownload body; a header with another ID
 * fails the inherited identifier check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Card_Download : ElementaryFile<LastCardDownload>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x050E; }
        }
        #endregion
    }
}
