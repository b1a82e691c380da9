/*
 * Split work break: both parts are detected with FirstPartialBreak, neither part may reach a full
 * work break, and the gap between the parts is unlimited. One WorkPartialBreakActivity is produced
 * with both part boundaries.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class WorkPartialBreak : PartialRestCondition<FirstPartialBreak, FirstPartialBreak>
    {
        public override TimeSpan MaxAcceptedPartialRestDuration => WorkBreakActivity.WorkBreakTime;
        /// <summary>
        /// This is TimeSpan.MaxValue, so no difference between start times can exceed it.
        /// </summary>
        public override TimeSpan MaxAcceptedDistanceBetweenPartialRestsStartTimes => TimeSpan.MaxValue;

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            yield return new WorkPartialBreakActivity()
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                FirstPartRestEndTime = FirstPartRestEndTime,
                SecondPartBreakStartTime = SecondPartRestStartTime
            };
        }
    }
}
