/*
 * A TimeSpan child event holding a ReturnedOvertime record and an IsModifiedByPreviousPart flag.
 * ClearCurrentValues empties the record first and then the base cell values, so both are reset
 * together.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ReturnedOvertime50TimesheetEvent : TimesheetChildEventBase, IReturnedOvertimeDetails
    {
        public ReturnedOvertime50TimesheetEvent()
        {
            ReturnedOvertime = new ReturnedOvertime();
        }

        public ReturnedOvertime ReturnedOvertime { get; }
        public bool IsModifiedByPreviousPart { get; set; }

        public override string EventName => Resources.ReturnedOvertime50TimesheetEvent;

        public override void ClearCurrentValues()
        {
            ReturnedOvertime.ClearCurrentValues();
            base.ClearCurrentValues();
        }
    }
}
