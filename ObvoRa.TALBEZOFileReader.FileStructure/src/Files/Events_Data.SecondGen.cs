/*
 * Shares ID 0x0502 with Events_Data but reads a CardEventDataSecondGen body, and FileType reports
 * 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Events_Data_SecondGen : ElementaryFile<CardEventDataSecondGen>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0502; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
