/*
 * Five chart statuses, valued 0 to 4 in declaration order.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum DriverTachographChartStatus
    {
        Completed,
        Ignored,
        Deleted,
        Verified,
        Data,
    }
}
