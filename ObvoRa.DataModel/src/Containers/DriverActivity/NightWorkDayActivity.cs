/*
 * A BaseEvent with no data of its own, tagged EventType.NightWorkDayActivity.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	public class NightWorkDayActivity : BaseEvent
	{
		public override EventType EventType
		{
			get { return EventType.NightWorkDayActivity; }
		}
	}
}
