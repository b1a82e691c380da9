/*
 * Wraps one vehicle as a selectable item whose selection raises property notifications for binding
 * and a VehicleSelectionChanged event. Selection is set either directly through IsSelected or
 * through IsSelectedWithNavigation, which first asks the frame locator whether navigation may
 * proceed. The vehicle's lock history is read lazily from storage on the first access to either
 * lock time and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Vehicles
{
    /// <summary>
    /// Carries the vehicle and its selection state as it stands after the change.
    /// </summary>
    public class VehicleSelectionChangedEventArgs : EventArgs
    {
        public Vehicle Vehicle { get; private set; }
        public bool IsSelected { get; private set; }

        public VehicleSelectionChangedEventArgs(Vehicle vehicle, bool isSelected)
        {
            Vehicle = vehicle;
            IsSelected = isSelected;
        }
    }

    public class SelectableVehicleModel : PropertyChangedBase
    {
        public event EventHandler<VehicleSelectionChangedEventArgs> VehicleSelectionChanged;

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModernFrameLocator _frameLocator;
        private bool _isSelected;
        
        private void OnVehicleSelectionChanged()
        {
            VehicleSelectionChanged?.Invoke(this, new VehicleSelectionChangedEventArgs(Vehicle, IsSelected));
        }

        public SelectableVehicleModel(Vehicle vehicle, IUnitOfWorkFactory unitOfWorkFactory, IModernFrameLocator frameLocator)
        {
            Vehicle = vehicle;
            _unitOfWorkFactory = unitOfWorkFactory;
            _frameLocator = frameLocator;
        }
        
        public Vehicle Vehicle { get; private set; }

        public bool IsSelectedWithNavigation
        {
            get { return IsSelected; }
            set
            {
                // The value is applied only if the callback reports that navigation may proceed;
                // otherwise the selection stays as it was and no event is raised.
                _frameLocator.CheckIfCanNagivateRecursive((canNavigate) =>
                {
                    if (!canNavigate)
                        return;
                    IsSelected = value;
                }, false, false);
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Both properties are notified on every set, even when the value is unchanged, but
                // the selection event fires only on a real change.
                var isChange = _isSelected != value;
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                NotifyOfPropertyChange(() => IsSelectedWithNavigation);
                if(isChange)
                    OnVehicleSelectionChanged();
            }
        }

        /// <summary>
        /// Stays null until the first read of a lock time; once loaded, it is kept for the life of
        /// the object, including after ReloadData.
        /// </summary>
        private List<VehicleLock> _vehicleLocks { get; set; }
        
        public DateTime? LastVehicleLockStartTime
        {
            get
            {
                if (_vehicleLocks == null)
                {
                    _vehicleLocks = GetVehicleLocks();
                }

                // Locks are sorted by LockBeginTime, so the last one is the lock that starts
                // latest; with no locks the result is null.
                return _vehicleLocks.LastOrDefault()?.LockBeginTime;
            }
        }
        
        public DateTime? LastVehicleLockEndTime
        {
            get
            {
                if (_vehicleLocks == null)
                {
                    _vehicleLocks = GetVehicleLocks();
                }

                return _vehicleLocks.LastOrDefault()?.LockEndTime;
            }
        }

        /// <summary>
        /// Replaces Vehicle with a fresh load by its VehicleId, using the caller's unit of work,
        /// which is not disposed here.
        /// </summary>
        public void ReloadData(IUnitOfWork unitOfWork)
        {
            var storage = new VehicleStorage(unitOfWork);
            Vehicle = storage.Load(Vehicle.VehicleId);
        }

        private List<VehicleLock> GetVehicleLocks()
        {
            // Without a vehicle, an empty list is cached, so both lock times stay null.
            if (Vehicle == null)
                return new List<VehicleLock>();
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
               VehicleLocksStorage storage = new VehicleLocksStorage(unitOfWork);
               // The unit of work is disposed only after ToList has fully read the locks, so the
               // ordering and reading finish while the connection is open.
               return storage.LoadVehicleLocks(Vehicle).OrderBy(x => x.LockBeginTime).ToList();
            }
        }
    }
}
