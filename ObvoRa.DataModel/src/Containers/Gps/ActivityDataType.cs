/*
 * Activity kinds for GPS data; Rest is zero and so the default.
 */
namespace ObvoRa.DataModel.Containers.Gps
{
    public enum ActivityDataType
    {
        Rest,
        Driving,
        Work,
        Availability,
        Refueling,
        Unknown
    }
}
