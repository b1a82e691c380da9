/*
 * Shares ID 0x0503 and the CardFaultData body with Faults_Data; the only difference is that
 * FileType reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Faults_Data_SecondGen : ElementaryFile<CardFaultData>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0503; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
