/*
 * Pairs an ActivitySource value with an integer count.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
    public class MergedActivitySource
    {
        public int Count { get; set; }
        public ActivitySource Source { get; set; }
    }
}
