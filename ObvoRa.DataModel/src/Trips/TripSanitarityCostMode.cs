/*
 * Selects Europe mode or country mode for trip sanitarity costs.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripSanitarityCostMode
    {
        EuropeMode,
        CountryMode
    }
}
