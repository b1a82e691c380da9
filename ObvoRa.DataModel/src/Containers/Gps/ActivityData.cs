/*
 * Holds one timed activity interval for a driver or a vehicle and refuses an interval that ends
 * before it starts. Each constructor sets StartDate and EndDate first, either parsed from strings
 * by DateTimeExtensions.PrepareDate or taken as ready DateTime values. It then throws a plain
 * Exception if StartDate is later than EndDate, before the type and owner are assigned. The string
 * forms pass adjustSecond, so an end such as 23:59:59 becomes midnight of the next day before the
 * comparison. Driver and Vehicle live in BaseData, and each constructor sets just one of them.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;


namespace ObvoRa.DataModel.Containers.Gps
{
    public class ActivityData : BaseData
    {
        private string _activity;
        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// These and DataType are plain auto-properties, so unlike Activity and the two dates they
        /// raise no change notification.
        /// </summary>
        public string ArriveDateString { get; set; }
        public string LeaveDateString { get; set; }
        public bool AddedManually { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the same Driver, Driver2 and
        /// Vehicle objects as the original.
        /// </summary>
        public new ActivityData Clone()
        {
            return (ActivityData)MemberwiseClone();
        }

        public ActivityDataType DataType { get; set; }

        public string Activity
        {
            get { return _activity; }
            set
            {
                _activity = value;
                NotifyOfPropertyChange(() => Activity);
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        } 


        /// <summary>
        /// Both strings are parsed with adjustSecond and passed through Truncate before they are
        /// compared. Equal start and end are allowed, and text that cannot be parsed surfaces as
        /// DateFormatException from PrepareDate.
        /// </summary>
        public ActivityData(string activity, string startDate, string endDate,  Driver.Driver driver,ActivityDataType dataType)
        {
            Activity = activity;
            StartDate = DateTimeExtensions.PrepareDate(startDate, true).Truncate();
            EndDate = DateTimeExtensions.PrepareDate(endDate, true).Truncate();
            // The message embeds the raw input strings, not the parsed values.
            if (StartDate > EndDate) throw new Exception("Data końca " + endDate + " musi być większa bądź równa od daty początku " + startDate);
            DataType = dataType;
            Driver = driver;
          
        }

        /// <summary>
        /// Works like the first constructor but leaves Activity null.
        /// </summary>
        public ActivityData(string startDate, string endDate, ActivityDataType dataType, Driver.Driver driver)
        {
            StartDate = DateTimeExtensions.PrepareDate(startDate, true).Truncate();
            EndDate = DateTimeExtensions.PrepareDate(endDate, true).Truncate();
            if (StartDate > EndDate) throw new Exception("Data końca " + endDate + " musi być większa bądź równa od daty początku " + startDate);
            DataType = dataType;
            Driver = driver;
        }

        /// <summary>
        /// Takes the DateTime values as given, with no second adjustment or truncation, so an end
        /// of 23:59:59 stays as it is.
        /// </summary>
        public ActivityData(DateTime startDate, DateTime endDate, ActivityDataType dataType, Driver.Driver driver)
        {
            StartDate = startDate;
            EndDate = endDate;
            if (StartDate > EndDate) throw new Exception(string.Format("Data końca {0} musi być większa bądź równa od daty początku {1}", endDate, startDate));
            DataType = dataType;
            Driver = driver;
        }

        public ActivityData(string startDate, string endDate, ActivityDataType dataType, Vehicle.Vehicle vehicle)
        {
            StartDate = DateTimeExtensions.PrepareDate(startDate, true).Truncate();
            EndDate = DateTimeExtensions.PrepareDate(endDate, true).Truncate();
            if (StartDate > EndDate) throw new Exception("Data końca " + endDate + " musi być większa bądź równa od daty początku " + startDate);
            DataType = dataType;
            Vehicle = vehicle;
        }

        /// <summary>
        /// The message formats both dates with an explicit pattern, while the Driver overload uses
        /// the default ToString of the current culture.
        /// </summary>
        public ActivityData(DateTime startDate, DateTime endDate, ActivityDataType dataType, Vehicle.Vehicle vehicle)
        {
            StartDate = startDate;
            EndDate = endDate;
            if (StartDate > EndDate) throw new Exception(string.Format("Data końca {0:yyyy-MM-dd HH:mm:ss} musi być większa bądź równa od daty początku {1:yyyy-MM-dd HH:mm:ss}", endDate, startDate));
            DataType = dataType;
            Vehicle = vehicle;
        }
    }
}
