/*
 * Holds one calibration record of a vehicle unit for display: two dates and the workshop's name
 * and address. Each value sits in a private field behind a property whose setter stores it and
 * then raises a change notification through Caliburn.Micro's PropertyChangedBase, so bound views
 * refresh.
 */
using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CalibrationDetails : PropertyChangedBase
    {
        private DateTime _calibrationDate;
        /// <summary>
        /// The notification is raised on every set, even when the new value equals the old one.
        /// </summary>
        public DateTime CalibrationDate
        {
            get { return _calibrationDate; }
            set
            {
                _calibrationDate = value;
                NotifyOfPropertyChange(() => CalibrationDate);
            }
        }

        private DateTime _nextCalibrationDate;
        public DateTime NextCalibrationDate
        {
            get { return _nextCalibrationDate; }
            set
            {
                _nextCalibrationDate = value;
                NotifyOfPropertyChange(() => NextCalibrationDate);
            }
        }

        private string _workshopName;
        public string WorkshopName
        {
            get { return _workshopName; }
            set
            {
                _workshopName = value;
                NotifyOfPropertyChange(() => WorkshopName);
            }
        }

        private string _workshopAddress;
        public string WorkshopAddress
        {
            get { return _workshopAddress; }
            set
            {
                _workshopAddress = value;
                NotifyOfPropertyChange(() => WorkshopAddress);
            }
        }

    }
}
