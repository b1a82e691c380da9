/*
 * Maps the card file with identifier 0x0522 onto a SpecificConditionRecordList body, checked
 * against the parsed header's ID by the inherited check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Specific_Conditions : ElementaryFile<SpecificConditionRecordList>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0522; }
        }
        #endregion
    }
}
