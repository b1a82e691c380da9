/*
 * Counting units for an amount; Hours (2) and Hour (4) are distinct values.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TimesheetAmountCalculationUnitType
    {
        Fixed,
        Days,
        Hours,
        Items,
        Hour,
        Minutes,
        PassedHours,
        Amount
    }
}
