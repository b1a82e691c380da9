/*
 * Returns Duty100 hours as ReturnedDuty100 through the shared overtime returner. Its overrides fix
 * the rate at 1.0, give returned days the Xd type, and take free time from the
 * FreeTimeForDutyTimesheetEvent. Returning is enabled only by configuration.ReturnDuty100, and
 * hours that are not returned are never postponed.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDutyReturner : TimesheetOvertimeReturner<Duty100TimesheetEvent, ReturnedDuty100TimesheetEvent>
    {
        public TimesheetDutyReturner(IDriverContractReaderModel contractReader)
            : base(contractReader)
        {
        }

        protected override void SetDefaultParameters(TimesheetConfiguration configuration)
        {
            OvertimeReduceRate = 1.0m;
            ReturnedDayType = Containers.Driver.DriverDayType.Xd;
        }

        protected override decimal GetReduceRate(TimesheetExtendedDaySettings dayToReturn)
        {
            return 1.0m;
        }

        protected override void SetNewDayType(TimesheetExtendedDaySettings dayToReturn)
        {
            // Only days whose type no source has modified and that are not already Xw or Xb get
            // the Xd type; other days keep their type.
            if (dayToReturn.TypeModificationSource == DataAccess.Entities.TimesheetDayChange.None &&
                dayToReturn.DayType != Containers.Driver.DriverDayType.Xw && dayToReturn.DayType != Containers.Driver.DriverDayType.Xb)
                dayToReturn.DayType = ReturnedDayType;
        }

        protected override TimesheetEventBase<System.TimeSpan> GetFreeTimeEvent(TimesheetPartModel timesheetPart) => timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

        protected override bool RecompenseOverhours(TimesheetConfiguration configuration) => configuration.ReturnDuty100;

        protected override bool PostoponeNotReturnedOverhours(TimesheetConfiguration configuration) => false;
    }
}
