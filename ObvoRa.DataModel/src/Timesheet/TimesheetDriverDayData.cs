/*
 * Groups one driver day activity with four part records. Each part holds flags telling which kinds
 * of activity fall in that part of the day: driving, work, availability, rest or none.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Timesheet
{
	public class TimesheetDriverDayData
	{
		public TimesheetDriverDayPartActivities FirstPart { get; set; }
		public TimesheetDriverDayPartActivities SecondPart { get; set; }
		public TimesheetDriverDayPartActivities ThirdPart { get; set; }
		public TimesheetDriverDayPartActivities FourthPart { get; set; }
		public DriverDayActivity DayActivity { get; set; }

		/// <summary>
		/// All four parts are created here with every flag false, so callers can set flags without
		/// checking for null.
		/// </summary>
		public TimesheetDriverDayData(DriverDayActivity dayActivity)
		{
			DayActivity = dayActivity;
			FirstPart = new TimesheetDriverDayPartActivities();
			SecondPart = new TimesheetDriverDayPartActivities();
			ThirdPart = new TimesheetDriverDayPartActivities();
			FourthPart = new TimesheetDriverDayPartActivities();
		}
	}

	public class TimesheetDriverDayPartActivities
	{
		public bool HasDrivingActivities { get; set; }
		public bool HasWorkActivities { get; set; }
		public bool HasAvailabilityActivities { get; set; }
		public bool HasRestActivities { get; set; }
		public bool HasNoActivities { get; set; }
	}
}
