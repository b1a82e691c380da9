/*
 * Bindable record of one fault or event interval with a text for its type. The vehicle report
 * creator fills it from both unit fault records and unit event records, so one list mixes the two.
 * Each setter raises a change notification.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class FaultDetails : PropertyChangedBase
    {
        private DateTime _faultBegin;
        public DateTime FaultBegin
        {
            get { return _faultBegin; }
            set
            {
                _faultBegin = value;
                NotifyOfPropertyChange(() => FaultBegin);
            }
        }

        private DateTime _faultEnd;
        public DateTime FaultEnd
        {
            get { return _faultEnd; }
            set
            {
                _faultEnd = value;
                NotifyOfPropertyChange(() => FaultEnd);
            }
        }

        private string _faultType;
        public string FaultType
        {
            get { return _faultType; }
            set
            {
                _faultType = value;
                NotifyOfPropertyChange(() => FaultType);
            }
        }
    }
}
