/*
 * Filters for selecting trips by start, end, calculation, settlement month, modification or period
 * overlap.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripFilter
    {
        // Calculation mode
        Started,
        Ended,
        Calculated,
        SettlementMonth,

        // Navigation mode
        All,
        AllButSettlementMonth,
        Modified,
        AllIntersectingPeriod
    }
}
