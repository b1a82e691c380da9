/*
 * Holiday entry for data binding: setting Name or Date raises a Caliburn.Micro property-change
 * notification, while UserHolidayId changes notify no listeners.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Holidays
{
    public class UserHoliday : PropertyChangedBase
    {
        public int UserHolidayId { get; set; }

        private string _name;
        public string Name { get { return _name; } set { _name = value; NotifyOfPropertyChange(() => Name); } }

        private DateTime _date;
        public DateTime Date { get { return _date; } set { _date = value; NotifyOfPropertyChange(() => Date); } }
    }
}
