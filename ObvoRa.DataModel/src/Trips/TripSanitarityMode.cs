/*
 * Turns trip sanitarity calculation off, or runs it by trip parts or by days.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripSanitarityMode
    {
        Off,
        CalculateByTripParts,
        CalculateByDays
    }
}
