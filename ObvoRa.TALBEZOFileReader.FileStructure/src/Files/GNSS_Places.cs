/*
 * Maps the card file with identifier 0x0524 onto a GNSSContinousDriving body, and FileType reports
 * 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class GNSS_Places : ElementaryFile<GNSSContinousDriving>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0524; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
