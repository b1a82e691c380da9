/*
 * Checks weekly-rest spacing violations against the driver's places to see whether a stay of at
 * least 24 hours in another nation lies between the two rests. For each spacing violation it takes
 * the places whose start falls between the first rest's end and the second rest's start. It passes
 * them to Is24hServiceConditionAvailable, which walks them in order to find such a stay. The
 * public method returns false whatever the loop finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestBusServiceDeviationConditionAnalizer
    {
        /// <summary>
        /// Public and writable, so changing it changes the threshold for every instance.
        /// </summary>
        public static TimeSpan MinOtherCountryBusServiceDuration = TimeSpan.FromHours(24);
        private readonly List<DriverActivity> _driverActivities;
        /// <summary>
        /// Kept in start-time order for the sorted range lookup and for the ordered walk over
        /// places.
        /// </summary>
        private readonly List<DriverPlace> _driverPlacesOrdered;


        public WeekRestBusServiceDeviationConditionAnalizer(List<DriverActivity> driverActivities, List<DriverPlace> driverPlacesOrderedOrdered)
        {
            _driverActivities = driverActivities;
            _driverPlacesOrdered = driverPlacesOrderedOrdered;
        }

        public IWeekRestViolationChecker WeekRestViolationChecker { get; set; }


        public bool CheckAbilityToReduceViolationByUseBusServiceDeviation(List<IDriverViolation> violations)
        {
            // Uses an exact type match, so subclasses of WeekRestTimeDistanceViolation are not
            // picked up.
            if (violations.Any(i => i.GetType() == typeof(WeekRestTimeDistanceViolation)))
            {
                var week45Violations = violations.Where(i => i.GetType() == typeof(WeekRestTimeDistanceViolation)).Cast<WeekRestTimeDistanceViolation>().ToList();
                foreach (var weekDistViolation in week45Violations)
                {
                    DateTime first = weekDistViolation.FirstRestEndTime;
                    DateTime second = weekDistViolation.SecondRestStartTime;

                    var workPlacesBetweenWeekRest = _driverPlacesOrdered.SortedListGetEventsBetween(first, second, SearchMode.StartTimeBased);

                    if (Is24hServiceConditionAvailable(workPlacesBetweenWeekRest))
                    {
                        var nations = _driverActivities.SortedListGetEventsBetween(first, second, SearchMode.StartTimeBased).Select(i => i.VehicleIdentificationId).Distinct().ToList().Count;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first place sets the home nation; a run of consecutive places in any other nation
        /// counts once some place starts 24 h or more after the run's first place. Example: home at
        /// 0 h, abroad at 10 h and 20 h, then home at 36 h gives 36 - 10 = 26 h and returns true.
        /// If home comes at 30 h instead, the gap is 20 h, the run ends and the walk continues.
        /// </summary>
        private bool Is24hServiceConditionAvailable(List<DriverPlace> workPlacesBetweenWeekRest)
        {
            if (workPlacesBetweenWeekRest.Count() < 2)
            {
                return false;
            }

            var nation = workPlacesBetweenWeekRest.First().NationCode;
            bool wasInOtherNation = false;
            // Holds the start time of the first place in the current foreign run.
            DateTime lastOtherNationWorkEnd = new DateTime();

            foreach (var place in workPlacesBetweenWeekRest)
            {
                // Checked before this place's nation is looked at, so a return home still counts
                // if it starts 24 h after the run began.
                if (wasInOtherNation && place.StartTime - lastOtherNationWorkEnd >= MinOtherCountryBusServiceDuration)
                {
                    return true;
                }

                if (place.NationCode != nation)
                {
                    if (!wasInOtherNation)
                    {
                        lastOtherNationWorkEnd = place.StartTime;
                    }
                    wasInOtherNation = true;
                }
                else
                {
                    wasInOtherNation = false;
                }
            }

            return false;
        }
    }
}
