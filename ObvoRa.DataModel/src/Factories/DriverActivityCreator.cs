/*
 * Static helpers that build placeholder activities of type NoData for a tacho slot. The time span
 * can be unbounded (DateTime.MinValue to DateTime.MaxValue), open on one side, or given on both
 * sides, or the activity can be copied from an existing RelatedDriverActivity. The generic
 * builders let callers get a derived activity type through the new() constraint.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Factories
{
    public static class DriverActivityCreator
    {
        /// <summary>
        /// The activity starts at DateTime.MinValue and ends at DateTime.MaxValue.
        /// </summary>
        public static T CreateInfinitArtificalActivity<T>(DriverActivity.TachoSlot activitySlot) where T : DriverActivity, new()
        {
            var res = new T();
            res.Type = DriverActivity.ActivityTypes.NoData;
            res.StartTime = DateTime.MinValue;
            res.EndTime = DateTime.MaxValue;
            res.Slot = activitySlot;
            return res;
        }

        /// <summary>
        /// Unlike the generic builders, always returns a plain DriverActivity rather than a derived
        /// type.
        /// </summary>
        public static DriverActivity CreateArtificalNoDataActivity(DateTime startTime, DateTime endTime, DriverActivity.TachoSlot activitySlot)
        {
            return new DriverActivity()
            {
                Type = DriverActivity.ActivityTypes.NoData,
                StartTime = startTime,
                EndTime = endTime,
                Slot = activitySlot
            };
        }
        /// <summary>
        /// Open toward the future: the end is fixed at DateTime.MaxValue.
        /// </summary>
        public static T CreateInfinitArtificalActivityWithStartPoint<T>(DateTime startTime, DriverActivity.TachoSlot activitySlot) where T : DriverActivity, new()
        {
            var res = new T();
            res.Type = DriverActivity.ActivityTypes.NoData;
            res.StartTime = startTime;
            res.EndTime = DateTime.MaxValue;
            res.Slot = activitySlot;
            return res;
        }

        /// <summary>
        /// Open toward the past: the start is fixed at DateTime.MinValue.
        /// </summary>
        public static T CreateInfinitArtificalActivityWithEndPoint<T>(DateTime endTime, DriverActivity.TachoSlot activitySlot) where T : DriverActivity, new()
        {
            var res = new T();
            res.Type = DriverActivity.ActivityTypes.NoData;
            res.StartTime = DateTime.MinValue;
            res.EndTime = endTime;
            res.Slot = activitySlot;
            return res;
        }

        public static T CreateNoDataBasedOnActivity<T>(RelatedDriverActivity source) where T : RelatedDriverActivity
        {
            // If Clone returns an object that is not a T, this cast throws InvalidCastException.
            var newActivity = (T) source.Clone();
            newActivity.Crew = false;
            newActivity.FerryTrainCrossing = false;
            newActivity.Type = DriverActivity.ActivityTypes.NoData;
            // Clears the link on the side that is not the source. A driver-sourced activity loses
            // its related vehicle identification, and a vehicle-sourced one loses its related
            // driver; both are reset to null and 0.
            if (!newActivity.IsVehicleSourceActivity)
            {
                newActivity.SetRelatedVehicleIdentification(null, 0);
            }
            else
            {
                newActivity.SetRelatedDriver(null, 0);
            }
            return newActivity;
        }
    }
}
