/*
 * Carries a driver and its new selection state for SelectableDriverModel's DriverSelectionChanged
 * event; both values are fixed at construction.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverSelectionChangedEventArgs : EventArgs
    {
        public bool IsSelected { get; private set; }

        public Driver Driver { get; private set; }

        public DriverSelectionChangedEventArgs(Driver driver, bool isSelected)
        {
            Driver = driver;
            IsSelected = isSelected;
        }
    }
}
