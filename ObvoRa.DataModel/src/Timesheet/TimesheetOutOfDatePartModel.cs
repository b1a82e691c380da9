/*
 * Bindable row for a timesheet part listed as out of date: it carries who modified the part and
 * when, and a selection flag that notifies the UI.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetOutOfDatePartModel : PropertyChangedBase
    {
        public int TimesheetPartId { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected; 
            set
            {
                _isSelected = value;
                // The notification fires on every set, even when the value is unchanged.
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public string DriverFullName { get; set; }

        public DateTime PartDate { get; set; }

        public DateTime? Modified { get; set; }

        public string ModificationType { get; set; }

        public string ModifiedBy { get; set; }
    }
}
