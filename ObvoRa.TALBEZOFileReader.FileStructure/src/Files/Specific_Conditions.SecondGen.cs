/*
 * Shares ID 0x0522 with Specific_Conditions but reads a SpecificConditions body, and FileType
 * reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Specific_Conditions_SecondGen : ElementaryFile<SpecificConditions>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0522; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
