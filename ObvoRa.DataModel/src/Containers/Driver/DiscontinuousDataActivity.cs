/*
 * Marks an event type. It adds no data and only fixes EventType to DiscontinuousDataActivity.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
    public class DiscontinuousDataActivity : ObvoRa.DataModel.Containers.DriverActivity.Abstracts.BaseEvent
    {
        public override DriverActivity.Abstracts.EventType EventType
        {
            get { return DriverActivity.Abstracts.EventType.DiscontinuousDataActivity; }
        }
    }
}
