/*
 * Maps the card file with identifier 0x0504 onto a CardDriverActivity body, checked against the
 * parsed header's ID.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Driver_Activity_Data : ElementaryFile<CardDriverActivity>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0504; }
        }
        #endregion
    }
}
