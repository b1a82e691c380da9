/*
 * Keeps one driver's tallies for a period: days under contract and counts of three violation
 * weights, each split into in-scope and out-of-scope. CompanyReputationIndexModel increments
 * DaysWithContractInPeriod and calls AddViolationWeight for each violation on its counted day. It
 * then sums LNN, LBPN and LPN across drivers; the out-of-scope counters do not enter that company
 * calculation. Each setter raises a change notification.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using System.Linq.Expressions;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class DriverReputationIndex : PropertyChangedBase
    {
        private int _daysWithContractInPeriod;
        private int _lnn;
        private int _lbpn;
        private int _lpn;
        private int _lnnOutOfScope;
        private int _lbpnOutOfScope;
        private int _lpnOutOfScope;

        public DriverReputationIndex(Driver driver)
        {
            Driver = driver;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public Driver Driver { get; private set; }
        public int DaysWithContractInPeriod
        {
            get
            {
                return _daysWithContractInPeriod;
            }
            set
            {
                _daysWithContractInPeriod = value;
                NotifyOfPropertyChange(() => DaysWithContractInPeriod);
            }
        }

        /// <summary>
        /// isOutOfScope is true for a violation on a day without an active contract. A weight other
        /// than NN, BPN or PN changes no counter.
        /// </summary>
        public void AddViolationWeight(ViolationWeights violationWeight, bool isOutOfScope)
        {
            if (isOutOfScope)
            {
                if (violationWeight == ViolationWeights.NN)
                    LNNOutOfScope++;
                if (violationWeight == ViolationWeights.BPN)
                    LBPNOutOfScope++;
                if (violationWeight == ViolationWeights.PN)
                    LPNOutOfScope++;
                // This return stops an out-of-scope weight from also reaching the in-scope
                // counters below.
                return;
            }

            if (violationWeight == ViolationWeights.NN)
                LNN++;
            if (violationWeight == ViolationWeights.BPN)
                LBPN++;
            if (violationWeight == ViolationWeights.PN)
                LPN++;
        }

        public int LNN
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

        public int LBPN
        {
            get
            {
                return _lbpn;
            }
            set
            {
                _lbpn = value;
                NotifyOfPropertyChange(() => LBPN);
            }
        }
        public int LPN
        {
            get
            {
                return _lpn;
            }
            set
            {
                _lpn = value;
                NotifyOfPropertyChange(() => LPN);
            }
        }

        /// <summary>
        /// These are incremented only through AddViolationWeight with isOutOfScope set to true.
        /// </summary>
        public int LNNOutOfScope
        {
            get
            {
                return _lnnOutOfScope;
            }
            set
            {
                _lnnOutOfScope = value;
                NotifyOfPropertyChange(() => LNNOutOfScope);
            }
        }
        public int LBPNOutOfScope
        {
            get
            {
                return _lbpnOutOfScope;
            }
            set
            {
                _lbpnOutOfScope = value;
                NotifyOfPropertyChange(() => LBPNOutOfScope);
            }
        }
        public int LPNOutOfScope
        {
            get
            {
                return _lpnOutOfScope;
            }
            set
            {
                _lpnOutOfScope = value;
                NotifyOfPropertyChange(() => LPNOutOfScope);
            }
        }
    }
}
