/*
 * A BaseEvent tagged NextWeeklyRestActivity that also carries the end time of the previous weekly
 * rest.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest
{
	public class NextWeeklyRestActivity : BaseEvent
	{
		public DateTime PreviousWeeklyRestEndTime { get; set; }

		public override EventType EventType
		{
			get { return EventType.NextWeeklyRestActivity; }
		}

	}
}
