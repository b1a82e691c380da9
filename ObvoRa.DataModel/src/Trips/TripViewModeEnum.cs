/*
 * Modes for opening a trip view: new, edit or copy, numbered from 1.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripViewModeEnum
    {
        New = 1,
        Edit = 2,
        Copy = 3
    }
}
