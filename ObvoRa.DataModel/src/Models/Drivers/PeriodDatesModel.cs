/*
 * Holds a start date and an end date as plain settable properties, with no check between them and
 * no change notification.
 */
using System;
using ObvoRa.DataModel.Models.Drivers.Interfaces;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class PeriodDatesModel : IPeriodDatesModel
    {
        private DateTime _startDate;

        private DateTime _endDate;

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
    }
}
