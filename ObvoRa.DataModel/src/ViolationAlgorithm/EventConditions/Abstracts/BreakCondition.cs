using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    /// <summary>
    /// Terminology is a bit off, but let's try to keep this layer the same as ObvoRa
    /// Break here means a period of time in which the driver
    /// either rested, or was available with crew in his company
    /// </summary>
    public abstract class BreakCondition : RestCondition
    {
        /// <summary>
        /// IsCrewBreak is sticky once it is set, and only Clear resets it.
        /// </summary>
        public bool IsCrewBreak { get; set; }

        public override bool IsRestActivity(DriverActivity activity)
        {
            return IsBreak(activity);
        }

        protected override void IncrementCurrentRestTime(DriverActivity activity)
        {
            _CurrentRestTime += activity.Duration;

            //break for crew is checked only by checking duration of last daily break
            if(IsCrewBreak || _CurrentRestTime <= DailyRegularRestActivity.DailyRegularRestTime)
                IsCrewBreak |= IsCrewBreakActivity(activity);
        }

        protected override void Clear()
        {
            IsCrewBreak = false;
            base.Clear();
        }

        protected static bool IsCrewBreakActivity(DriverActivity activity)
        {
            return activity.Crew && activity.Type == DriverActivity.ActivityTypes.Availability;
        }

        public static bool IsBreak(DriverActivity activity)
        {
            return IsRest(activity) || IsCrewBreakActivity(activity);
        }
    }
}
