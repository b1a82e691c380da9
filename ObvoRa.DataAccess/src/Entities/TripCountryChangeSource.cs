/*
 * Where a trip's country change came from; Trip is 0, which is the default value.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TripCountryChangeSource
    {
        Trip,
        Gps,
        Manual,
        ShiftCountryToBorderCountryInOtherCountryEAT
    }
}
