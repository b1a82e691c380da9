/*
 * Shares ID 0x0521 and the CardDrivingLicenceInformation body with Driving_Licence_Info; the only
 * difference is that FileType reports 2 instead of the inherited value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class Driving_Licence_Info_SecondGen : ElementaryFile<CardDrivingLicenceInformation>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0521; }
        }
        public override int FileType
        {
            get { return 2; }
        }
        #endregion
    }
}
