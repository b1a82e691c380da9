/*
 * Source of used-vehicle data: the card, or a tachograph chart in local or UTC time.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum VehiclesUsedSource
    {
        Card,
        TachographChartInLocal,
        TachographChartInUtc
    }
}
