/*
 * Returned by the large driver and vehicle AddOrUpdate calls; Add is 0 and the default.
 */
namespace ObvoRa.DataModel.Storage
{
    public enum AddOrUpdateStatus
    {
        Add,
        Update
    }
}
