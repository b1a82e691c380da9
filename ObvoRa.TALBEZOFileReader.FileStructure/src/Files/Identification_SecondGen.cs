/*
 * Shares ID 0x0520 and the CardIdentification body with Identification; the only difference is
 * that FileType reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Identification_SecondGen : ElementaryFile<CardIdentification>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0520; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
