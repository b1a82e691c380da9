/*
 * Maps the card file with identifier 0x0005 onto a CardChipIdentification body, checked against
 * the parsed header's ID.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class IC : ElementaryFile<CardChipIdentification>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0005; }
        }
        #endregion
    }
}
