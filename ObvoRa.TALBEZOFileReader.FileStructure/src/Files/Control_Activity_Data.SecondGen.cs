/*
 * Shares ID 0x0508 and the CardControlActivityDataRecord body with Control_Activity_Data; the only
 * difference is that FileType reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Control_Activity_Data_SecondGen : ElementaryFile<CardControlActivityDataRecord>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0508; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
