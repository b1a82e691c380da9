/*
 * Shares ID 0x0507 and the CardCurrentUse body with Current_Usage; the only difference is that
 * FileType reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Current_Usage_SecondGen : ElementaryFile<CardCurrentUse>
    {
        #region INHERITED FIELDS/PROPERTIES
        public override int FileIdentifier
        {
            get { return 0x0507; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
