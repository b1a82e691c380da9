/*
 * Outcome of reading an import; Complete is zero and so the default.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum ReadStatus
    {
        Complete,
        Warning,
        Waiting,
        Unknown,
        Terminated,
        Error
    }
}
