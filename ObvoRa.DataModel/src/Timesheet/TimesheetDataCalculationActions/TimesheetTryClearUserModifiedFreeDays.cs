/*
 * Rebuilds the planned schedule across all timesheet parts once the user has turned any day into a
 * W day. First it sums the whole planned schedule. It then clears every cell and pours the total
 * back, in the order given by TimesheetFreeDaysFinder, into the days that had schedule and are not
 * user-set W days, capped per day. A remainder goes either to the smallest cell or to the user-set
 * W days in date order. The dictionary of cells to refill and the per-day hours are taken before
 * clearing, because both read the old values.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetTryClearUserModifiedFreeDays : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly TimesheetScheduleCache _scheduleCache;
        private readonly Driver _driver;

        public TimesheetTryClearUserModifiedFreeDays(IDriverContractReaderModel contractReader,
            IUnitOfWorkFactory unitOfWorkFactory,
            Driver driver,
            TimesheetScheduleCache scheduleCache
        )
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driver = driver;
            _scheduleCache = scheduleCache;
        }

        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            IList<ITimesheetCell<TimeSpan>> scheduleCells = GetSchedulCellsForAllParts(timesheet, configuration);

            // Nothing changes unless at least one cell's day was set to W by the user.
            if (!scheduleCells.Any(x => x.DaySettings.TypeModificationSource == TimesheetDayChange.ByUser && x.DaySettings.DayType == DriverDayType.W))
            {
                return;
            }

            var scheduleToDistribute = scheduleCells.Aggregate(TimeSpan.Zero, (sum, value) => sum + value.CellValue.Value);
            // Keyed by date, so each date may appear only once across all parts; ToDictionary
            // throws on a duplicate key. These are the same cell objects later zeroed by
            // ClearCurrentSchedule.
            IDictionary<DateTime, ITimesheetCell<TimeSpan>> scheduleCellToClear = scheduleCells
                .Where(x => x.CellValue.Value > TimeSpan.Zero && (x.DaySettings.TypeModificationSource != TimesheetDayChange.ByUser || x.DaySettings.DayType != DriverDayType.W))
                .ToDictionary(x => x.DaySettings.DayDate);

            // For example, five cells of 8:00 give a total of 40:00. If one of them is a user-set
            // W day, four cells qualify, 40:00 / 4 is 10:00, and the cap brings it to 8:00 before
            // rounding.
            TimeSpan dayWorkingHours = GetDayWorkingHours(scheduleCells, scheduleToDistribute).RoundTo(configuration.PlannedHoursRounding);

            // After this, cells not reached by the refill loop or the redistribution stay at zero.
            ClearCurrentSchedule(scheduleCells);

            var freeDaysFinder = new TimesheetFreeDaysFinder(_contractReader, _unitOfWorkFactory, _driver, _scheduleCache);
            var calculatableCells = freeDaysFinder.GetAllPartsWorkTimeOrderedValues(timesheet, configuration);

            foreach (ITimesheetCell<TimeSpan> cell in calculatableCells)
            {
                if (scheduleCellToClear.ContainsKey(cell.DaySettings.DayDate))
                {
                    // Each matching cell gets the smaller of the per-day hours and what remains.
                    // In the example, four cells of 8:00 leave 8:00 undistributed.
                    scheduleCellToClear[cell.DaySettings.DayDate].CellValue.Value = scheduleToDistribute > dayWorkingHours ? dayWorkingHours : scheduleToDistribute;
                    scheduleToDistribute -= scheduleCellToClear[cell.DaySettings.DayDate].CellValue.Value;

                    // This guards the remainder from going below zero.
                    if(scheduleToDistribute < TimeSpan.Zero)
                    {
                        scheduleToDistribute = TimeSpan.Zero;
                    }
                }
            }

            if (scheduleToDistribute > TimeSpan.Zero)
            {
                TryToRedistributeRestSchedule(scheduleCells, scheduleToDistribute, dayWorkingHours, configuration);
            }
        }

        private void TryToRedistributeRestSchedule(IList<ITimesheetCell<TimeSpan>> scheduleCells, TimeSpan scheduleValueToDistribute, TimeSpan dayWorkingHours, TimesheetConfiguration configuration)
        {
            // A remainder of exactly one rounding unit is added to the cell with the smallest
            // value, which after clearing may be a zero cell.
            if (scheduleValueToDistribute == configuration.PlannedHoursRounding)
            {
                scheduleCells.OrderBy(x => x.CellValue.Value).First().CellValue.Value += scheduleValueToDistribute;
            }
            else
            {
                // Otherwise user-set W days are filled in date order, each up to the per-day
                // hours. The 8:00 left in the example lands on the user's W day. Any amount left
                // after the last such day is dropped.
                foreach (ITimesheetCell<TimeSpan> scheduleCell in scheduleCells
                    .Where(x => x.DaySettings.TypeModificationSource == TimesheetDayChange.ByUser && x.DaySettings.DayType == DriverDayType.W)
                    .OrderBy(x => x.DaySettings.DayDate))
                {
                    if (scheduleValueToDistribute <= TimeSpan.Zero)
                    {
                        return;
                    }

                    scheduleCell.CellValue.Value = scheduleValueToDistribute > dayWorkingHours ? dayWorkingHours : scheduleValueToDistribute;
                    scheduleValueToDistribute -= scheduleCell.CellValue.Value;
                }
            }
        }

        private void ClearCurrentSchedule(IList<ITimesheetCell<TimeSpan>> scheduleCells)
        {
            foreach (ITimesheetCell<TimeSpan> cell in scheduleCells)
            {
                cell.CellValue.Value = TimeSpan.Zero;
            }
        }

        private TimeSpan GetDayWorkingHours(IList<ITimesheetCell<TimeSpan>> scheduleCells, TimeSpan scheduleToDistribute)
        {
            // Counts only cells with positive schedule that are not user-set W days, matching the
            // cells chosen for refilling in Process.
            var numberOfCells = scheduleCells.Count(x => x.CellValue.Value > TimeSpan.Zero && !(x.DaySettings.DayType == DriverDayType.W && x.DaySettings.TypeModificationSource == TimesheetDayChange.ByUser));
            if (numberOfCells <= 0)
            {
                // With no qualifying cells the per-day hours are zero, so refilling assigns
                // nothing and W days receive zero unless the remainder equals one rounding unit.
                return TimeSpan.Zero;
            }

            // Integer tick division drops any fraction of a tick.
            var result = new TimeSpan(scheduleToDistribute.Ticks / numberOfCells);
            if (result > new TimeSpan(8, 0, 0))
            {
                return new TimeSpan(8, 0, 0);
            }

            return result;
        }

        private IList<ITimesheetCell<TimeSpan>> GetSchedulCellsForAllParts(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            var result = new List<ITimesheetCell<TimeSpan>>();
            // GetPartsToCalculate decides which parts contribute cells; their cells are flattened
            // into one list.
            foreach (TimesheetPartModel part in GetPartsToCalculate(timesheet, configuration))
            {
                PlannedScheduledWorkTimeTimesheetEvent scheduleCellsForPart = part.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
                result.AddRange(scheduleCellsForPart.TimesheetDateToValue.Values);
            }

            return result;
        }
    }
}
