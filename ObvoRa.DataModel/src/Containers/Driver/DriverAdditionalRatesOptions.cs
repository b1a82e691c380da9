/*
 * Holds five flags that choose which rates get reduced: for sick leave, leave, unpaid leave, bonus
 * and reward. Each setter stores the value first and then raises a change notification named after
 * the property, so bound views update. The notification fires even when the new value equals the
 * old one. Clone makes a memberwise copy, so the flag fields are copied by value.
 */
using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverAdditionalRatesOptions : PropertyChangedBase, ICloneable, IDriverRatesReductionOptions
    {
        /// <summary>
        /// Backing fields start as false, so a new instance reduces nothing until a flag is set.
        /// </summary>
        private bool _reduceRatesForSickLeave;
        private bool _reduceRatesForLeave;
        private bool _reduceRatesForNotPaidLeave;
        private bool _reduceBonusRate;
        private bool _reduceRewardRate;
        public bool ReduceRatesForSickLeave
        {
            get
            {
                return _reduceRatesForSickLeave;
            }
            set
            {
                // The field is written before the notification, so listeners that read the
                // property see the new value.
                _reduceRatesForSickLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForSickLeave);
            }
        }

        public bool ReduceRatesForLeave
        {
            get
            {
                return _reduceRatesForLeave;
            }
            set
            {
                _reduceRatesForLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForLeave);
            }
        }

        public bool ReduceRatesForNotPaidLeave
        {
            get
            {
                return _reduceRatesForNotPaidLeave;
            }
            set
            {
                _reduceRatesForNotPaidLeave = value;
                NotifyOfPropertyChange(() => ReduceRatesForNotPaidLeave);
            }
        }

        public bool ReduceBonusRate
        {
            get
            {
                return _reduceBonusRate;
            }
            set
            {
                _reduceBonusRate = value;
                NotifyOfPropertyChange(() => ReduceBonusRate);
            }
        }

        public bool ReduceRewardRate
        {
            get
            {
                return _reduceRewardRate;
            }
            set
            {
                _reduceRewardRate = value;
                NotifyOfPropertyChange(() => ReduceRewardRate);
            }
        }

        public object Clone()
        {
            // Callers get an object and must cast it back to this type.
            return this.MemberwiseClone();
        }
    }
}
