using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
	public class TimesheetExtendedDaySettings : TimesheetDaySettings
	{
		private DateTime? _dayStartDate;
		private DateTime? _dayEndDate;

		public DateTime? DayStartDate
		{
			get { return _dayStartDate; }
			set
			{
				_dayStartDate = value;
			}
		}

		public DateTime? DayEndDate
		{
			get { return _dayEndDate; }
			set
			{
				_dayEndDate = value;
			}
		}

		/// <summary>
		/// Midnight when no date is set, so an unset time looks the same as 00:00.
		/// </summary>
		public TimeSpan StartTime => _dayStartDate?.TimeOfDay ?? new TimeSpan();

		public TimeSpan EndTime => _dayEndDate?.TimeOfDay ?? new TimeSpan();

		/// <summary>
		/// Date to which driver should return from rests
		/// If he has rest outside of the timesheet month, the returning date can be moved
		/// </summary>
		public DateTime? PreferedReturningDayDate { get; set; }

		/// <summary>
		/// List of rest events
		/// </summary>
		public IList<TimesheetCalculatorDayRest> DayRestsEvents { get; set; }

		/// <summary>
		/// List of break events
		/// </summary>
		public IList<TimesheetCalculatorBreak> DayBreaksEvents { get; set; }

		public IEnumerable<TimesheetCalculatorDriverActivity> WorkingDayActivities
		{
			get
			{
				// An empty list is returned when the list is unset, so callers need no null check.
				if (DayActivitiesWithoutRests == null)
				{
					return new List<TimesheetCalculatorDriverActivity>();
				}
				return DayActivitiesWithoutRests.Where(x => x.IsWorkingTimeActivity);
			}
		}

		/// <summary>
		/// List of day activities excluding rests
		/// </summary>
		public IList<TimesheetCalculatorDriverActivity> DayActivitiesWithoutRests { get; set; }

		/// <summary>
		/// Zero-length activities are dropped, and nothing is stored while the list is null. The
		/// index is still checked by IList.Insert.
		/// </summary>
		public void InsertDayActivity(int index, TimesheetCalculatorDriverActivity activity)
		{
			if (activity.StartTime == activity.EndTime || DayActivitiesWithoutRests == null)
			{
				return;
			}
			DayActivitiesWithoutRests.Insert(index, activity);
		}

		public void AddDayActivity(TimesheetCalculatorDriverActivity activity)
		{
			if (activity.StartTime == activity.EndTime || DayActivitiesWithoutRests == null)
			{
				return;
			}
			DayActivitiesWithoutRests.Add(activity);
		}

		/// <summary>
		/// Shallow copy: the activity, rest and break lists are shared with the original, so
		/// editing them changes both.
		/// </summary>
		public TimesheetExtendedDaySettings Copy()
		{
		    return (TimesheetExtendedDaySettings) MemberwiseClone();
		}
	}
}
