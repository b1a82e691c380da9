/*
 * Edit state of a TMS record, with the same members as GpsDataState.
 */
namespace ObvoRa.DataModel.Containers.Tms
{
    public enum TmsDataState
    {
        Initial,
        Added,
        Removed,
        Edited,
    }
}
