/*
 * One vehicle found in an imported file, with the number of days read.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public class ImportedFileVehicleInfo
    {
        public string RegistrationNumber { get; set; }
        public int DaysRead { get; set; }
    }
}
