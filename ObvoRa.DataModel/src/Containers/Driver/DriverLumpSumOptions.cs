/*
 * Holds eight yes/no switches that say which lump-sum rate parts are reduced: sick leave, leave,
 * unpaid leave, the EU work addition, overtime, night work, duty, or all rates at once. Each
 * property stores its backing field and then raises a property change notification through the
 * Caliburn.Micro base class. Clone gives a separate copy of the switches, so one set can be edited
 * while the original is kept.
 */
using Caliburn.Micro;
using System;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverLumpSumOptions : PropertyChangedBase, ICloneable, IDriverRatesReductionOptions
    {
        private bool _reduceRatesForSickLeave;
        private bool _reduceRatesForLeave;
        private bool _reduceRatesForNotPaidLeave;
        private bool _reduceAdditionForEuWork;
        private bool _reduceAllRates;
        private bool _reduceOverhoures;
        private bool _reduceNightWork;
        private bool _reduceDuty;

        public bool ReduceRatesForSickLeave
        {
            get { return _reduceRatesForSickLeave; }
            // The notification is raised on every set, even when the new value equals the old one.
            set
            {
                _reduceRatesForSickLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForSickLeave);
            }
        }

        public bool ReduceRatesForLeave
        {
            get { return _reduceRatesForLeave; }
            set
            {
                _reduceRatesForLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForLeave);
            }
        }

        public bool ReduceRatesForNotPaidLeave
        {
            get { return _reduceRatesForNotPaidLeave; }
            set
            {
                _reduceRatesForNotPaidLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForNotPaidLeave);
            }
        }

        public bool ReduceAdditionForEuWork
        {
            get { return _reduceAdditionForEuWork; }
            set
            {
                _reduceAdditionForEuWork = value;
                NotifyOfPropertyChange(() => ReduceAdditionForEuWork);
            }
        }

        public bool ReduceAllRates
        {
            get { return _reduceAllRates; }
            set
            {
                _reduceAllRates = value;
                NotifyOfPropertyChange(() => ReduceAllRates);
            }
        }

        public bool ReduceOverhoures
        {
            get { return _reduceOverhoures; }
            set
            {
                _reduceOverhoures = value;
                NotifyOfPropertyChange(() => ReduceOverhoures);
            }
        }

        public bool ReduceNightWork
        {
            get { return _reduceNightWork; }
            set
            {
                _reduceNightWork = value;
                NotifyOfPropertyChange(() => ReduceNightWork);
            }
        }

        public bool ReduceDuty
        {
            get { return _reduceDuty; }
            set
            {
                _reduceDuty = value;
                NotifyOfPropertyChange(() => ReduceDuty);
            }
        }

        /// <summary>
        /// A member-wise copy is independent here because the fields declared in this class are all
        /// bool values.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
