/*
 * Shares ID 0x0506 with Places but reads a CardPlaceDailyWorkPeriodSecondGen body, and FileType
 * reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Places_SecondGen : ElementaryFile<CardPlaceDailyWorkPeriodSecondGen>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0506; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
