/*
 * Bindable model of one event on a trip, such as its begin, finish, a country change, a loading or
 * an unloading, built on Caliburn.Micro's PropertyChangedBase so that most setters raise change
 * notifications. TripEvent drives several other properties: DestinationCountry, IsTransit and
 * IsEmptyLoad keep their stored values but expose them only for the event kinds they apply to,
 * while IsTms and EventTypeOrder are computed outright. The TripEvent setter re-announces all five
 * of them. The Update methods assign through the matching properties so that notifications still
 * fire. Clone and Copy make shallow duplicates, and Copy also clears Id.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Containers.Trips
{
    public class TripItem : PropertyChangedBase, ICloneable
    {
        public TripItem()
        {
            // Set through the property, so a notification is raised during construction; every
            // other field keeps its default.
            VehicleType = TripVehicleType.NotSet;
        }

        /// <summary>
        /// UniqueId, Id, Trip, TripId, Amount and IsTemporaryTripItem are plain auto-properties and
        /// raise no change notification when set.
        /// </summary>
        public Guid UniqueId { get; set; }

        public int Id { get; set; }

        private bool _isVisitedCountry;
        public bool IsVisitedConutry
        {
            get { return _isVisitedCountry; }
            set
            {
                // This setter notifies on every assignment, even when the value is unchanged,
                // unlike setters such as CityName that skip equal values.
                _isVisitedCountry = value;
                NotifyOfPropertyChange(() => IsVisitedConutry);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        } 
        public Trip Trip { get; set; }

        public int TripId { get; set; }

        private DateTime? _eventDate;

        public DateTime? EventDate
        {
            get { return _eventDate; }
            set
            {
                _eventDate = value;
                NotifyOfPropertyChange(() => EventDate);
            }
        }

        private string _cityName;

        public string CityName
        {
            get { return _cityName; }
            set
            {
                // Static string.Equals compares content and accepts nulls, so assigning the same
                // text, or null over null, raises nothing.
                if (string.Equals(_cityName, value))
                    return;

                _cityName = value;
                NotifyOfPropertyChange(() => CityName);
            }
        }

        private TripEventEnum _tripEvent;

        public TripEventEnum TripEvent
        {
            get { return _tripEvent; }
            set
            {
                // There is no equality check, so every assignment re-raises TripEvent and its
                // dependent properties even when the event is unchanged.
                _tripEvent = value;
                NotifyOfPropertyChange(() => TripEvent);
                // EventTypeOrder, IsTransit, DestinationCountry, IsEmptyLoad and IsTms are computed
                // from TripEvent, so bound views are told to refresh them as well.
                NotifyOfPropertyChange(() => EventTypeOrder);
                NotifyOfPropertyChange(() => IsTransit);
                NotifyOfPropertyChange(() => DestinationCountry);
                NotifyOfPropertyChange(() => IsEmptyLoad);
                NotifyOfPropertyChange(() => IsTms);
            }
        }

        public Decimal Amount { get; set; }
       
        Country _country;
        public Country DestinationCountry
        {
            get
            {
                // Only Begin, Finish, ChangeCountry, Loading and Unloading carry a destination,
                // and any other event reads null. _country is kept, though, so switching from
                // Loading to another event and back shows the same country again.
                if (TripEvent != TripEventEnum.Begin && TripEvent != TripEventEnum.Finish
                    && TripEvent != TripEventEnum.ChangeCountry && TripEvent != TripEventEnum.Loading
                    && TripEvent != TripEventEnum.Unloading)
                {
                    return null;
                }
                return _country;
            }
            set
            {
                // The check compares against the stored field rather than the filtered getter, so
                // a country assigned while the event hides it is still stored and notified. When
                // both are null, or Country.Equals is true, nothing changes.
                if (_country == null && value == null || _country != null && _country.Equals(value))
                    return;
                _country = value;
                NotifyOfPropertyChange(() => DestinationCountry);
            }
        }

        Country _tripDestinationCountry;
        public Country TripDestinationCountry
        {
            get { return _tripDestinationCountry; }
            set
            {
                // Same null-and-Equals check as DestinationCountry, but TripEvent never filters
                // this value.
                if (_tripDestinationCountry == null && value == null || _tripDestinationCountry != null && _tripDestinationCountry.Equals(value))
                    return;
                _tripDestinationCountry = value;
                NotifyOfPropertyChange(() => TripDestinationCountry);
            }
        }

        private bool _isWrong;
        public bool IsWrong
        {
            get { return _isWrong; }
            set
            {
                _isWrong = value; 
                NotifyOfPropertyChange(() => IsWrong);
            }
        }

        private bool _isTransit;

        public bool IsTransit
        {
            get
            {
                // Transit applies only to Begin and ChangeCountry; other events read false, while
                // the stored flag survives a change of event.
                if (_tripEvent != TripEventEnum.ChangeCountry && _tripEvent != TripEventEnum.Begin)
                {
                    return false;
                }
                else
                {
                    return _isTransit;
                }
            }
            set
            {
                // The check uses the stored flag, so setting true while the event is Loading
                // stores it and notifies, even though the getter still returns false.
                if (_isTransit == value)
                    return;

                _isTransit = value;

                NotifyOfPropertyChange(() => IsTransit);
            }
        }

        private bool _isEmptyLoad;

        public bool IsEmptyLoad
        {
            get
            {
                // Only Loading and Unloading expose the empty-load flag; the stored-versus-shown
                // rule of IsTransit applies here as well.
                if (_tripEvent != TripEventEnum.Loading && _tripEvent != TripEventEnum.Unloading)
                {
                    return false;
                }
                return _isEmptyLoad;
            }
            set
            {
                if (_isEmptyLoad == value)
                    return;

                _isEmptyLoad = value;

                NotifyOfPropertyChange(() => IsEmptyLoad);
            }
        }

        public bool IsTms
        {
            get
            {
                // True exactly for Loading and Unloading. It has no setter, so bound views learn
                // of changes only through the TripEvent setter.
                return _tripEvent == TripEventEnum.Loading || _tripEvent == TripEventEnum.Unloading;
            }
        }

        private string _docNumber;

        private string _comments;

        public string Comments
        {
            get { return _comments; }
            set
            {
                // String == compares content, so re-entering identical text raises no
                // notification; DocNumber and TmsAdditionalInfo behave the same way.
                if (value == _comments)
                    return;
                _comments = value;
                NotifyOfPropertyChange(() => Comments);
            }
        }
        
        public string DocNumber
        {
            get
            {
                return _docNumber;
            }
            set
            {
                if (value == _docNumber)
                    return;

                _docNumber = value;
                NotifyOfPropertyChange(() => DocNumber);
            }
        }

        private string _tmsAdditionalInfo;
        public void UpdateTmsAdditionalInfo(string value)
        {
            // Assigns through TmsAdditionalInfo so its equality check and notification apply; the
            // other Update methods follow the same pattern.
            TmsAdditionalInfo = value;
        }
        public string TmsAdditionalInfo
        {
            get
            {
                return _tmsAdditionalInfo;
            }
            set
            {
                if (value == _tmsAdditionalInfo)
                    return;

                _tmsAdditionalInfo = value;
                NotifyOfPropertyChange(() => TmsAdditionalInfo);
            }
        }

        private Country _tmsCountry;
        public Country TmsCountry
        {
            get
            {
                return _tmsCountry;
            }
            set
            {
                // Countries are compared by NationId only, so a different Country object with the
                // same NationId is ignored and the old instance stays stored; null on both sides
                // also counts as unchanged.
                if (value?.NationId == _tmsCountry?.NationId)
                    return;

                _tmsCountry = value;
                NotifyOfPropertyChange(() => TmsCountry);
            }
        }

        private Country _tmsSecondCountry;
        public void UpdateTmsSecondCountry(Country value)
        {
            TmsSecondCountry = value;
        }
        public Country TmsSecondCountry
        {
            get
            {
                return _tmsSecondCountry;
            }
            set
            {
                if (value?.NationId == _tmsSecondCountry?.NationId)
                    return;

                _tmsSecondCountry = value;
                NotifyOfPropertyChange(() => TmsSecondCountry);
            }
        }

        private TmsRouteType _tmsType;
        public void UpdateTmsType(TmsRouteType value)
        {
            TmsType = value;
        }
        public void UpdateDestinationCountry(Country value)
        {
            // Goes through the DestinationCountry setter, which stores the country whatever the
            // current TripEvent is; only the getter filters it.
            DestinationCountry = value;
        }
        public TmsRouteType TmsType
        {
            get
            {
                return _tmsType;
            }
            set
            {
                if (value == _tmsType)
                    return;

                _tmsType = value;
                NotifyOfPropertyChange(() => TmsType);
            }
        }

        private DateTime? _tmsSecondDate;
        public void UpdateTmsSecondDate(DateTime? value)
        {
            TmsSecondDate = value;
        }
        public DateTime? TmsSecondDate
        {
            get
            {
                return _tmsSecondDate;
            }
            set
            {
                // Nullable DateTime == treats two nulls as equal and otherwise compares values.
                if (value == _tmsSecondDate)
                    return;

                _tmsSecondDate = value;
                NotifyOfPropertyChange(() => TmsSecondDate);
            }
        }

        private Vehicle.Vehicle _vehicle;

        public Vehicle.Vehicle Vehicle
        {
            get { return _vehicle; }
            set
            {
                // Notifies on every assignment with no equality check; VehicleType behaves the
                // same way.
                _vehicle = value;
                NotifyOfPropertyChange(() => this.Vehicle);
            }
        }

        private TripVehicleType _vehicleType;

        public TripVehicleType VehicleType
        {
            get { return _vehicleType; }
            set
            {
                _vehicleType = value;
                NotifyOfPropertyChange(() => VehicleType);
            }
        }

        public int EventTypeOrder
        {
            get
            {
                // Finish maps to Int32.MaxValue, so no other event sorts after it. Other events
                // use the enum's integer value, so an event valued 2 sorts before one valued 3.
                if (TripEvent == TripEventEnum.Finish)
                {
                    return Int32.MaxValue;
                }
                return (int)TripEvent;
            }
        }

        public bool IsTemporaryTripItem { get; set; }

        public object Clone()
        {
            // MemberwiseClone is shallow. Trip, Vehicle and the Country references are shared with
            // the original, and fields inherited from PropertyChangedBase, including its
            // PropertyChanged subscriber list, are copied too.
            return MemberwiseClone();
        }

        public TripItem Copy()
        {
            var newItem = (TripItem) Clone();
            // Only Id is reset. UniqueId and every other value are copied unchanged, so the copy
            // shares the original's UniqueId.
            newItem.Id = 0;
            return newItem;
        }
    }
}
