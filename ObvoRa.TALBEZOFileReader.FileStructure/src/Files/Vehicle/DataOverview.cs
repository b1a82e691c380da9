/*
 * Vehicle-unit file whose header FileID must equal 0x7601. It is read into a DataOverviewStruct
 * body with no body size check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle
{
    public class DataOverview : VuElementaryFile<DataOverviewStruct>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x7601; }
        }
        #endregion
    }
}
