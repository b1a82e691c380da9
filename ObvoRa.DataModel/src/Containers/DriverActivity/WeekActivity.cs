/*
 * A week as a BaseEvent that carries a list of weekly rest activities. The constructor starts
 * WeekRests empty, but the public setter can still replace it.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	public class WeekActivity : BaseEvent
	{
	    public WeekActivity()
	    {
	        WeekRests = new List<WeeklyRestActivity>();
	    }

	    public List<WeeklyRestActivity> WeekRests { get; set; }

	    public override EventType EventType
		{
			get { return EventType.WeekActivity; }
		}
	}
}
