/*
 * Rate units; here PerWeek is its own value, 3, not an alias.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum MinimalCountryRateType
    {
        Hour,
        Month,
        AccomodationRate,
        PerWeek,
        PerKm
    }
}
