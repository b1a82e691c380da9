/*
 * Edit state of a GPS record; the default value is Initial.
 */
namespace ObvoRa.DataModel.Containers.Gps
{
    public enum GpsDataState
    {
        Initial,
        Added,
        Removed,
        Edited,
    }
}
