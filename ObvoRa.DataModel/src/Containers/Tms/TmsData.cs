/*
 * Holds one route record: identifier, loading, unloading and transit countries, the related dates,
 * progress and the assigned vehicle and drivers. It repeats BaseData's identity, driver and
 * vehicle fields without inheriting from it. Both constructors parse the identifier date, and in
 * the first form also the loading and unloading dates, through
 * DateTimeExtensions.PrepareNullableDate. Placeholder text therefore yields null, and unreadable
 * text throws DateFormatException before the rest is assigned. Both constructors leave the transit
 * country, displayed dates, percentage, flags and drivers at their defaults.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Containers.Tms
{
    using Vehicle = ObvoRa.DataModel.Containers.Vehicle.Vehicle;

    public class TmsData : PropertyChangedBase
    {
        /// <summary>
        /// State, Id, Identifier, OriginalIdentifier, LineId and IsDuplicate are plain
        /// auto-properties with no change notification.
        /// </summary>
        public TmsDataState State { get; set; }
        public int Id { get; set; }
        public string Identifier { get; set; }
        /// <summary>
        /// Both constructors set this to the same value as Identifier, and later edits to
        /// Identifier leave it unchanged. Comparing the two shows whether the identifier was
        /// changed after construction.
        /// </summary>
        public string OriginalIdentifier { get; set; }
        public int LineId { get; set; }
        public bool IsDuplicate { get; set;} 

        private string _loadingCountry;
        public string LoadingCountry
        {
            get { return _loadingCountry; }
            set
            {
                _loadingCountry = value;
                NotifyOfPropertyChange(() => LoadingCountry);
            }
        }

        private string _unloadingCountry;
        public string UnloadingCountry
        {
            get { return _unloadingCountry; }
            set
            {
                _unloadingCountry = value;
                NotifyOfPropertyChange(() => UnloadingCountry);
            }
        }

        private string _transitCountry;
        public string TransitCountry
        {
            get { return _transitCountry; }
            set
            {
                _transitCountry = value;
                NotifyOfPropertyChange(() => TransitCountry);
            }
        }

        /// <summary>
        /// Parsed without second adjustment, so a time of 23:59:59 is kept as it is.
        /// </summary>
        private System.DateTime? _identifierDate;
        public System.DateTime? IdentifierDate
        {
            get { return _identifierDate; }
            set
            {
                _identifierDate = value;
                NotifyOfPropertyChange(() => IdentifierDate);
            }
        }

        private System.DateTime? _loadingDate;
        public System.DateTime? LoadingDate
        {
            get { return _loadingDate; }
            set
            {
                _loadingDate = value;
                NotifyOfPropertyChange(() => LoadingDate);
            }
        }

        private System.DateTime? _unloadingDate;
        public System.DateTime? UnloadingDate
        {
            get { return _unloadingDate; }
            set
            {
                _unloadingDate = value;
                NotifyOfPropertyChange(() => UnloadingDate);
            }
        }

        /// <summary>
        /// Kept apart from LoadingDate: neither constructor sets it, so it stays null until
        /// assigned, and setting LoadingDate does not update it.
        /// </summary>
        private System.DateTime? _displayedLoadingDate;
        public System.DateTime? DisplayedLoadingDate
        {
            get { return _displayedLoadingDate; }
            set
            {
                _displayedLoadingDate = value;
                NotifyOfPropertyChange(() => DisplayedLoadingDate);
            }
        }

        /// <summary>
        /// Relates to UnloadingDate the same way DisplayedLoadingDate relates to LoadingDate.
        /// </summary>
        private System.DateTime? _displayedUnloadingDate;
        public System.DateTime? DisplayedUnloadingDate
        {
            get { return _displayedUnloadingDate; }
            set
            {
                _displayedUnloadingDate = value;
                NotifyOfPropertyChange(() => DisplayedUnloadingDate);
            }
        }

        /// <summary>
        /// Plain int with no range check, so the setter accepts any value, including negatives or
        /// values above 100.
        /// </summary>
        private int _percentage;
        public int Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = value;
                NotifyOfPropertyChange(() => Percentage);
            }
        }

        private bool _completed;
        public bool Completed
        {
            get { return _completed; }
            set
            {
                _completed = value;
                NotifyOfPropertyChange(() => Completed);
            }
        }

        private bool _isEmptyLoad;
        public bool IsEmptyLoad
        {
            get { return _isEmptyLoad; }
            set
            {
                _isEmptyLoad = value;
                NotifyOfPropertyChange(() => IsEmptyLoad);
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

        private TmsRouteType _type;
        public TmsRouteType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        /// <summary>
        /// Resolved through the alias above the class to
        /// ObvoRa.DataModel.Containers.Vehicle.Vehicle.
        /// </summary>
        private Vehicle _vehicle;
        public Vehicle Vehicle
        {
            get { return _vehicle; }
            set
            {
                _vehicle = value;
                NotifyOfPropertyChange(()=>Vehicle);
            }
        }

        /// <summary>
        /// Driver and Driver2 mirror BaseData's pair and raise notifications the same way.
        /// </summary>
        private ObvoRa.DataModel.Containers.Driver.Driver _driver;
        public ObvoRa.DataModel.Containers.Driver.Driver Driver
        {
            get { return _driver; }
            set
            {
                _driver = value;
                NotifyOfPropertyChange(()=>Driver);
            }
        }

        private ObvoRa.DataModel.Containers.Driver.Driver _driver2;
        public ObvoRa.DataModel.Containers.Driver.Driver Driver2
        {
            get { return _driver2; }
            set
            {
                _driver2 = value;
                NotifyOfPropertyChange(() => Driver2);
            }
        }

        /// <summary>
        /// Null unless assigned, because no constructor creates the list; callers must check before
        /// adding to it.
        /// </summary>
        public List<TmsData> AssociatedTms { get; set; }  

        /// <summary>
        /// Leaves every field at its default, including null dates and a null AssociatedTms.
        /// </summary>
        public TmsData()
        {
        }

        /// <summary>
        /// All three dates come from strings, so each may be null for placeholder text. The dates
        /// are parsed first, so a DateFormatException is thrown before any other field is set. Only
        /// the vehicle is assigned; both drivers stay null.
        /// </summary>
        public TmsData(string identifier, string identifierDate, string loadingDate, string unloadingDate, string loadingCountry, string unloadingCountry, TmsRouteType type, Vehicle vehicle)
        {
            IdentifierDate = DateTimeExtensions.PrepareNullableDate(identifierDate);
            LoadingDate = DateTimeExtensions.PrepareNullableDate(loadingDate);
            UnloadingDate = DateTimeExtensions.PrepareNullableDate(unloadingDate);

            Identifier = identifier;
            OriginalIdentifier = identifier;
            LoadingCountry = loadingCountry;
            UnloadingCountry = unloadingCountry;
            Type = type;
            Vehicle = vehicle;
         }

        /// <summary>
        /// Works like the first constructor, but takes the loading and unloading dates as ready
        /// nullable values and parses only the identifier date.
        /// </summary>
        public TmsData(string identifier, string identifierDate, System.DateTime? loadingDate, System.DateTime? unloadingDate, string loadingCountry, string unloadingCountry, TmsRouteType type, Vehicle vehicle)
        {
            IdentifierDate = DateTimeExtensions.PrepareNullableDate(identifierDate);
            LoadingDate = loadingDate;
            UnloadingDate = unloadingDate;

            Identifier = identifier;
            OriginalIdentifier = identifier;
            LoadingCountry = loadingCountry;
            UnloadingCountry = unloadingCountry;
            Type = type;
            Vehicle = vehicle;
         }
    }
}
