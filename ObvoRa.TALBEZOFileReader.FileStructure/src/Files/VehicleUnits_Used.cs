/*
 * Maps the card file with identifier 0x0523 onto a CardVehicleUnitsUsed body, and FileType reports
 * 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class VehicleUnits_Used : ElementaryFile<CardVehicleUnitsUsed>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0523; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
