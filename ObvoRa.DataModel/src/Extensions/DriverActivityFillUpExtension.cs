using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Assigns vehicle registrations to a driver's activities using the ordered list of vehicles
    /// used.
    /// </summary>
    public static class DriverActivityFillUpExtension
    {
        /// <summary>
        /// This method is meant to be used after list of vehicles used for specified card is updated, and after DriverActivities list update.
        /// The purpose of this method is to fill the vehicle 
        /// registration information in the activities list sorted by start times.
        /// </summary>
        /// <param name="driverActivitiesOrdered">List of activities for a specified driver card in order since 
        /// import was performed</param>
        /// <param name="vehicleUesesOrdered">List of vehicles used by a specified driver for hist card in order they were used.
        /// It can be either data from driver card file, or company information</param>
        public static void FillDriverActivityWithVehicleRegistrationNumber(this List<RelatedDriverActivity> driverActivitiesOrdered, List<VehiclesUsed> vehicleUesesOrdered)
        {
            // A null vehicle list leaves every activity unchanged; an empty list also changes
            // nothing.
            if (vehicleUesesOrdered == null)
                return;

            // The search cursor moves forward through the activities, so each vehicle use normally
            // scans only what comes after the previous one.
            int actSearchIndex = 0;
            // start of time where vehicle was not known
            DateTime unkVehStartTime = new DateTime();
            for (int i = 0; i < vehicleUesesOrdered.Count; i++)
            {
                VehiclesUsed vehicleUsed = vehicleUesesOrdered[i];
                // The cursor goes back to the start when this use begins before the previous one
                // ended, or on the first pass, where the previous end is still the default value.
                if (IsTimeOverlap(unkVehStartTime, vehicleUsed.StartTime))
                    actSearchIndex = 0;
                var endTime = vehicleUsed.EndTime;
                // An open-ended use, with EndTime at DateTime.MaxValue, is closed at the next
                // use's start; the last use stays open-ended.
                if (endTime == DateTime.MaxValue && i < vehicleUesesOrdered.Count - 1)
                    endTime = vehicleUesesOrdered[i + 1].StartTime;
                // If no activity covers the start, this returns -1, and the range update below
                // then does nothing.
                actSearchIndex = GetIndexOfActivityAtTime(actSearchIndex, driverActivitiesOrdered, vehicleUsed.StartTime);
                int firstActivityIndex = actSearchIndex;

                // If no activity covers the end time, this gives -1, which the range update reads
                // as "up to the last activity".
                actSearchIndex = GetIndexOfActivityAtTime(actSearchIndex, driverActivitiesOrdered, endTime);
                int lastActivityIndex = actSearchIndex;
                actSearchIndex++;

                ActualizeActivitiesWithRegistrationNumber(firstActivityIndex, lastActivityIndex, driverActivitiesOrdered,
                    vehicleUsed.VehicleRegistrationNumber);
                // The raw EndTime is kept, not the closed one, so the overlap check compares
                // against MaxValue after an open-ended use.
                unkVehStartTime = vehicleUsed.EndTime;
            }
        }

        /// <summary>
        /// True when the next use starts before the previous one ended, or when the previous end is
        /// still the base time.
        /// </summary>
        private static bool IsTimeOverlap(DateTime prevEndTime, DateTime startTime)
        {
            return startTime < prevEndTime || prevEndTime == TimeReal.BaseDateTime;
        }

        private static int GetIndexOfActivityAtTime(int startSearchIndex, List<RelatedDriverActivity> driverActivitiesOrdered, DateTime eventTime)
        {
            if (startSearchIndex < 0 || startSearchIndex >= driverActivitiesOrdered.Count)
                return -1;

            // When searching from the start, the first activity counts if it ends after the event,
            // even when the event comes before it starts.
            if (startSearchIndex == 0 && driverActivitiesOrdered[startSearchIndex].EndTime > eventTime)
                return startSearchIndex;

            for (int i = startSearchIndex; i < driverActivitiesOrdered.Count; i++)
            {
                if (driverActivitiesOrdered[i].StartTime <= eventTime && driverActivitiesOrdered[i].EndTime >= eventTime)
                {
                    // A NoData activity at the event time gives way to the activity before it, but
                    // only if that one is still inside the searched range.
                    if (driverActivitiesOrdered[i].Type == DriverActivity.ActivityTypes.NoData && i>0 && i-1>=startSearchIndex)
                    {
                        return i - 1;  
                    }
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds registration number all driverActivities from firstActivityIndex to to secondActivityIndex (includsive)
        /// </summary>
        /// <param name="firstActivityIndex"></param>
        /// <param name="secondActivityIndex"></param>
        /// <param name="driverActivitiesOrdered"></param>
        /// <param name="registrationNumber"></param>
        private static void ActualizeActivitiesWithRegistrationNumber(int firstActivityIndex, int secondActivityIndex,
            List<RelatedDriverActivity> driverActivitiesOrdered, VehicleRegistrationNumber registrationNumber)
        {
            // An invalid start index means nothing is assigned.
            if (firstActivityIndex < 0 || firstActivityIndex >= driverActivitiesOrdered.Count)
                return;
            if (secondActivityIndex >= driverActivitiesOrdered.Count)
                return;
            // A missing end index extends the assignment to the end of the list.
            if (secondActivityIndex < 0)
                secondActivityIndex = driverActivitiesOrdered.Count - 1;
            if (secondActivityIndex < 0)
                return;
            for (int i = firstActivityIndex; i <= secondActivityIndex; i++)
            {
                RelatedDriverActivity modifiedActivity = driverActivitiesOrdered[i];
                // The vehicle id is set to 0, so only the registration is carried and saving
                // stores a null vehicle key.
                modifiedActivity.SetRelatedVehicleIdentification(registrationNumber, 0);
                driverActivitiesOrdered[i] = modifiedActivity;
            }

        }
    }
}
