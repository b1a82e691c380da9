/*
 * Wraps a driver for a selectable list, tracks its selection state and raises
 * DriverSelectionChanged when that state changes. It resolves the driver's contract lazily through
 * a contract reader model created for it. IsSelectedWithNavigation is the bindable entry point:
 * once a driver is selected, any further assignment there first asks the frame locator, while
 * IsSelected changes the state directly. ReloadData swaps the Driver for a fresh copy loaded
 * through a unit of work.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class SelectableDriverModel : PropertyChangedBase, IModelWithDriver
    {
        /// <summary>
        /// Event when driver selection change
        /// </summary>
        public event EventHandler<DriverSelectionChangedEventArgs> DriverSelectionChanged;

        private readonly IDriverContractReaderModel _contractReaderModel;

        private readonly IModernFrameLocator _frameLocator;

        /// <summary>
        /// Set on the first read of ActiveContract so the lookup runs once; assigning
        /// ActiveContract does not set it, so the first read still replaces an assigned value.
        /// </summary>
        private bool _isContractLoaded;

        private DriverContract _activeContract;

        private bool _isSelected;

        private void OnDriverSelectionChanged()
        {
            DriverSelectionChanged?.Invoke(this, new DriverSelectionChangedEventArgs(Driver, IsSelected));
        }

        public SelectableDriverModel(Driver driver, IModelCreator modelCreator, IModernFrameLocator frameLocator)
        {
            Driver = driver;
            _frameLocator = frameLocator;

            // The contract reader is created once per model for this driver and serves every later
            // contract lookup.
            _contractReaderModel = modelCreator.Create<DriverContractReaderModel, Driver>(Driver);
        }

        public Driver Driver { get; private set; }

        public DriverContract ActiveContract
        {
            get
            {
                if (!_isContractLoaded)
                {
                    // The flag is set before refreshing because RefreshActiveContract reads
                    // ActiveContract itself; setting it afterwards would re-enter this branch
                    // without end.
                    _isContractLoaded = true;
                    RefreshActiveContract();
                }

                return _activeContract;
            }
            set
            {
                _activeContract = value;
                NotifyOfPropertyChange(() => ActiveContract);
            }
        }

        private void RefreshActiveContract()
        {
            // Prefers the contract active on today's local date, queried at midnight of that day,
            // and falls back to the last main contract, which may also be null.
            ActiveContract = _contractReaderModel.FindActiveContract(DateTime.Now.Date);

            if (ActiveContract == null)
            {
                ActiveContract = _contractReaderModel.FindLastMainContract();
            }
        }

        #region Selection

        public bool IsSelectedWithNavigation
        {
            get { return IsSelected; }
            set
            {
                // An unselected driver is selected at once, with no navigation check, whatever
                // value was assigned.
                if (!IsSelected)
                {
                    IsSelected = true;
                    return;
                }

                // Try navigate
                _frameLocator.CheckIfCanNagivateRecursive(canNavigate =>
                {
                    if (!canNavigate)
                    {
                        return;
                    }

                    // Runs only if the locator reports that navigation is allowed; otherwise the
                    // selection stays as it was.
                    IsSelected = value;
                }, false, false);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                bool oldSelection = _isSelected;

                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);

                // Notify also about IsSelectedWithNavigation
                NotifyOfPropertyChange(() => IsSelectedWithNavigation);

                // The event fires only on a real change, e.g. setting true twice raises
                // PropertyChanged twice but DriverSelectionChanged once.
                if (oldSelection != _isSelected)
                {
                    OnDriverSelectionChanged();
                }
            }
        }

        #endregion

        public void ReloadData(IUnitOfWork unitOfWork)
        {
            var driverStorage = new DriverStorage(unitOfWork);
            // Replaces Driver with a fresh load by its id, cast to int, without raising a property
            // change notification.
            Driver = driverStorage.Load((int)Driver.DriverId);
        }
    }
}
