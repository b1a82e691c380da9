/*
 * A bindable absence record holding a date, a day type, a day count and a driver. Every setter
 * raises a property-change notification.
 */
namespace ObvoRa.DataModel.Containers.Absences
{
    using System;
    using ObvoRa.DataModel.Containers.Driver;
    using ObvoRa.DataModel.Containers.Gps;

    public class AbsenceData : BaseData
    {
        private DateTime? _date;
        private DriverDayType _type;
        /// <summary>
        /// Neither constructor sets this field, so it stays 0 until DaysCount is assigned.
        /// </summary>
        private int _daysCount;

        public DateTime? Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
                NotifyOfPropertyChange(() => Date);
            }
        }

        public DriverDayType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        public int DaysCount
        {
            get
            {
                return _daysCount;
            }
            set
            {
                _daysCount = value;
                NotifyOfPropertyChange(() => DaysCount);
            }
        }

        public AbsenceData()
        {
        }

        /// <summary>
        /// Assignments go through the property setters, so each one raises a notification during
        /// construction.
        /// </summary>
        public AbsenceData(string date, DriverDayType type, Driver driver)
        {
            // The text is converted by DateTimeExtensions.PrepareNullableDate, so Date can end up
            // null.
            Date = DateTimeExtensions.PrepareNullableDate(date, false);
            Type = type;
            // Driver is declared outside this class and is set the same way in both constructors.
            Driver = driver;
        }

        public AbsenceData(DateTime date, DriverDayType type, Driver driver)
        {
            Date = date;
            Type = type;
            Driver = driver;
        }
    }
}
