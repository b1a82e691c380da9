using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    public abstract class EventCondition
    {
        public abstract bool CheckIfOccured(DriverActivity activity);
        /// <summary>
        /// This is used to check if violation occured at the end of schedule, which means
        /// there is a missing end violation. Example: driver will drive for extended hours,
        /// and start daily rest over midnight, which will result in violation that will
        /// be detected at the start of next day, instead of the day it started
        /// </summary>
        public abstract bool CheckIfOccuredFinish();
        public abstract IEnumerable<BaseEvent> GetConditionRelatedEvents();

        /// <summary>
        /// This is date for condition range (rest).
        /// </summary>
        public DateTime ConditionStartDate { get; protected set; }

        /// <summary>
        /// When extending remember to include distinction between Formal and actual
        /// rest duration
        /// </summary>
        public DateTime ConditionEndDate { get; protected set; }

        /// <summary>
        /// An open rest with an end of MaxValue gives a very large duration.
        /// </summary>
        public TimeSpan Duration
        {
            get { return ConditionEndDate - ConditionStartDate; }
        }

        public virtual IEnumerable<Type> GetConditionRelatedEventTypes()
        {
            //we need to reset time of the events that we will export for usage in analysis
            ConditionStartDate = DateTime.MinValue;
            ConditionEndDate = DateTime.MinValue;

            return GetConditionRelatedEvents().Select(baseEvent => baseEvent.GetType());
        }

        /// <summary>
        /// Before detecting occurrence of this event all activities should be
        /// be merged into one if there are splits over midnight
        /// </summary>
        public virtual bool RequireFullActivityMerge => false;
    }
}
