/*
 * One driver found in an imported file, with the days read and the driver it is assigned to in
 * AssignedTo.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public class ImportedFileDriverInfo
    {
        public string FullName { get; set; }
        public string CardNumber { get; set; }
        public int DaysRead { get; set; }
        public SimpleDriverModel AssignedTo { get; set; }
    }
}
