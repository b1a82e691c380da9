/*
 * Builds two lists for a returning day from a timesheet's monthly parts: overtime and duty hours
 * still open for return, and returns the user already recorded on that day. Both methods walk the
 * same parts, the prepared ones whose month is not after the given part's month. Both emit 100%
 * overtime, then 50% overtime, then duty 100%. Open hours come from the overtime events through
 * GetCellsForEvent. For months before the given one it keeps only postponed overtime, unless the
 * configuration recalculates all months. Recorded returns come from the returned-events' details
 * and carry the date the overtime was worked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.ReturnedOvertime;

namespace ObvoRa.DataModel.Timesheet
{
    /// <summary>
    /// Lists overtime and duty hours that can still be returned on a day, and those the user has
    /// already returned on it.
    /// </summary>
    public class TimesheetOverhoursToReturnModel
    {
        /// <summary>
        /// Only its CalculateAllMonthsForPeriod flag is read, inside GetCellsForEvent, to decide
        /// whether earlier months are narrowed to postponed overtime.
        /// </summary>
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetOverhoursToReturnModel(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        /// <summary>
        /// Yields 100% overtime, then 50% overtime, then duty 100%, each sorted by the order of its
        /// part. Enumeration is deferred, so timesheet changes made before iterating are included.
        /// </summary>
        public IEnumerable<TimesheetOverhoursToReturn> GetOverhoursToReturn(TimesheetPartModel timesheetPart, DateTime returningDay)
        {
            // Each GetCellsForEvent call runs only when enumeration reaches its loop, so a caller
            // that stops after the 100% entries never queries the 50% or duty events.
            // OverhoursDate is the day the overtime was worked, not the returning day.
            foreach (var postponedOvertime in GetCellsForEvent<Overtime100TimesheetChildEvent, ReturnedOvertime100TimesheetEvent>(timesheetPart, returningDay))
            {
                yield return new TimesheetOverhoursToReturn()
                {
                    OverhoursDate =  postponedOvertime.DaySettings.DayDate,
                    Value = postponedOvertime.CellValue.Value,
                    Type = OverhoursType.Overhours100,
                };
            }
            foreach (var postponedOvertime in GetCellsForEvent<Overtime50TimesheetChildEvent, ReturnedOvertime50TimesheetEvent>(timesheetPart, returningDay))
            {
                yield return new TimesheetOverhoursToReturn()
                {
                    OverhoursDate = postponedOvertime.DaySettings.DayDate,
                    Value = postponedOvertime.CellValue.Value,
                    Type = OverhoursType.Overhours50,
                };
            }
            foreach (var postponedOvertime in GetCellsForEvent<Duty100TimesheetEvent, ReturnedDuty100TimesheetEvent>(timesheetPart, returningDay))
            {
                yield return new TimesheetOverhoursToReturn()
                {
                    OverhoursDate = postponedOvertime.DaySettings.DayDate,
                    Value = postponedOvertime.CellValue.Value,
                    Type = OverhoursType.Duty100,
                };
            }
        }

        /// <summary>
        /// Only user-set returns with exactly this ReturnedDate are included; the date must match
        /// including any time part.
        /// </summary>
        public IEnumerable<TimesheetOverhoursToReturn> GetReturnedOverhours(TimesheetPartModel timesheetPart, DateTime returningDay)
        {
            // Three lists group the result by type across all parts. Every 100% return from every
            // part comes before any 50% return, which matches the order GetOverhoursToReturn uses.
            List<ReturnedOvertimeDetails> returnedOvertime100EventDetails = new List<ReturnedOvertimeDetails>();
            List<ReturnedOvertimeDetails> returnedOvertime50EventDetails = new List<ReturnedOvertimeDetails>();
            List<ReturnedOvertimeDetails> returnedOvertimeDuty100EventDetails = new List<ReturnedOvertimeDetails>();
            foreach (var partOfTimesheet in GetPartsForOvertime(timesheetPart))
            {
                // Each of the three returned-events is read on every part the filter yields;
                // details from different parts are simply appended in part order.
                returnedOvertime100EventDetails.AddRange(partOfTimesheet.GetEvent<ReturnedOvertime100TimesheetEvent>().ReturnedOvertime.GetReturnedOvertimeDetails()
                    .Where(x => x.ReturnedDate == returningDay && x.IsSetByUser).ToList());
                returnedOvertime50EventDetails.AddRange(partOfTimesheet.GetEvent<ReturnedOvertime50TimesheetEvent>().ReturnedOvertime.GetReturnedOvertimeDetails()
                    .Where(x => x.ReturnedDate == returningDay && x.IsSetByUser).ToList());
                returnedOvertimeDuty100EventDetails.AddRange(partOfTimesheet.GetEvent<ReturnedDuty100TimesheetEvent>().ReturnedOvertime.GetReturnedOvertimeDetails()
                    .Where(x => x.ReturnedDate == returningDay && x.IsSetByUser).ToList());
            }
            List<TimesheetOverhoursToReturn> returnedOvertime = new List<TimesheetOverhoursToReturn>();
            returnedOvertime.AddRange(returnedOvertime100EventDetails.Select(x =>
                new TimesheetOverhoursToReturn()
                {
                    OverhoursDate = x.OvertimeDate,
                    Value = x.ReturnedOvertimeValue,
                    Type = OverhoursType.Overhours100
                }));
            returnedOvertime.AddRange(returnedOvertime50EventDetails.Select(x =>
                new TimesheetOverhoursToReturn()
                {
                    OverhoursDate = x.OvertimeDate,
                    Value = x.ReturnedOvertimeValue,
                    Type = OverhoursType.Overhours50
                }));
            returnedOvertime.AddRange(returnedOvertimeDuty100EventDetails.Select(x =>
                new TimesheetOverhoursToReturn()
                {
                    OverhoursDate = x.OvertimeDate,
                    Value = x.ReturnedOvertimeValue,
                    Type = OverhoursType.Duty100
                }));
            // Unlike GetOverhoursToReturn, this list is built at call time, so timesheet changes
            // made after the call are not reflected in it.
            return returnedOvertime;
        }

        /// <summary>
        /// Returns positive cells dated before returningDay from prepared parts up to this month. A
        /// part is skipped when its returned-event has no values, so nothing is listed there until
        /// it has one.
        /// </summary>
        private List<ITimesheetCell<TimeSpan>> GetCellsForEvent<T, TReturned>(TimesheetPartModel timesheetPart, DateTime returningDay)
            where T : TimesheetEventBase<TimeSpan>, IOvertimeDetails
            where TReturned : TimesheetEventBase<TimeSpan>
        {
            var partsForOvertime = GetPartsForOvertime(timesheetPart);
            List<ITimesheetCell<TimeSpan>> overdueTimesheetCells = new List<ITimesheetCell<TimeSpan>>();
            foreach (var partOfTimesheet in partsForOvertime)
            {
                if (partOfTimesheet.GetEvent<TReturned>().TimesheetDateToValue.Any())
                {
                    var timesheetEvent = partOfTimesheet.GetEvent<T>();
                    // Both comparisons are strict. A zero cell is dropped, and a cell dated on
                    // returningDay itself or later is not yet returnable. The query stays lazy
                    // until ToList below, so the optional postponed filter composes onto it.
                    var overhours = timesheetEvent.TimesheetDateToValue.Values.Where(x =>
                                      x.CellValue.Value > TimeSpan.Zero && x.DaySettings.DayDate < returningDay);
                    // Earlier months are not recalculated in this mode, so from them only overtime
                    // marked as postponed for that day counts.
                    if (!_timesheetConfiguration.CalculateAllMonthsForPeriod && partOfTimesheet.MonthFirstDay != timesheetPart.MonthFirstDay)
                    {
                        // Example with the flag off: a 2h cell in the previous month is kept only
                        // if its day is marked postponed, while a 2h cell earlier in the requested
                        // month is kept regardless.
                        overhours = overhours
                            .Where(x => timesheetEvent.OvertimeDetails.IsOvertimePostponedForDay(x.DaySettings.DayDate));
                    }
                    overdueTimesheetCells.AddRange(overhours.ToList());
                }
            }
            return overdueTimesheetCells;
        }

        /// <summary>
        /// A part that is not prepared is left out even when it is the given part, so for an
        /// unprepared current month only earlier prepared months contribute. Order follows
        /// TimesheetParts, which sets the per-part order of both methods' output.
        /// </summary>
        private List<TimesheetPartModel> GetPartsForOvertime(TimesheetPartModel timesheetPartModel)
        {
            // Includes the given part itself, since the comparison is <=.
            return timesheetPartModel.Timesheet.TimesheetParts.Where(x => x.IsPrepared && x.MonthFirstDay <= timesheetPartModel.MonthFirstDay).ToList();
        }
    }
}
