/*
 * Vehicle-unit file whose header FileID must equal 0x7624. It is read into a
 * DataDetailedSpeedStructSecondGen body with no body size check.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle
{
    public class DataDetailedSpeedSecondGen : VuElementaryFile<DataDetailedSpeedStructSecondGen>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x7624; }
        }
        #endregion
    }
}
