/*
 * Vehicle-unit file whose header FileID must equal 0x7603. It is read into a
 * DataEventsAndFaultsStruct body with no body size check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle
{
    public class DataEventsAndFaults : VuElementaryFile<DataEventsAndFaultsStruct>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x7603; }
        }
        #endregion
    }
}
