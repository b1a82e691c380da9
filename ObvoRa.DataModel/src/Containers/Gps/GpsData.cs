/*
 * Holds one GPS stay or border record: country, second and target country, city, arrival and leave
 * times, distance, and status flags that a view can bind to. The backing-field properties raise
 * PropertyChanged through the base class, while State, Type, the registration number and the raw
 * date strings are plain auto-properties. The string constructors turn dates into nullable values
 * with DateTimeExtensions.PrepareNullableDate, so placeholder text gives null and unreadable text
 * throws DateFormatException. Copy builds a new record that shares the driver and vehicle objects
 * and leaves the fields it does not list at their defaults.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Containers.Gps
{
    public class GpsData : BaseData
    {
        /// <summary>
        /// Auto-properties with no change notification, unlike the fields below.
        /// </summary>
        public GpsDataState State { get; set; }
        public GpsDataType Type { get; set; }
        public string VehicleRegistrationNumber { get; set; }
        /// <summary>
        /// Raw text forms kept beside ArriveDate and LeaveDate; no constructor sets them.
        /// </summary>
        public string ArriveDateString { get; set; }
        public string LeaveDateString { get; set; }

        private string _country;
        public string Country
        {
            get { return _country; }
            set
            {
                _country = value;
                NotifyOfPropertyChange(() => Country);
            }
        }

        private string _secondCountry;
        public string SecondCountry
        {
            get { return _secondCountry; }
            set
            {
                _secondCountry = value;
                NotifyOfPropertyChange(() => SecondCountry);
            }
        }

        private string _city;

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyOfPropertyChange(() => City);
            }
        }

        private string _targetCountry;
        public string TargetCountry
        {
            get { return _targetCountry; }
            set
            {
                _targetCountry = value;
                NotifyOfPropertyChange(() => TargetCountry);
            }
        }

        /// <summary>
        /// The first constructor takes it as an int; this class enforces no unit or range.
        /// </summary>
        private int _distance;
        public int Distance
        {
            get { return _distance; }
            set
            {
                _distance = value;
                NotifyOfPropertyChange(() => Distance);
            }
        }

        private int _verified;
        public int Verified
        {
            get { return _verified; }
            set
            {
                _verified = value;
                NotifyOfPropertyChange(() => Verified);
            }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
            }
        }

        private bool _isBeginOrEnd;
        public bool IsBeginOrEnd
        {
            get { return _isBeginOrEnd; }
            set
            {
                _isBeginOrEnd = value;
                NotifyOfPropertyChange(() => IsBeginOrEnd);
            }
        }

        private bool _inProgress;
        public bool InProgress
        {
            get { return _inProgress; }
            set
            {
                _inProgress = value;
                NotifyOfPropertyChange(() => InProgress);
            }
        }

        private bool _isTransit;
        public bool IsTransit
        {
            get { return _isTransit; }
            set
            {
                _isTransit = value;
                NotifyOfPropertyChange(() => IsTransit);
            }
        }

        private bool _isMinimalWages;
        public bool IsMinimalWages
        {
            get { return _isMinimalWages; }
            set
            {
                _isMinimalWages = value;
                NotifyOfPropertyChange(() => IsMinimalWages);
            }
        }

        /// <summary>
        /// Set from outside; nothing in this class derives it from Country.
        /// </summary>
        private bool __hasValidCountry;
        public bool HasValidCountry
        {
            get { return __hasValidCountry; }
            set
            {
                __hasValidCountry = value;
                NotifyOfPropertyChange(() => HasValidCountry);
            }
        }

        /// <summary>
        /// Computed on each read and true only when HasValidCountry is set and InProgress is not.
        /// Neither of those setters raises a notification for IsDataValid.
        /// </summary>
        public bool IsDataValid
        {
            get { return HasValidCountry && !InProgress; }
        }

        /// <summary>
        /// Null when the source gave a placeholder value. Nothing here keeps LeaveDate after
        /// ArriveDate, unlike the ActivityData constructors.
        /// </summary>
        private DateTime? _leaveDate;
        public DateTime? LeaveDate
        {
            get { return _leaveDate; }
            set
            {
                _leaveDate = value;
                NotifyOfPropertyChange(() => LeaveDate);
            }
        }

        private DateTime? _arriveDate;
        public DateTime? ArriveDate
        {
            get { return _arriveDate; }
            set
            {
                _arriveDate = value;
                NotifyOfPropertyChange(() => ArriveDate);
            }
        }

        private int _borderCrossingCounter;
        public int BorderCrossingCounter 
        {
            get { return _borderCrossingCounter; }
            set
            {
                _borderCrossingCounter = value;
                NotifyOfPropertyChange(() => BorderCrossingCounter);
            }
        }

        /// <summary>
        /// Used by Copy; every field keeps its default.
        /// </summary>
        public GpsData()
        {
            
        }

        /// <summary>
        /// Parses both dates with the single-string overload and no second adjustment, so 23:59:59
        /// stays unchanged. Vehicle and Driver2 stay null.
        /// </summary>
        public GpsData(string country, string targetCountry, string arriveDate, string leaveDate, Driver.Driver driver, int distance)
        {
            Country = country;
            TargetCountry = targetCountry;
            ArriveDate = DateTimeExtensions.PrepareNullableDate(arriveDate);
            LeaveDate = DateTimeExtensions.PrepareNullableDate(leaveDate);
            Driver = driver;
            Distance = distance;
        }

        /// <summary>
        /// Each date is built from its own date and time parts. If either part of one pair is a
        /// placeholder, that date becomes null while the other date can still be set.
        /// </summary>
        public GpsData(string arriveDatePart, string arriveTimePart, string leaveDatePart, string leaveTimePart, Driver.Driver driver, string country, string targetCountry)
        {
            Country = country;
            TargetCountry = targetCountry;
            Driver = driver;
            ArriveDate = DateTimeExtensions.PrepareNullableDate(arriveDatePart, arriveTimePart);
            LeaveDate = DateTimeExtensions.PrepareNullableDate(leaveDatePart, leaveTimePart);
        }

        /// <summary>
        /// Leaves TargetCountry and Distance at their defaults.
        /// </summary>
        public GpsData(string arriveDate, string leaveDate, Driver.Driver driver, string country)
        {
            Country = country;
            Driver = driver;
            ArriveDate = DateTimeExtensions.PrepareNullableDate(arriveDate);
            LeaveDate = DateTimeExtensions.PrepareNullableDate(leaveDate);
        }

        /// <summary>
        /// Takes ready nullable values, so no parsing or placeholder handling happens.
        /// </summary>
        public GpsData(DateTime? arriveDate, DateTime? leaveDate, Driver.Driver driver, string country)
        {
            Country = country;
            Driver = driver;
            ArriveDate = arriveDate;
            LeaveDate = leaveDate;
        }

        public GpsData(DateTime? arriveDate, DateTime? leaveDate, Vehicle.Vehicle vehicle, string country)
        {
            Country = country;
            Vehicle = vehicle;
            ArriveDate = arriveDate;
            LeaveDate = leaveDate;
        }

        public GpsData(string arriveDate, string leaveDate, Vehicle.Vehicle vehicle, string country)
        {
            Country = country;
            Vehicle = vehicle;
            ArriveDate = DateTimeExtensions.PrepareNullableDate(arriveDate);
            LeaveDate = DateTimeExtensions.PrepareNullableDate(leaveDate);
        }

        /// <summary>
        /// Sets no driver or vehicle; both stay null unless they are assigned later.
        /// </summary>
        public GpsData(string country, string targetCountry, string arriveDatePart, string arriveTimePart, string leaveDatePart, string leaveTimePart)
        {
            Country = country;
            TargetCountry = targetCountry;
            ArriveDate = DateTimeExtensions.PrepareNullableDate(arriveDatePart, arriveTimePart);
            LeaveDate = DateTimeExtensions.PrepareNullableDate(leaveDatePart, leaveTimePart);
        }

        /// <summary>
        /// The copy shares the Driver, Driver2 and Vehicle references rather than duplicating them.
        /// Id, LineId, IsDuplicate, SecondCountry, Verified, IsChecked, IsBeginOrEnd, InProgress,
        /// IsMinimalWages, HasValidCountry and the raw date strings keep their defaults, so
        /// IsDataValid is false on the copy.
        /// </summary>
        public GpsData Copy()
        {
            return new GpsData
            {
                Country = Country,
                ArriveDate = ArriveDate,
                LeaveDate = LeaveDate,
                City = City,
                BorderCrossingCounter = BorderCrossingCounter,
                Distance = Distance,
                IsTransit = IsTransit,
                TargetCountry = TargetCountry,
                Type = Type,
                State = State,
                VehicleRegistrationNumber = VehicleRegistrationNumber,
                Driver = Driver,
                Driver2 = Driver2,
                Vehicle = Vehicle
            };
        }
    }
}
