/*
 * Trip event kinds are numbered explicitly from Begin = 1 to Crossing = 13, so the default value 0
 * names no member.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TripEventEnum
    {
        Begin = 1,
        Finish = 2,
        ChangeCountry = 3,
        TripExclusionStart = 4,
        TripExclusionEnd = 5,
        Arrive = 6,
        Leave = 7,
        Loading = 8,
        Unloading = 9,
        Odometer = 10,
        OdometerForCountry = 11,
        Sanitarity = 12,
        Crossing = 13,
    }
}
