/*
 * Holds the company-level outcome of a reputation calculation over one date period: its bounds,
 * its day count, a summed LNN, a CWPN value and the per-driver records behind them. Each scalar
 * setter raises a change notification through Caliburn.Micro's PropertyChangedBase, so bound views
 * refresh. CompanyReputationIndexModel fills every property in a single object initializer.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class CompanyReputationIndex : PropertyChangedBase
    {
        private DateTime _periodStartTime;
        private DateTime _periodEndTime;
        private int _daysInPeriod;
        private double _lnn;
        private double _cwpn;

        public DateTime PeriodStartTime
        {
            get
            {
                return _periodStartTime;
            }
            set
            {
                _periodStartTime = value;
                NotifyOfPropertyChange(() => PeriodStartTime);
            }
        }

        public DateTime PeriodEndTime
        {
            get
            {
                return _periodEndTime;
            }
            set
            {
                _periodEndTime = value;
                NotifyOfPropertyChange(() => PeriodEndTime);
            }
        }

        /// <summary>
        /// Inclusive day count of the period, with both the start and end days counted; the model
        /// truncates a double to get it.
        /// </summary>
        public int DaysInPeriod
        {
            get
            {
                return _daysInPeriod;
            }
            set
            {
                _daysInPeriod = value;
                NotifyOfPropertyChange(() => DaysInPeriod);
            }
        }

        public double LNN
        {
            get
            {
                return _lnn;
            }
            set
            {
                _lnn = value;
                NotifyOfPropertyChange(() => LNN);
            }
        }

        /// <summary>
        /// The model stores this already rounded to two decimals, with midpoints rounded away from
        /// zero.
        /// </summary>
        public double CWPN
        {
            get
            {
                return _cwpn;
            }
            set
            {
                _cwpn = value;
                NotifyOfPropertyChange(() => CWPN);
            }
        }

        /// <summary>
        /// Plain auto-property with no notification, so neither replacing nor editing this list
        /// refreshes bound views.
        /// </summary>
        public List<DriverReputationIndex> DriversViolationDetails { get; set; }
    }
}
