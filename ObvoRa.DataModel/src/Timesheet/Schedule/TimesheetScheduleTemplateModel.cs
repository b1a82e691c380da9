/*
 * Holds a named month schedule template with an id, its days, the drivers assigned to it and a
 * modified flag, and raises change notifications for Name, Month, IsModified and MonthSchedule.
 * The planned total is derived from the day list on each read, and equality depends on the id
 * alone.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetScheduleTemplateModel : PropertyChangedBase
    {
        private string _name;
        private DateTime _month;
        private bool _isModified;
        private TimeSpan _monthSchedule;
        private TimeSpan _plannedSchedule;

        public long TimesheetScheduleTemplateId { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public DateTime Month
        {
            get { return _month; }
            set
            {
                _month = value;
                NotifyOfPropertyChange(() => Month);
            }
        }

        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                _isModified = value;
                NotifyOfPropertyChange(() => IsModified);
            }
        }

        public TimesheetScheduleTemplateModel()
        {
            // Both lists start empty so PlannedSchedule can be read on a new instance.
            this.DaysSchedule = new List<TimesheetDaySchedule>();
            this.AssignedDrivers = new List<Containers.Driver.Driver>();
        }

        public TimeSpan MonthSchedule
        {
            get { return _monthSchedule; }
            set
            {
                _monthSchedule = value;
                NotifyOfPropertyChange(() => MonthSchedule);
            }
        }

        public TimeSpan PlannedSchedule
        {
            // Summed anew on every read with missing day times as zero; for example, 21 days of 8
            // hours give 168 hours. No change notification is raised when the days change.
            get { return DaysSchedule.Aggregate(TimeSpan.Zero, (sum, day) => sum + (day.DayScheduleTime ?? TimeSpan.Zero)); }
        }

        public List<TimesheetDaySchedule> DaysSchedule { get; set; }

        public List<Containers.Driver.Driver> AssignedDrivers { get; set; }

        public override bool Equals(object obj)
        {
            var objInstance = obj as TimesheetScheduleTemplateModel;

            if (objInstance == null)
                return false;

            // Two templates with the same id are equal whatever their other values.
            return objInstance.TimesheetScheduleTemplateId == this.TimesheetScheduleTemplateId;
        }
    }
}
