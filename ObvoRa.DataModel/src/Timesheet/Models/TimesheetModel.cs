/*
 * Holds one driver's timesheet as a list of monthly parts, each keyed by the first day of its
 * month, and answers questions across all of them. Lookups find a part by exact month start or by
 * any date inside the month, and the active part is tracked with change notification for binding.
 * Totals and day counts add up the matching event values of every part, either over the whole
 * timesheet or over a date range. The revert methods walk the current part and earlier parts,
 * undoing returned overtime, returned duty and returned free days that fall on or after the
 * current month's start and marking the touched events as modified by a previous part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetModel : Caliburn.Micro.PropertyChangedBase
    {
        /// <summary>
        /// Set once in the constructor and exposed through Driver; Copy shares this same instance
        /// with the copy, because MemberwiseClone copies references.
        /// </summary>
        private readonly ObvoRa.DataModel.Containers.Driver.Driver _driver;
        private TimesheetPartModel _activeTimesheetPart;

        public TimesheetModel(ObvoRa.DataModel.Containers.Driver.Driver driver)
        {
            // Starts with an empty list so the month bounds, lookups and totals work before any
            // part is added; with no parts every total is TimeSpan.Zero and every count is 0.
            TimesheetParts = new List<TimesheetPartModel>();
            _driver = driver;
        }

        public int TimesheetId { get; set; }
        public ObvoRa.DataModel.Containers.Driver.Driver Driver => _driver;
        /// <summary>
        /// Earliest MonthFirstDay among the parts, or null when there are none; parts need not be
        /// in order because Min scans them all.
        /// </summary>
        public DateTime? TimesheetFirstDay => TimesheetParts.Any() ? TimesheetParts.Min(x => x.MonthFirstDay) : new DateTime?();
        /// <summary>
        /// Month end of the latest part, e.g. parts for January and March give the last day of
        /// March. Gaps between months are not checked.
        /// </summary>
        public DateTime? TimesheetLasttDay => TimesheetParts.Any() ? TimesheetParts.Max(x => x.MonthFirstDay).ToMonthLastDay() : new DateTime?();
        /// <summary>
        /// All returns true on an empty list, so a timesheet with no parts counts as civil law.
        /// </summary>
        public bool IsCivilLawTimesheet => TimesheetParts.All(x => x.IsCivilLawPart);
        public List<TimesheetPartModel> TimesheetParts { get; set; }

        public TimesheetPartModel ActiveTimesheetPart
        {
            get { return _activeTimesheetPart; }
            // The notification is raised on every set, even when the same part is assigned again.
            set
            {
                _activeTimesheetPart = value;
                NotifyOfPropertyChange(() => ActiveTimesheetPart);
            }
        }

        public TimesheetModel Copy()
        {
            // MemberwiseClone is shallow, so the list, the active part and the driver start out
            // shared with the original; the lines below replace the parts and the active part.
            TimesheetModel copiedTimesheetModel = (TimesheetModel) MemberwiseClone();
            // Zeroing the id keeps the copy from carrying the original timesheet's identity.
            copiedTimesheetModel.TimesheetId = 0;
            copiedTimesheetModel.TimesheetParts = TimesheetParts.Select(x => x.Copy()).ToList();

            if (ActiveTimesheetPart != null)
            {
                // Points the copy at its own copied part whose MonthFirstDay matches, so it never
                // refers to a part of the original. If the original has no active part, the copy
                // keeps the null copied by MemberwiseClone.
                copiedTimesheetModel.SetActivePart(ActiveTimesheetPart.MonthFirstDay);
            }

            return copiedTimesheetModel;
        }

        /// <summary>
        /// Needs the exact first day of the month; the first part whose MonthFirstDay equals it
        /// becomes active.
        /// </summary>
        public void SetActivePart(DateTime monthFirstDay)
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                if (timesheetPart.MonthFirstDay == monthFirstDay)
                {
                    ActiveTimesheetPart = timesheetPart;
                    return;
                }
            }

            // Reached only when no part matches, so a date that is not a month start clears the
            // active part.
            ActiveTimesheetPart = null;
        }

        /// <summary>
        /// Exact equality only: for a part starting on 1 March, passing 15 March returns false,
        /// while GetPartForDay(15 March) returns that part.
        /// </summary>
        public bool ContainsMonth(DateTime monthFirstDay)
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                if (timesheetPart.MonthFirstDay == monthFirstDay)
                {
                    return true;
                }
            }

            return false;
        }

        public TimesheetPartModel GetPartForDay(DateTime dayInMonth)
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                // Both bounds are inclusive, from the part's first day to the date ToMonthLastDay
                // gives for it. The first matching part is returned, and null when the date is in
                // no part's month.
                if (timesheetPart.MonthFirstDay <= dayInMonth && timesheetPart.MonthFirstDay.ToMonthLastDay() >= dayInMonth)
                {
                    return timesheetPart;
                }
            }

            return null;
        }

        public void ClearEventsCurrentValues()
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                timesheetPart.ClearEventsCurrentValues();
            }
        }

        public void ClearEvents()
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                timesheetPart.ClearEvents();
            }
        }

        public void RevertOldReturnedOvertimeFromPreviousParts(TimesheetPartModel timesheetPart, bool includeSetByUser = false)
        {
            // Includes the given part itself (<=) as well as every earlier one; ToList takes a
            // snapshot before the events are changed.
            foreach (TimesheetPartModel previousTimesheetPart in TimesheetParts.Where(x => x.MonthFirstDay <= timesheetPart.MonthFirstDay).ToList())
            {
                // The same refund is applied to three returned/source pairs: returned 100
                // overtime, returned 50 overtime and returned 100 duty.
                RevertOldReturnedOvertime<ReturnedOvertime100TimesheetEvent, Overtime100TimesheetChildEvent>(previousTimesheetPart, timesheetPart, includeSetByUser);
                RevertOldReturnedOvertime<ReturnedOvertime50TimesheetEvent, Overtime50TimesheetChildEvent>(previousTimesheetPart, timesheetPart, includeSetByUser);
                RevertOldReturnedOvertime<ReturnedDuty100TimesheetEvent, Duty100TimesheetEvent>(previousTimesheetPart, timesheetPart, includeSetByUser);

                // A second pass over user-set returns runs after the general pass and always
                // clears them, whatever includeSetByUser says.
                RevertOldReturnedByUserOvertime<ReturnedOvertime100TimesheetEvent, Overtime100TimesheetChildEvent>(previousTimesheetPart, timesheetPart);
                RevertOldReturnedByUserOvertime<ReturnedOvertime50TimesheetEvent, Overtime50TimesheetChildEvent>(previousTimesheetPart, timesheetPart);
                RevertOldReturnedByUserOvertime<ReturnedDuty100TimesheetEvent, Duty100TimesheetEvent>(previousTimesheetPart, timesheetPart);
            }
        }

        public void RevertOldReturnedDaysFromPreviousParts(TimesheetPartModel timesheetPart)
        {
            // Only strictly earlier parts (<), unlike the overtime revert, which also covers the
            // given part.
            foreach (TimesheetPartModel previousTimesheetPart in TimesheetParts.Where(x => x.MonthFirstDay < timesheetPart.MonthFirstDay).ToList())
            {
                HolildayWorkTimeTimesheetEvent holildayWorkEvent = previousTimesheetPart
                    .GetEvent<HolildayWorkTimeTimesheetEvent>();

                // The values are copied to a list so that removing entries below does not change
                // the collection being enumerated.
                foreach (var returnedFreeDay in holildayWorkEvent.HolidayDateToReturnedFreeDayDate.Values.ToList())
                {
                    // A free day returned on or after the given month's start is dropped from the
                    // earlier part. It is removed by the HolidayDate stored in the value, so that
                    // date must match the entry's key.
                    if (returnedFreeDay.ReturnedFreeDayDate >= timesheetPart.MonthFirstDay)
                    {
                        holildayWorkEvent.IsModifiedByPreviousPart = true;
                        holildayWorkEvent.HolidayDateToReturnedFreeDayDate.Remove(returnedFreeDay.HolidayDate);
                    }
                }
            }
        }

        /// <summary>
        /// Handles only details set by the user whose return date falls on a day whose type is not
        /// IsDayWithReturnedOverhours; GetDayTypeFromDate gives None for a date outside every part,
        /// and that is checked the same way.
        /// </summary>
        private void RevertOldReturnedByUserOvertime<TReturned, TOvertime>(TimesheetPartModel timesheetPartToRefresh, TimesheetPartModel currentTimesheetPart)
            where TReturned : TimesheetEventBase<TimeSpan>, IReturnedOvertimeDetails
            where TOvertime : TimesheetEventBase<TimeSpan>
        {
            var returnedOvertimeEvent = timesheetPartToRefresh.GetEvent<TReturned>();
            var overtimeEvent = timesheetPartToRefresh.GetEvent<TOvertime>();

            foreach (Timesheet.TimesheetEvents.ReturnedOvertime.ReturnedOvertimeDetails returnedOvertimeDetails in returnedOvertimeEvent
                .ReturnedOvertime.GetReturnedOvertimeDetails().Where(x => x.IsSetByUser
                                                                          && !GetDayTypeFromDate(x.ReturnedDate).IsDayWithReturnedOverhours()))
            {
                // Returns dated before the current month start are left in place; later ones are
                // undone.
                if (returnedOvertimeDetails.ReturnedDate >= currentTimesheetPart.MonthFirstDay)
                {
                    TimeSpan returnedOvertimeValue = returnedOvertimeDetails.ReturnedOvertimeValue;
                    // The amount moved back is capped by what the returned cell for the overtime
                    // date holds, so that cell cannot go below zero. For example, a 3h detail
                    // against a 2h cell moves 2h.
                    if (returnedOvertimeValue >
                        returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value)
                    {
                        returnedOvertimeValue =
                            returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value;
                    }

                    // The capped amount goes back into the source overtime cell and comes off the
                    // returned cell, so their sum stays the same. Unlike the general pass, there
                    // is no check that the overtime cell exists.
                    overtimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value +=
                        returnedOvertimeValue;
                    returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value -=
                        returnedOvertimeValue;

                    // true is passed as the third argument, so the user-set record is cleared even
                    // when the public caller gave includeSetByUser as false.
                    returnedOvertimeEvent.ReturnedOvertime.ClearReturnedOvertimeForDay(
                        returnedOvertimeDetails.OvertimeDate, returnedOvertimeDetails.ReturnedDate, true);
                    returnedOvertimeEvent.IsModifiedByPreviousPart = true;
                }
            }
        }

        /// <summary>
        /// Undoes every return recorded in timesheetPartToRefresh whose return date is on or after
        /// currentTimesheetPart's first day, moving the time back from the returned event to the
        /// matching overtime or duty event.
        /// </summary>
        private void RevertOldReturnedOvertime<TReturned, TOvertime>(TimesheetPartModel timesheetPartToRefresh, TimesheetPartModel currentTimesheetPart, bool includeSetByUser)
            where TReturned : TimesheetEventBase<TimeSpan>, IReturnedOvertimeDetails
            where TOvertime : TimesheetEventBase<TimeSpan>
        {
            var returnedOvertimeEvent = timesheetPartToRefresh.GetEvent<TReturned>();
            var overtimeEvent = timesheetPartToRefresh.GetEvent<TOvertime>();

            foreach (Timesheet.TimesheetEvents.ReturnedOvertime.ReturnedOvertimeDetails returnedOvertimeDetails in returnedOvertimeEvent.ReturnedOvertime.GetReturnedOvertimeDetails())
            {
                if (returnedOvertimeDetails.ReturnedDate >= currentTimesheetPart.MonthFirstDay)
                {
                    // Time is moved only when the source event has a cell for the overtime date;
                    // without one, the record is still cleared and the event still marked below.
                    if (overtimeEvent.TimesheetDateToValue.ContainsKey(returnedOvertimeDetails.OvertimeDate))
                    {
                        TimeSpan returnedOvertimeValue = returnedOvertimeDetails.ReturnedOvertimeValue;
                        // Same cap as in the user-set pass: a 4h detail against a 1.5h returned
                        // cell gives back 1.5h, leaving the returned cell at zero and adding 1.5h
                        // to the overtime cell.
                        if (returnedOvertimeValue > returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value)
                        {
                            returnedOvertimeValue = returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value;
                        }

                        var overtimeCell = overtimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate];

                        overtimeCell.CellValue.Value += returnedOvertimeValue;
                        returnedOvertimeEvent.TimesheetDateToValue[returnedOvertimeDetails.OvertimeDate].CellValue.Value -= returnedOvertimeValue;
                    }

                    // includeSetByUser is passed through here; user-set records on days that are
                    // not of an IsDayWithReturnedOverhours type are cleared again by the user-set
                    // pass anyway.
                    returnedOvertimeEvent.ReturnedOvertime.ClearReturnedOvertimeForDay(returnedOvertimeDetails.OvertimeDate, returnedOvertimeDetails.ReturnedDate, includeSetByUser);
                    // The flag is set for every reverted detail, even one whose value could not be
                    // moved.
                    returnedOvertimeEvent.IsModifiedByPreviousPart = true;
                }
            }
        }

        private DriverDayType GetDayTypeFromDate(DateTime date)
        {
            TimesheetPartModel timesheetPart = GetPartForDay(date);
            if (timesheetPart == null)
            {
                return DriverDayType.None;
            }

            // Indexes the part's day list by day of month, which assumes the list starts at day 1
            // in order. A list shorter than the day, such as 30 entries for the 31st, gives None
            // instead of an out-of-range index.
            if (timesheetPart.TimesheetPartDays.Count < date.Day)
            {
                return DriverDayType.None;
            }

            return timesheetPart.TimesheetPartDays[date.Day - 1].DayType;
        }

        public void ConfirmTimesheet()
        {
            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                timesheetPart.ConfirmTimesheet();
            }
        }

        public TimeSpan GetTimesheetWorkingHours(DateTime startDate, DateTime endDate)
        {
            // Each part sums its own work-time cells between startDate and endDate, and the part
            // results are added, starting from TimeSpan.Zero.
            var totalTimesheetWorkingHours = TimesheetParts.Aggregate(TimeSpan.Zero,
                (current, timesheetPart) =>
                    (current +
                     timesheetPart.GetEvent<WorkTimeTimesheetEvent>().GetValuesSum(startDate, endDate)));

            return totalTimesheetWorkingHours;
        }

        public TimeSpan GetTimesheetOverhours(DateTime startDate, DateTime endDate)
        {
            // Overhours are regular overtime plus returned overtime, each summed over the range
            // across all parts.
            var totalTimesheetOverhours = TimesheetParts.Aggregate(TimeSpan.Zero,
                                              (current, timesheetPart) =>
                                                  (current +
                                                   timesheetPart.GetEvent<OvertimeTimesheetEvent>()
                                                       .GetValuesSum(startDate, endDate))) +
                                          TimesheetParts.Aggregate(TimeSpan.Zero,
                                              (current, timesheetPart) =>
                                                  (current +
                                                   timesheetPart.GetEvent<ReturnedOvertimeTimesheetEvent>()
                                                       .GetValuesSum(startDate, endDate)));
            return totalTimesheetOverhours;
        }

        public TimeSpan GetTimesheetFreeTimeForOvertimeAndDuty(DateTime startDate, DateTime endDate)
        {
            // Free time granted for overtime and free time granted for duty are summed separately
            // and then added together.
            var totalTimesheetFreeTimeForOvertimeAndDuty = TimesheetParts.Aggregate(TimeSpan.Zero,
                                                               (current, timesheetPart) =>
                                                                   (current +
                                                                    timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>()
                                                                        .GetValuesSum(startDate, endDate))) +
                                                           TimesheetParts.Aggregate(TimeSpan.Zero,
                                                               (current, timesheetPart) =>
                                                                   (current +
                                                                    timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>()
                                                                        .GetValuesSum(startDate, endDate)));
            return totalTimesheetFreeTimeForOvertimeAndDuty;
        }

        public TimeSpan GetTimesheetAdditionalTimeToWorkTime(DateTime startDate, DateTime endDate)
        {
            var totalAdditionalTimeToWorkTime = TimesheetParts.Aggregate(TimeSpan.Zero,
                                                    (current, timesheetPart) =>
                                                        (current +
                                                         timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>()
                                                             .GetValuesSum(startDate, endDate)));
            return totalAdditionalTimeToWorkTime;
        }

        public TimeSpan GetTimesheetActualScheduleHours(DateTime startDate, DateTime endDate)
        {
            // Civil-law and regular actual scheduled work time are both added, so one total serves
            // either kind of part.
            var totalTimesheetActualScheduleHours = TimesheetParts.Aggregate(TimeSpan.Zero,
                                                        (current, timesheetPart) =>
                                                            (current +
                                                             timesheetPart.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>()
                                                                 .GetValuesSum(startDate, endDate))) +
                                                    TimesheetParts.Aggregate(TimeSpan.Zero,
                                                        (current, timesheetPart) =>
                                                            (current +
                                                             timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>()
                                                                 .GetValuesSum(startDate, endDate)));
            return totalTimesheetActualScheduleHours;
        }

        /// <summary>
        /// The overloads without dates sum every value held by each part instead of a range.
        /// </summary>
        public TimeSpan GetTimesheetWorkingHours()
        {
            var totalTimesheetWorkingHours = TimesheetParts.Aggregate(TimeSpan.Zero,
                (current, timesheetPart) =>
                    (current + timesheetPart.GetEvent<WorkTimeTimesheetEvent>().GetValuesSum()));
            return totalTimesheetWorkingHours;
        }

        public TimeSpan GetTimesheetOverhours()
        {
            var totalTimesheetOverhours = TimesheetParts.Aggregate(TimeSpan.Zero,
                                              (current, timesheetPart) =>
                                                  (current +
                                                   timesheetPart.GetEvent<OvertimeTimesheetEvent>().GetValuesSum())) +
                                          TimesheetParts.Aggregate(TimeSpan.Zero,
                                              (current, timesheetPart) =>
                                                  (current +
                                                   timesheetPart.GetEvent<ReturnedOvertimeTimesheetEvent>()
                                                       .GetValuesSum()));
            return totalTimesheetOverhours;
        }

        public TimeSpan GetTimesheetFreeTimeForOvertimeAndDuty()
        {
            var totalTimesheetFreeTimeForOvertimeAndDuty = TimesheetParts.Aggregate(TimeSpan.Zero,
                                                               (current, timesheetPart) =>
                                                                   (current +
                                                                    timesheetPart
                                                                        .GetEvent<FreeTimeForOvertimeTimesheetEvent
                                                                        >()
                                                                        .GetValuesSum())) +
                                                           TimesheetParts.Aggregate(TimeSpan.Zero,
                                                               (current, timesheetPart) =>
                                                                   (current +
                                                                    timesheetPart
                                                                        .GetEvent<FreeTimeForDutyTimesheetEvent
                                                                        >().GetValuesSum()));
            return totalTimesheetFreeTimeForOvertimeAndDuty;
        }

        public TimeSpan GetTimesheetAdditionalTimeToWorkTime()
        {
            var totalAdditionalTimeToWorkTime = TimesheetParts.Aggregate(TimeSpan.Zero,
                (current, timesheetPart) =>
                    (current +
                     timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>()
                         .GetValuesSum()));
            return totalAdditionalTimeToWorkTime;
        }

        public TimeSpan GetTimesheetActualScheduleHours()
        {
            var totalTimesheetActualScheduleHours = TimesheetParts.Aggregate(TimeSpan.Zero,
                                                        (current, timesheetPart) =>
                                                            (current +
                                                             timesheetPart
                                                                 .GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent
                                                                 >()
                                                                 .GetValuesSum())) +
                                                    TimesheetParts.Aggregate(TimeSpan.Zero,
                                                        (current, timesheetPart) =>
                                                            (current +
                                                             timesheetPart
                                                                 .GetEvent<ActualScheduledWorkTimeTimesheetEvent
                                                                 >().GetValuesSum()));
            return totalTimesheetActualScheduleHours;
        }

        public int GetTimesheetAllMonthsWorkingDays(List<TimesheetAmounts> amounts)
        {
            // Uses only the given amounts and not the parts, adding each entry's
            // PeriodWorkingDays; an empty list gives 0.
            int allMonthsWorkingDays = amounts.Sum(x => x.PeriodRate.PeriodWorkingDays);
            return allMonthsWorkingDays;
        }

        public int GetTimesheetAllMonthsWorkingDays()
        {
            // Takes the MonthWorkingDays of each part's first amount entry; parts with no amounts
            // are skipped and add nothing.
            int allMonthsWorkingDays = TimesheetParts.Where(x=>x.PartAmounts.Count>0).Sum(x => x.PartAmounts.First().PeriodRate.MonthWorkingDays);
            return allMonthsWorkingDays;
        }

        public int GetTimesheetActualWorkingDaysAndLeaves()
        {
            int actualWorkingDays = 0;

            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                // Counts days with positive work time whose day type is neither leave nor sick, so
                // those days are not counted twice with the two counts below.
                int workingDaysCount = timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue.Values.Count(x => x.CellValue.Value > TimeSpan.Zero && !x.DaySettings.DayType.IsLeaveDayType() && !x.DaySettings.DayType.IsSickDayType());
                int leaveDaysCount = timesheetPart.TimesheetPartDays.Count(x => x.DayType.IsLeaveDayType());
                // Sick days count only when the day is flagged as a working day; leave days count
                // whatever that flag says.
                int sickDaysCount = timesheetPart.TimesheetPartDays.Count(x => x.DayType.IsSickDayType() && x.IsWorkingDay);
                // Days of type Nu or Np are added on top of the other counts.
                int npNuDayscount = timesheetPart.TimesheetPartDays.Count(x =>(x.DayType==DriverDayType.Nu ||x.DayType == DriverDayType.Np));

                actualWorkingDays += (workingDaysCount + leaveDaysCount + sickDaysCount + npNuDayscount);
            }

            return actualWorkingDays;
        }

        public int GetTimesheetActualWorkingDaysAndLeaves(DateTime startDate, DateTime endDate)
        {
            int actualWorkingDays = 0;

            foreach (TimesheetPartModel timesheetPart in TimesheetParts)
            {
                // A part is included when its month overlaps the range at all. The counts below
                // are limited to dates inside the range.
                if (timesheetPart.MonthFirstDay <= endDate && timesheetPart.MonthFirstDay.ToMonthLastDay() >= startDate)
                {
                    // Day entries are filtered by their own DayDate, inclusive at both ends, so a
                    // range that starts mid-month counts only the days from that date.
                    var partDaysInRange = timesheetPart.TimesheetPartDays.Where(x => x.DayDate >= startDate && x.DayDate <= endDate).ToList();
                    // The work-time cells are filtered by their date key with the same inclusive
                    // bounds before applying the positive-time, not-leave, not-sick test.
                    int workingDaysCount = timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue.
                        Where(x => x.Key >= startDate && x.Key <= endDate).Select(x => x.Value).Count(
                            x =>
                                x.CellValue.Value > TimeSpan.Zero && !x.DaySettings.DayType.IsLeaveDayType() &&
                                !x.DaySettings.DayType.IsSickDayType());
                    int leaveDaysCount = partDaysInRange.Count(x => x.DayType.IsLeaveDayType());
                    int sickDaysCount = partDaysInRange.Count(x => x.DayType.IsSickDayType() && x.IsWorkingDay);

                    // Unlike the overload without dates, this sum has no separate Nu and Np count.
                    actualWorkingDays += (workingDaysCount + leaveDaysCount + sickDaysCount);
                }
            }

            return actualWorkingDays;
        }
    }
}
