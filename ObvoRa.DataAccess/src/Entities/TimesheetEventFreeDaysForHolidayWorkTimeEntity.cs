/*
 * Entity row pairing a worked holiday with the free day granted for it, flagged when a user set
 * the pairing.
 */
using System;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetEventFreeDaysForHolidayWorkTimeEntity
	{
		public long TimesheetEventFreeDaysForHolidayWorkTimeEntityId { get; set; }

		public DateTime HolidayDate { get; set; }

		public DateTime FreeDayDate { get; set; }

		public bool IsSetByUser { get; set; }
	}
}
