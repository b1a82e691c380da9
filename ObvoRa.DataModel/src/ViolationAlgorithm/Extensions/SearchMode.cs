/*
 * Whether a search matches on start time only or on both start and end time.
 */
namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public enum SearchMode
    {
        StartTimeBased,
        StartTimeEndTimeBased
    }
}
