/*
 * Timesheet event for returned 100% duty time, with a ReturnedOvertime store describing which
 * overtime was returned on which day. Clearing current values also drops that store's automatic
 * entries.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ReturnedDuty100TimesheetEvent : TimesheetEventBase<TimeSpan>, IReturnedOvertimeDetails
    {
        public ReturnedOvertime ReturnedOvertime { get; }
        public ReturnedDuty100TimesheetEvent()
        {
            ReturnedOvertime = new ReturnedOvertime();
        }
        public bool IsModifiedByPreviousPart { get; set; }
        public override string EventName => Resources.ReturnedDuty100;

        /// <summary>
        /// Removes the store's non-user entries first and then clears the event's own values
        /// through the base method.
        /// </summary>
        public override void ClearCurrentValues()
        {
            ReturnedOvertime.ClearCurrentValues();
            base.ClearCurrentValues();
        }
    }
}
