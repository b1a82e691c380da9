/*
 * After the base reducer adjusts a 100% overtime cell, a negative result is moved onto the same
 * day's 50% overtime cell. The amount taken never exceeds what that cell holds, and the 100% cell
 * ends at zero.
 */
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetOvertime100Reducer : TimesheetOvertimeReducer<Overtime100TimesheetChildEvent>
    {
        public TimesheetOvertime100Reducer(IDriverContractReaderModel contractReader) : base(contractReader)
        {
        }

        protected override void AfterOvertimeChangeAction(ITimesheetCell<System.TimeSpan> modifiedOvertime, TimesheetPartModel overtimeTimesheetPart)
        {
            if(modifiedOvertime.CellValue.Value < System.TimeSpan.Zero)
            {
                // The deficit as a positive value, e.g. 2:00 for a cell at -2:00.
                var decreasedOvertimeCellSavedValue = -modifiedOvertime.CellValue.Value;

                var overtime50TimesheetEvent = overtimeTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
                var overtime50Cell = overtime50TimesheetEvent.TimesheetDateToValue[modifiedOvertime.DaySettings.DayDate];

                if(overtime50Cell.CellValue.Value > System.TimeSpan.Zero)
                {
                    // Takes the smaller of the deficit and the 50% value: a deficit of 2:00
                    // against 1:30 leaves 0:00, and against 3:00 leaves 1:00. Any uncovered part
                    // is dropped.
                    overtime50Cell.CellValue.Value -= decreasedOvertimeCellSavedValue <= overtime50Cell.CellValue.Value ? decreasedOvertimeCellSavedValue : overtime50Cell.CellValue.Value;
                }

                // The 100% cell never stays negative, whether or not the 50% cell could absorb the
                // deficit.
                modifiedOvertime.CellValue.Value = System.TimeSpan.Zero;
            }
        }
    }
}
