/*
 * Describes one company lock period read from a card file as change-notifying properties, plus a
 * computed IsActive that CardReportDetails checks to tell whether any lock covers today.
 */
using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardFileCompanyLocks : PropertyChangedBase
    {
        private DateTime _lockStartDate;
        private DateTime _lockEndDate;
        private string _companyName;
        private string _lockingCardNumber;

        /// <summary>
        /// Compares today's local date at midnight with both bounds, inclusive, and is recomputed
        /// on each read with no change notification of its own. For example, a start of today at
        /// 09:00 gives false for the whole of today, while an end of today at 14:00 still gives
        /// true.
        /// </summary>
        public bool IsActive
        {
            get
            {
                var date = DateTime.Now.Date;
                return date >= LockStartDate && date <= LockEndDate;
            }
        }

        public DateTime LockStartDate
        {
            get { return _lockStartDate; }
            set
            {
                _lockStartDate = value;
                NotifyOfPropertyChange(() => LockStartDate);
            }
        }

        public DateTime LockEndDate
        {
            get { return _lockEndDate; }
            set
            {
                _lockEndDate = value;
                NotifyOfPropertyChange(() => LockEndDate);
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        public string LockingCardNumber
        {
            get { return _lockingCardNumber; }
            set
            {
                _lockingCardNumber = value;
                NotifyOfPropertyChange(() => LockingCardNumber);
            }
        }
    }
}
