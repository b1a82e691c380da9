/*
 * Inserts a one-minute Work activity at the time of each driver place entry, splitting whatever
 * non-work activity was running then, as PlaceChangeAsWork allows. The sorted list passed in is
 * changed in place and returned. Each insertion keeps the order, so later places in the loop see
 * the earlier insertions. A place is skipped when no activity is found for it, when the activity
 * already counts as work, or when a user edited the activity after the place. Depending on the
 * setting, it is also skipped for manual activities or for ferry or train crossings.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Models.Activities {
    public class DriverActivityWorkOnPlaceModel : IDriverActivityWorkOnPlaceModel {

        private readonly PlaceChangeAsWork _placeChangeAsWork;

        public DriverActivityWorkOnPlaceModel(PlaceChangeAsWork placeChangeAsWork) {
            _placeChangeAsWork = placeChangeAsWork;
        }

        public List<DriverActivity> AddWorkActivityOnPlaceChange(List<DriverActivity> driverActivitiesOrdered, List<DriverPlace> driverPlaces) {
            if (driverPlaces == null || _placeChangeAsWork == PlaceChangeAsWork.No) {
                return driverActivitiesOrdered;
            }

            bool skipFerryTrain = _placeChangeAsWork == PlaceChangeAsWork.SkipFerryTrain;
            bool onlyNotManual = _placeChangeAsWork == PlaceChangeAsWork.OnlyNotManual;
            foreach (DriverPlace driverPlace in driverPlaces) {
                // A negative index is treated as no activity at the place time.
                int activityIndexAtPlace = GetActivityPersistAtTime(driverActivitiesOrdered, driverPlace.StartTime);
                if (activityIndexAtPlace < 0) {
                    continue;
                }
                DriverActivity activityWhenPlaceOccured = driverActivitiesOrdered[activityIndexAtPlace];
                if (onlyNotManual && activityWhenPlaceOccured.ManualEntry) {
                    continue;
                }
                // A user edit newer than the place record takes precedence over the place change.
                if (activityWhenPlaceOccured.IsModifiedByUser && activityWhenPlaceOccured.Modified > driverPlace.Modified) {
                    continue;
                }
                if (IsWork(activityWhenPlaceOccured)) {
                    continue;
                }

                if (skipFerryTrain && IsFerryTrain(driverActivitiesOrdered, activityWhenPlaceOccured, activityIndexAtPlace)) {
                    continue;
                }

                // After RemoveAt, index-1 is still the preceding activity and index now points to
                // the one that followed. The vehicle lookup below relies on this.
                driverActivitiesOrdered.RemoveAt(activityIndexAtPlace);

                DriverActivity driverActivityTemp = CloneOneMinuteWorkActivityAroundEventTime(activityWhenPlaceOccured, driverPlace.StartTime);
                List<DriverActivity> sliceActivities = activityWhenPlaceOccured.SubtractSplit(new List<DriverActivity> { driverActivityTemp });

                // Both pieces come from the same activity, so only the first keeps the stored ids
                // and the second is marked as new.
                if (sliceActivities.Count == 2) {
                    sliceActivities[1].ActivityId = 0;
                    sliceActivities[1].UserModifiedActivityId = 0;
                }
                // The crossing flag goes to the longer piece, or to the earlier piece on a tie.
                if (activityWhenPlaceOccured.FerryTrainCrossing && sliceActivities.Count == 2) {
                    sliceActivities[0].FerryTrainCrossing = sliceActivities[0].Duration >= sliceActivities[1].Duration;
                    sliceActivities[1].FerryTrainCrossing = !sliceActivities[0].FerryTrainCrossing;
                }

                // The work minute takes its vehicle from the split activity if that has one.
                // Otherwise, when only one piece remains, it takes the vehicle from the preceding
                // activity if that is not manual, or from the following activity when the
                // preceding one is manual.
                if (sliceActivities.Count > 1 && sliceActivities[0].VehicleIdentificationId != 0) {
                    driverActivityTemp.SetRelatedVehicleIdentification(sliceActivities[0].VehicleRegistrationNumber, sliceActivities[0].VehicleIdentificationId);
                } else if (sliceActivities.Count == 1 && activityIndexAtPlace > 0 && !driverActivitiesOrdered[activityIndexAtPlace - 1].ManualEntry &&
                    driverActivitiesOrdered[activityIndexAtPlace - 1].VehicleIdentificationId != 0) {
                    driverActivityTemp.SetRelatedVehicleIdentification(driverActivitiesOrdered[activityIndexAtPlace - 1].VehicleRegistrationNumber,
                        driverActivitiesOrdered[activityIndexAtPlace - 1].VehicleIdentificationId);
                } else if (sliceActivities.Count == 1 && activityIndexAtPlace > 0 && driverActivitiesOrdered[activityIndexAtPlace - 1].ManualEntry &&
                    activityIndexAtPlace < driverActivitiesOrdered.Count && driverActivitiesOrdered[activityIndexAtPlace].VehicleIdentificationId != 0) {
                    driverActivityTemp.SetRelatedVehicleIdentification(driverActivitiesOrdered[activityIndexAtPlace].VehicleRegistrationNumber,
                        driverActivitiesOrdered[activityIndexAtPlace].VehicleIdentificationId);
                }

                driverActivitiesOrdered.AddItemKeepOrder(driverActivityTemp);
                driverActivitiesOrdered.AddItemKeepOrder(sliceActivities);
            }

            return driverActivitiesOrdered;
        }

        /// <summary>
        /// This returns true when an earlier ferry or train crossing is reached before a gap longer
        /// than MaxWorkDurationBetweenRest. An activity that is itself flagged returns true.
        /// </summary>
        private bool IsFerryTrain(List<DriverActivity> driverActivitiesOrdered, DriverActivity activityWhenPlaceOccured, int activityIndex) {
            if (activityWhenPlaceOccured == null) {
                return false;
            }
            if (activityWhenPlaceOccured.FerryTrainCrossing) {
                return true;
            }
            // The gap is measured from the start of the activity at the place, not between
            // neighbours. The walk therefore ends at the first earlier activity that ended too
            // long before it.
            while (activityIndex > 0) {
                activityIndex--;
                if (activityWhenPlaceOccured.StartTime - driverActivitiesOrdered[activityIndex].EndTime >
                    FerryTrainBreakPermitRestBehavior.MaxWorkDurationBetweenRest) {
                    return false;
                }
                if (driverActivitiesOrdered[activityIndex].FerryTrainCrossing) {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// The clone keeps the original's remaining fields but has no ids and counts as manual. Its
        /// Modified is set to MinValue, so the user-edit check never prefers it over a place.
        /// </summary>
        private DriverActivity CloneOneMinuteWorkActivityAroundEventTime(DriverActivity activityWhenPlaceOccured, DateTime placeTime) {
            var clone = (DriverActivity)activityWhenPlaceOccured.Clone();
            clone.ActivityId = 0;
            clone.UserModifiedActivityId = 0;
            clone.Type = DriverActivity.ActivityTypes.Work;
            // Starts at the place time with its seconds cut and lasts exactly one minute.
            clone.StartTime = placeTime.CutSeconds();
            clone.EndTime = clone.StartTime.AddMinutes(1);
            clone.FerryTrainCrossing = false;
            clone.ManualEntry = true;
            clone.Modified = DateTime.MinValue;
            return clone;
        }

        /// <summary>
        /// Driving also counts as work here, so a place reached while driving adds nothing.
        /// </summary>
        private bool IsWork(DriverActivity activity) {
            return activity.Type == DriverActivity.ActivityTypes.Driving || activity.Type == DriverActivity.ActivityTypes.Work;
        }

        private int GetActivityPersistAtTime(List<DriverActivity> driverActivitiesOrdered, DateTime placeTime) {
            return driverActivitiesOrdered.SortedListGetFirstLessOrEqualStartTimeBased(placeTime);
        }
    }
}
