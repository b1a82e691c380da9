/*
 * How much was processed, or a lack of permissions; the default is All.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum ProcessedStatus
    {
        All,
        Some,
        None,
        NoPermissions
    }
}
