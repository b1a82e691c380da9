/*
 * Resets a timesheet so that it can be recalculated from its active part. Parts after the active
 * one and the active part itself are replaced by empty parts, after the carried overtime and days
 * have been reverted. When all months are calculated per period, or there is no active part, a
 * fresh timesheet is returned that keeps the old id.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetEraser
    {
        private readonly TimesheetConfiguration _configuration;
        private readonly TimesheetLoader _timesheetLoader;

        public TimesheetEraser(TimesheetConfiguration configuration, Timesheet.TimesheetLoader timesheetLoader)
        {
            _configuration = configuration;
            _timesheetLoader = timesheetLoader;
        }

        public TimesheetModel ClearTimesheetPart(TimesheetModel timesheet, DateTime month)
        {
            // A null timesheet also takes this branch; the new timesheet then gets id 0 and is
            // built for the given month.
            if (_configuration.CalculateAllMonthsForPeriod || timesheet?.ActiveTimesheetPart == null)
            {
                int timesheetId = timesheet?.TimesheetId ?? 0;
                var newTimesheet = _timesheetLoader.CreateNewTimesheet(timesheet?.ActiveTimesheetPart?.MonthFirstDay ?? month);
                newTimesheet.TimesheetId = timesheetId;
                return newTimesheet;
            }

            // ToList takes a snapshot, because the loop changes TimesheetParts. Replacements are
            // appended at the end, so these parts move behind the others in the list.
            foreach (var timesheetPart in timesheet.TimesheetParts.Where(x => x.MonthFirstDay > timesheet.ActiveTimesheetPart.MonthFirstDay).ToList())
            {
                timesheet.TimesheetParts.Remove(timesheetPart);
                timesheet.TimesheetParts.Add(_timesheetLoader.CreateEmptyPart(timesheetPart.MonthFirstDay, timesheet));
            }

            // The reverts run while the old active part is still in place, since both calls take
            // it as their argument.
            timesheet.RevertOldReturnedOvertimeFromPreviousParts(timesheet.ActiveTimesheetPart, true);
            timesheet.RevertOldReturnedDaysFromPreviousParts(timesheet.ActiveTimesheetPart);

            var onlyActiveTimesheetPart = _timesheetLoader.CreateEmptyPart(timesheet.ActiveTimesheetPart.MonthFirstDay, timesheet);
            // The index is read before the removal so that the empty part takes the old position
            // in the list.
            var oldPartIndex = timesheet.TimesheetParts.IndexOf(timesheet.ActiveTimesheetPart);
            timesheet.TimesheetParts.Remove(timesheet.ActiveTimesheetPart);
            timesheet.TimesheetParts.Insert(oldPartIndex, onlyActiveTimesheetPart);
            timesheet.ActiveTimesheetPart = onlyActiveTimesheetPart;
            return timesheet;
        }
    }
}
