/*
 * Shares ID 0x0505 with Vehicles_Used but reads a CardVehiclesUsedSecondGen body, and FileType
 * reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Vehicles_Used_SecondGen : ElementaryFile<CardVehiclesUsedSecondGen>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0505; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
