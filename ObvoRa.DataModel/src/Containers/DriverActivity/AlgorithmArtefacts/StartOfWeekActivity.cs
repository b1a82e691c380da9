/*
 * A BaseEvent subtype that only reports EventType.StartOfWeekActivity.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts
{
    public class StartOfWeekActivity : BaseEvent
    {
        public override EventType EventType => EventType.StartOfWeekActivity;
    }
}
