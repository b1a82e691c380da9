/*
 * Holds one day of a driver's timesheet schedule as a bindable object and builds a default day for
 * a date. TimesheetDaySchedule raises change notifications from its setters so bound views
 * refresh. TimesheetDayScheduleModel asks a FreeDaysChecker whether the date is free, then picks
 * either a P day with set hours or a NoContract day.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataAccess;
using System;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetDaySchedule : PropertyChangedBase
    {
        private DateTime _dayDate;
        private DriverDayType _dayType;
        private DateTime? _dayStartTime;
        private TimeSpan? _dayScheduleTime;

        public DateTime DayDate
        {
            get { return _dayDate; }
            set
            {
                _dayDate = value;
                NotifyOfPropertyChange(() => DayDate);
            }
        }

        public DriverDayType DayType
        {
            get { return _dayType; }
            set
            {
                _dayType = value;
                NotifyOfPropertyChange(() => DayType);
                // DayTypeSymbol is derived from DayType and has no setter, so its change has to be
                // raised here or bound labels keep the old symbol.
                NotifyOfPropertyChange(() => DayTypeSymbol);
            }
        }

        /// <summary>
        /// None and NoContract show a dash. Any other type shows its enum name cut to at most two
        /// characters, so P gives "P" and Wn stays "Wn".
        /// </summary>
        public string DayTypeSymbol
        {
            get
            {
                if (DayType == DriverDayType.NoContract || DayType == DriverDayType.None)
                    return "-";

                var dayType = DayType.ToString();
                return dayType.Length > 2 ? dayType.Substring(0, 2) : dayType;
            }
        }

        public DateTime? DayStartTime
        {
            get { return _dayStartTime; }
            set
            {
                _dayStartTime = value;
                NotifyOfPropertyChange(() => DayStartTime);
            }
        }

        public TimeSpan? DayScheduleTime
        {
            get { return _dayScheduleTime; }
            set
            {
                _dayScheduleTime = value;
                NotifyOfPropertyChange(() => DayScheduleTime);
            }
        }

        public DateTime? PreferedReturningDayDate { get; set; }
        public bool IsModified { get; set; }

        /// <summary>
        /// True if user change DayType setting, such changes affect a lot of things
        /// </summary>
        public bool IsTypeModified { get; set; }

        public bool IsTypeModifiedByUserOnSchedule { get; set; }

        public DateTime ModificationDate { get; set; }

		/// <summary>
		/// Returns a shallow copy. Every field declared here is a value type or a nullable value,
		/// so edits to the copy's day data do not reach the original.
		/// </summary>
		public TimesheetDaySchedule Copy()
		{
			return (TimesheetDaySchedule)MemberwiseClone();
		}
	}

    public class TimesheetDayScheduleModel
    {
        private readonly FreeDaysChecker _freeDaysChecker;

        public TimesheetDayScheduleModel(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _freeDaysChecker = new FreeDaysChecker(modelCreator, unitOfWorkFactory);
        }

        public TimesheetDaySchedule GetDefaultDay(DateTime dayDate, TimeSpan dayWorkingHours)
        {
            // A date the checker reports as free gets zero hours; otherwise the given hours are
            // used. Any result not above zero, including a zero or negative dayWorkingHours,
            // becomes NoContract, and anything else becomes P. Example: a normal date with 8h
            // gives P, a start at 08:00 on that date and 8h scheduled. When the chosen type is not
            // a working one, start and schedule stay null.
            TimeSpan scheduleTimeForDay = _freeDaysChecker.IsFreeDay(dayDate) ? TimeSpan.Zero : dayWorkingHours;
            DriverDayType dayType = scheduleTimeForDay > TimeSpan.Zero ? DriverDayType.P : DriverDayType.NoContract;

            return new TimesheetDaySchedule()
                   {
                       DayDate = dayDate,
                       DayType = dayType,
                       DayStartTime = dayType.IsNotWorkingDayType() ? (DateTime?)null : new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, 8, 0, 0),
                       DayScheduleTime = dayType.IsNotWorkingDayType() ? (TimeSpan?)null : scheduleTimeForDay,
                   };
        }
    }
}
