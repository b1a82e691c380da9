/*
 * GPS record kinds; Unknown is last, so default(GpsDataType) is BorderCrossing.
 */
namespace ObvoRa.DataModel.Containers.Gps
{
    public enum GpsDataType
    {
        BorderCrossing,
        DepartureFromBase,
        ReturnToBase,
        Unknown
    }
}
