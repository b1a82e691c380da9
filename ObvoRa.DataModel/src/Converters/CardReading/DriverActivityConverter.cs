/*
 * Turns timestamped activity changes into activity intervals and marks the ones tied to ferry or
 * train crossings. Both conversion paths sort changes by event time and end each activity at the
 * next change's time, leaving the last one open-ended at DateTime.MaxValue. The private helpers
 * map activity, slot, crew and manual-entry flags. The card path drops manual entries ending by
 * the card's valid-from time and zero-length activities, and splits driving that spans two or more
 * local calendar dates with a NoData activity. The vehicle path attaches the equipment's current
 * time and the driver's card number, then passes the result through MergeSameTypes.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class DriverActivityConverter
    {
        // Converts to a list of DriverActivities
        public static List<RelatedDriverActivity> ToDriverActivity(this List<DriverActivityChangeInfo> driverActivityChangeInfo, SpecificConditionRecordList specificConditionRecordList, DateTime cardValidFrom)
        {
            // A null record list becomes an empty list here, so the ferry/train pass runs with no
            // conditions instead of returning early on null.
            List<SpecificConditionRecord> specificConditionRecords = new List<SpecificConditionRecord>();
            if (specificConditionRecordList != null) specificConditionRecords.AddRange(specificConditionRecordList.Select(i => i.Value));
            return ToDriverActivity<RelatedDriverActivity>(driverActivityChangeInfo, specificConditionRecords, cardValidFrom);
        }

        /// <summary>
        /// Vehicle-sourced changes carry the card number and issuing nation of the driver they
        /// belong to. Unlike the card path, this path does no manual-entry, zero-length or
        /// multi-day filtering.
        /// </summary>
        public static List<VehicleSourceDriverActivity> ToDriverActivity(this List<VehicleSourceDriverActivityChangeInfo> activityChangeInfo, List<SpecificConditionRecord> specificConditionRecordList, Vehicle vehicle)
        {
            List<VehicleSourceDriverActivity> driverActivities = new List<VehicleSourceDriverActivity>();

            // OrderBy is a stable sort, so changes with equal event times keep their input order;
            // such a pair yields an activity whose start equals its end.
            var changeInfoListOrdered = activityChangeInfo.OrderBy(i => i.EventTime).ToList();
           

            for (int i = 0; i < changeInfoListOrdered.Count; i++)
            {
                DateTime nextEventTime = GetNextEventTime(changeInfoListOrdered, i);
                var currentActivity = CreateActivityBasedOnChangeInfo<VehicleSourceDriverActivity>(changeInfoListOrdered[i], nextEventTime);

                // Set current system time
                if (currentActivity.EndTime == DateTime.MaxValue)
                {
                    // Only the open-ended activity, normally the last one, gets the equipment
                    // time; the value stays null when the vehicle has no identifications.
                    currentActivity.EquipmentCurrentDateTime = vehicle.VehicleIdentifications.FirstOrDefault()?.EquipmentCurrentDateTime;
                }
                DriverCardNumber driverCardNumber = new DriverCardNumber(changeInfoListOrdered[i].DriverCardNumber, changeInfoListOrdered[i].CardIssuingNationCode);
                currentActivity.SetRelatedDriver(driverCardNumber, 0);
                driverActivities.Add(currentActivity);
            }
            // mark the activities which are connected with a ferry/train crossing condition
            driverActivities = FillDriverActiviesWithFerryTrainCondition(driverActivities, specificConditionRecordList);
            // Ferry/train marking runs on the unmerged list, so each flag is set on an individual
            // change-based activity before MergeSameTypes sees it.
            return driverActivities.MergeSameTypes();
        }

        /// <summary>
        /// This is the generic card path. T is created with new() for each change, so the caller
        /// picks the concrete activity type.
        /// </summary>
        public static List<T> ToDriverActivity<T>(this List<DriverActivityChangeInfo> activityChangeInfo, List<SpecificConditionRecord> specificConditionRecordList, DateTime cardValidFrom) where T : DriverActivity, new()
        {
            List<T> driverActivities = new List<T>();
            var changeInfoListOrdered = activityChangeInfo.OrderBy(i => i.EventTime).ToList();
            for (int i = 0; i < changeInfoListOrdered.Count; i++)
            {
                // End times come from the full sorted list. When an activity is dropped by the
                // filters below, the one before it still ends at the dropped one's start, and that
                // interval stays uncovered.
                DateTime nextEventTime = GetNextEventTime(changeInfoListOrdered, i);
                T currentActivity = CreateActivityBasedOnChangeInfo<T>(changeInfoListOrdered[i], nextEventTime);

                // do not handle the manual entry time before the card is valid (card condition: code id 0 is not met)
                if (currentActivity.ManualEntry && currentActivity.EndTime <= cardValidFrom) { continue; }
                // Filter the "phantom" activity with the same start and end time
                if (currentActivity.StartTime == currentActivity.EndTime) { continue; }

                driverActivities.Add(currentActivity);

                // create a NoData driver activity between two driving activities (min 2 day difference)
                if (currentActivity.EndTime < DateTime.MaxValue && currentActivity.StartTime > DateTime.MinValue && currentActivity.Type == DriverActivity.ActivityTypes.Driving)
                {
                    // The open-ended last activity and any MinValue start are excluded by the
                    // check above. Dates are compared after local conversion: driving from Monday
                    // 23:00 to Wednesday 01:00 spans two dates and is split, while Monday 00:10 to
                    // Tuesday 23:50 spans one and is kept.
                    var diff = currentActivity.EndTime.ConvertToLocalTime().Date - currentActivity.StartTime.ConvertToLocalTime().Date;

                    if (diff >= new TimeSpan(2, 0, 0, 0))
                    {
                        // Example: driving from Monday 08:00 to Wednesday 09:00 becomes Driving
                        // 08:00 to 08:01 and NoData 08:01 Monday to 09:00 Wednesday. The clone is
                        // taken before EndTime is shortened and is added after the driving entry,
                        // so the list stays in start-time order for the ferry/train pass.
                        var driverActivity = (T)currentActivity.Clone();
                        driverActivity.Type = DriverActivity.ActivityTypes.NoData;
                        driverActivity.StartTime = driverActivity.StartTime.AddMinutes(1);
                        driverActivities.Add(driverActivity);

                        currentActivity.EndTime = currentActivity.StartTime.AddMinutes(1);
                    }
                }
            }

            // mark the activities which are connected with a ferry/train crossing condition
            driverActivities = FillDriverActiviesWithFerryTrainCondition(driverActivities, specificConditionRecordList);

            return driverActivities;
        }

        /// <summary>
        /// The index is into the sorted list. The last index gets DateTime.MaxValue, which the
        /// callers use to recognise the still-running activity.
        /// </summary>
        private static DateTime GetNextEventTime<T>(List<T> changeInfoOrdered, int index) where T : DriverActivityChangeInfo
        {
            // Takes the end time from the next activity
            if ((index + 1) < changeInfoOrdered.Count)
            {
                return changeInfoOrdered[index + 1].EventTime;
            }

            // the last activity has no end time yet
            return DateTime.MaxValue;
        }

        private static T CreateActivityBasedOnChangeInfo<T>(DriverActivityChangeInfo changeInfo, DateTime activityEndTime) where T : DriverActivity, new()
        {
            // Crew and ManualEntry both read DrivingStatus, so every activity marked manual is
            // also marked crew.
            T driverActivity = new T()
            {
                StartTime = changeInfo.EventTime,
                EndTime = activityEndTime,
                Crew = (changeInfo.DrivingStatus == ActivityChangeInfoBase.DriveStatus.Crew),
                Type = ToActivityTypes(changeInfo.Activity),
                ManualEntry = IsManualEntry(changeInfo),
                Slot = ToActivitySlot(changeInfo.Slot),
            };

            return driverActivity;
        }

        /// <summary>
        /// Works as a single forward sweep: valid ferry/train records are sorted by entry time and
        /// driverActivityIndex only moves forward, so activities must be in start-time order. A
        /// null record list returns the input untouched. Once a record finds no activity, the index
        /// reaches the end and every later record stops at the break.
        /// </summary>
        private static List<T> FillDriverActiviesWithFerryTrainCondition<T>(List<T> driverActivitiesOrdered, List<SpecificConditionRecord> specificConditionRecordList) where T : ObvoRa.DataModel.Containers.DriverActivity.DriverActivity
        {
            if (specificConditionRecordList != null && driverActivitiesOrdered.Any())
            {
                // we need those conditions only
                List<SpecificConditionRecord> ferryOrTrainRecords = specificConditionRecordList.Where(i => i.IsValid).Where(i => i.specificConditionType.Condition == SpecificConditionType.ConditionType.Ferry_Train_crossing).OrderBy(i => i.entryTime.RawDate).ToList();

                int driverActivityIndex = 0;
                foreach (var ferryOrTrainRecord in ferryOrTrainRecords)
                {
                    // check time range
                    DateTime conditionTime = ferryOrTrainRecord.entryTime.RawDate;

                    if (driverActivityIndex >= driverActivitiesOrdered.Count) { break; }

                    // the condition is before the current activity
                    if (conditionTime < driverActivitiesOrdered[driverActivityIndex].StartTime) { continue; }

                    // Conditions earlier than the current activity are skipped. This includes a
                    // second condition inside an activity already flagged, because the index has
                    // already moved past that activity.
                    while (driverActivityIndex < driverActivitiesOrdered.Count)
                    {
                        // Both ends are inclusive, so a condition at the exact boundary of two
                        // activities matches the earlier one.
                        DateTime driverActivityStartTime = driverActivitiesOrdered[driverActivityIndex].StartTime;
                        DateTime driverActivityEndTime = driverActivitiesOrdered[driverActivityIndex].EndTime;

                        // we found the activity in this time period
                        if (driverActivityStartTime <= conditionTime && driverActivityEndTime >= conditionTime)
                        {
                            // but we accept only the rest activities
                            if (driverActivitiesOrdered[driverActivityIndex].Type != DriverActivity.ActivityTypes.Rest)
                            {
                                // set exception for the next activity (min 1 min)
                                int nextIndex = driverActivityIndex + 1;
                                // A non-Rest match hands the condition to the next activity by
                                // moving conditionTime to that activity's start, where it then
                                // matches. The flag therefore walks forward until it reaches a
                                // Rest activity, or the last activity, which is flagged whatever
                                // its type. Example: Driving 10:00-10:30, Work 10:30-11:00, Rest
                                // 11:00-12:00 and a condition at 10:15 flag only the Rest.
                                if (nextIndex < driverActivitiesOrdered.Count)
                                {
                                    conditionTime = driverActivitiesOrdered[nextIndex].StartTime;
                                    driverActivityIndex += 1;
                                    continue;
                                }
                            }

                            // set ferry or train condition to the driver activity
                            T changeDriverActivity = driverActivitiesOrdered[driverActivityIndex];
                            changeDriverActivity.FerryTrainCrossing = true;
                            driverActivitiesOrdered[driverActivityIndex] = changeDriverActivity;

                            // Moving past the flagged activity means no later condition can flag
                            // it again.
                            driverActivityIndex++;

                            break;
                        }

                        driverActivityIndex++;
                    }
                }
            }

            return driverActivitiesOrdered;
        }

        /// <summary>
        /// Only the four listed types map directly; any other value becomes NoData.
        /// </summary>
        private static DriverActivity.ActivityTypes ToActivityTypes(ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType activityType)
        {
            switch (activityType)
            {
                case TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Rest:
                    {
                        return DriverActivity.ActivityTypes.Rest;
                    }
                case TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Availability:
                    {
                        return DriverActivity.ActivityTypes.Availability;
                    }
                case TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Work:
                    {
                        return DriverActivity.ActivityTypes.Work;
                    }
                case TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Driving:
                    {
                        return DriverActivity.ActivityTypes.Driving;
                    }
                default:
                    {
                        return DriverActivity.ActivityTypes.NoData;
                    }
            }
        }

        /// <summary>
        /// false selects the driver slot and true the co-driver slot.
        /// </summary>
        private static DriverActivity.TachoSlot ToActivitySlot(bool slot)
        {
            if (!slot)
            {
                return DriverActivity.TachoSlot.Driver;
            }
            else
            {
                return DriverActivity.TachoSlot.CoDriver;
            }
        }

        /// <summary>
        /// An entry counts as manual only when it has both crew status and card inserted; either
        /// one alone gives false.
        /// </summary>
        private static bool IsManualEntry(DriverActivityChangeInfo activityChangeInfo)
        {
            if (activityChangeInfo.DrivingStatus == ActivityChangeInfoBase.DriveStatus.Crew && activityChangeInfo.CardStatus == ActivityChangeInfoBase.DriverCardStatus.Inserted)
            {
                return true;
            }

            return false;
        }
    }
}
