/*
 * Imported file kinds; Unknown is zero and so the default.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum FileType
    {
        Unknown,
        Ddd,
        Gps,
        Activity,
        Absences,
        Tms
    }
}
