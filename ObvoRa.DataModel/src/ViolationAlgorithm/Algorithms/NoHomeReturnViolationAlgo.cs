/*
 * Detects stretches in which a driver stays away from the homeland nation code for more than 28
 * days. Processs sorts the DriverPlace events from algorithmEventsOrdered by start time and walks
 * them. Each foreign place opens a stretch that ends at the next later homeland place.
 * CheckViolation records the time beyond 28 days, and the walk resumes from that homeland place. A
 * stretch with no later homeland place ends the walk without a violation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class NoHomeReturnViolationAlgo : IPostViolationProcessAlgo
    {
        #region Public Methods

        public IEnumerable<IDriverViolation> Violations
        {
            get
            {
                return _violation;
            }
        }

        public IEnumerable<BaseEvent> AlgorithmEvents
        {
            get { return null; }
        }

        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            // Matches DriverPlace and any subclass. The OrderBy makes the index walk chronological
            // regardless of input order.
            var driverPlacesOrdered = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(DriverPlace) || i.GetType().IsSubclassOf(typeof(DriverPlace))).Cast<DriverPlace>().OrderBy(x => x.StartTime).ToList();
            var currentPlaceIndex = 0; 

            while( currentPlaceIndex < driverPlacesOrdered.Count)
            {
                if (driverPlacesOrdered[currentPlaceIndex].NationCode != HomelandNationCode)
                {
                    // The search looks for a start time strictly later than the foreign place, so
                    // further foreign places in the same stretch are passed over rather than
                    // measured separately.
                    var homelandPlace =
                        driverPlacesOrdered.FirstOrDefault(x => x.StartTime > driverPlacesOrdered[currentPlaceIndex].StartTime
                        && x.NationCode == HomelandNationCode);
                    CheckViolation(driverPlacesOrdered[currentPlaceIndex], homelandPlace);
                    if (homelandPlace == null)
                        return;

                    // After the jump, the next iteration sees a homeland place and simply advances
                    // by one.
                    currentPlaceIndex = driverPlacesOrdered.IndexOf(homelandPlace);

                }
                else
                {
                    currentPlaceIndex++;
                }
            }
        }

        private void CheckViolation(DriverPlace foreignPlace, DriverPlace homelandPlace)
        {
            if(homelandPlace == null)
                return;

            // Stretches whose homeland return starts before ViolationWeightsChange are not
            // reported.
            if (homelandPlace.StartTime < ViolationsCharges.ViolationAmountsChangesHistory.ViolationWeightsChange)
                return;

            // A gap of exactly 28 days is allowed. Leaving on day 0 and returning on day 30 gives
            // a violation from day 28 to day 30 with a size of two days.
            if (homelandPlace.StartTime - foreignPlace.StartTime <= _maximalHomeReturnTime)
                return;

            _violation.Add(new NoHomeReturnViolation
            {
                ViolationStartTime = foreignPlace.StartTime + _maximalHomeReturnTime,
                ViolationEndTime = homelandPlace.StartTime,
                ViolationSize = (homelandPlace.StartTime - foreignPlace.StartTime) - _maximalHomeReturnTime
            });
        }

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get { yield return new DriverWorkPlace(); }
        }

        #endregion

        #region Commons

        /// <summary>
        /// Any place whose NationCode differs from this value counts as foreign.
        /// </summary>
        private const int HomelandNationCode = 40;
        private List<IDriverViolation> _violation;
        readonly TimeSpan _maximalHomeReturnTime = new TimeSpan(28, 0, 0, 0);

        #endregion
    }
}
