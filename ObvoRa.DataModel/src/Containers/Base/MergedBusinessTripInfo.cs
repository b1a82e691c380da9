/*
 * Plain container holding a count, a presence flag and a text value.
 */
namespace ObvoRa.DataModel.Containers.Base
{
    public class MergedBusinessTripInfo
    {
        public int Count { get; set; }

        public bool IsPresent { get; set; }

        public string Text { get; set; }
    }
}
