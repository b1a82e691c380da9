/*
 * Vehicle-unit file with header FileID 0x7633. It reads the same
 * DataEventsAndFaultsStructSecondGen body as the 0x7623 file, with no body size check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle
{
    public class DataEventsAndFaultsSecondGenSecondVer : VuElementaryFile<DataEventsAndFaultsStructSecondGen>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x7633; }
        }
        #endregion
    }
}
