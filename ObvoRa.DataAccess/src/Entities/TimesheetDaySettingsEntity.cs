/*
 * Entity Framework row describing one day within a timesheet part. It holds the day's origin and
 * type codes, its working-day and warning flags, when and by what it was last changed, and the
 * work-time periods recorded for it.
 */
using System;
using System.Collections.Generic;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetDaySettingsEntity
	{
		public int TimesheetDaySettingsEntityId { get; set; }

		public DateTime EventDay { get; set; }

		public int DayOrigin { get; set; }

		public int DayType { get; set; }

		/// <summary>
		/// Nullable, unlike the other day flags, so a row can leave this value unset.
		/// </summary>
		public bool? IsWorkingDay { get; set; }

		public bool IsScheduledWorkingDay { get; set; }

		public bool IsFourthWorkingSunday { get; set; }

		public bool IsDayWithWarnings { get; set; }

		public bool IsShortBreakAboveSchedule { get; set; }

		public TimesheetDayChange TypeModificationSource { get; set; }

		public DateTime ModificationDate { get; set; }

		public virtual List<WorkTimePeriodEntity> WorkTimePeriods { get; set; }

		public int TimesheetPartEntityId { get; set; }

		public virtual TimesheetPartEntity TimesheetPartEntity { get; set; }
	}
}
