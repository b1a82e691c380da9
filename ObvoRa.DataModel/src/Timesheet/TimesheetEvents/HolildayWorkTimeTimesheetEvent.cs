/*
 * Tracks time worked on holidays and, keyed by holiday date, which free day was given back for it.
 * A holiday counts as not yet returned when it has work above zero, the planned schedule shows
 * zero for that day, and the map has no entry for the date. The two query methods apply this test
 * to every cell or to one day. GetDaysToReturnForDay applies a wider version of the test: it walks
 * the timesheet cells up to a cutoff date and keeps the days that fall inside the active main
 * contract, fit the requested day type and still have work that can receive a returned free day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class HolildayWorkTimeTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        /// <summary>
        /// The value records the returned free day and whether a user chose it. The property
        /// exposes this same dictionary, so other code changes it directly.
        /// </summary>
        private readonly Dictionary<DateTime, ReturnedFreeDay> _holidayDateToReturnedFreeDayDate;

        public Dictionary<DateTime, ReturnedFreeDay> HolidayDateToReturnedFreeDayDate => _holidayDateToReturnedFreeDayDate;

        public HolildayWorkTimeTimesheetEvent()
        {
            _holidayDateToReturnedFreeDayDate = new Dictionary<DateTime, ReturnedFreeDay>();
        }

        public override string EventName => Resources.HolidayWorkTimeTimesheetEvent;

        public bool IsModifiedByPreviousPart { get; set; }

        /// <summary>
        /// Collects every cell with work above zero whose planned-schedule cell is zero and whose
        /// date has no returned free day. The planned-schedule event must hold a cell for each such
        /// date, or the indexer throws. For example, 8h of work against 0h planned with no map
        /// entry is included; the same day with 8h planned is not.
        /// </summary>
        public List<ITimesheetCell<TimeSpan>> GetNotReturnedHolidayWorkTime(PlannedScheduledWorkTimeTimesheetEvent plannedScheduleEvent)
        {
            List<ITimesheetCell<TimeSpan>> notReturnedCells = new List<ITimesheetCell<TimeSpan>>();
            foreach (var cell in TimesheetDateToValue.Values.Where(x => x.CellValue.Value > TimeSpan.Zero))
            {
                if ((plannedScheduleEvent.TimesheetDateToValue[cell.DaySettings.DayDate].CellValue.Value == TimeSpan.Zero) && !_holidayDateToReturnedFreeDayDate.ContainsKey(cell.DaySettings.DayDate))
                {
                    notReturnedCells.Add(cell);
                }
            }
            return notReturnedCells;
        }

        /// <summary>
        /// Applies the same three-part test to a single date. The date must exist in both this
        /// event and the planned schedule, or the indexer throws.
        /// </summary>
        public bool IsNotReturnedHolidayWorkTime(DateTime dayDate, PlannedScheduledWorkTimeTimesheetEvent plannedScheduleEvent)
        {
            if (TimesheetDateToValue[dayDate].CellValue.Value > TimeSpan.Zero && (plannedScheduleEvent.TimesheetDateToValue[dayDate].CellValue.Value == TimeSpan.Zero) && !_holidayDateToReturnedFreeDayDate.ContainsKey(dayDate))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The cutoff is dayDate itself for Ws and dayDate plus seven days for any other type. For
        /// example, dayDate on the 10th with type Wn only considers Sundays before the 17th. There
        /// is no lower bound, so days earlier than dayDate are candidates too. The early return at
        /// the cutoff relies on the cells being enumerated in ascending date order.
        /// </summary>
        public List<DateTime> GetDaysToReturnForDay(DateTime dayDate, List<DateTime> editingDays, DriverDayType newDayType,TimesheetPartModel timesheetPart, IUnitOfWorkFactory unitOfWorkFactory)
        {
            DriverContractReaderModel driverContractReaderModel = new DriverContractReaderModel(unitOfWorkFactory, timesheetPart.Timesheet.Driver);
            PlannedScheduledWorkTimeTimesheetEvent plannedScheduledWorkTime = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            HolidayWeekOverhoursTimesheetEvent holidayWeekOverhours = timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
            List<DateTime> daysToReturn;
            DateTime periodEndDate = dayDate;
            if (newDayType != DriverDayType.Ws)
            {
                periodEndDate = periodEndDate.AddDays(7);
            }
            // The contract is looked up once for dayDate and then used to check every candidate
            // day.
            var mainContract = driverContractReaderModel.FindActiveMainContract(dayDate);

            var days =
                TimesheetDateToValue.Values;

            daysToReturn = new List<DateTime>();
            foreach (ITimesheetCell<TimeSpan> day in days)
            {
                if (day.DaySettings.DayDate >= periodEndDate)
                {
                    return daysToReturn;
                }
                if (mainContract.CheckContractDatesForDay(day.DaySettings.DayDate))
                {
                    if (VerifyCheckDay(day.DaySettings, newDayType,unitOfWorkFactory))
                    {
                        // A day qualifies if it has holiday work, or if the holiday-week overhours
                        // event has any cells and a non-zero value for that date. Once that event
                        // has any cells, it must have one for every date checked here.
                        if (!(day.CellValue.Value == TimeSpan.Zero) || (holidayWeekOverhours.TimesheetDateToValue.Any() &&
                            !(holidayWeekOverhours.TimesheetDateToValue[day.DaySettings.DayDate].CellValue.Value == TimeSpan.Zero)))
                        {
                            // Only days with zero planned time can receive a returned free day.
                            if ((plannedScheduledWorkTime.TimesheetDateToValue[day.DaySettings.DayDate].CellValue.Value == TimeSpan.Zero))
                            {
                                // A day is kept if it has no returned free day yet, if its return
                                // was set automatically, or if its user-chosen return falls on one
                                // of the days being edited. A user-chosen return on a day that is
                                // not being edited therefore excludes the holiday.
                                if ((!_holidayDateToReturnedFreeDayDate.ContainsKey(day.DaySettings.DayDate) ||
                                     (!_holidayDateToReturnedFreeDayDate[day.DaySettings.DayDate].IsSetByUser) ||
                                     editingDays.Contains(
                                         _holidayDateToReturnedFreeDayDate[day.DaySettings.DayDate]
                                             .ReturnedFreeDayDate)))
                                {
                                    daysToReturn.Add(day.DaySettings.DayDate);
                                }
                            }
                        }
                    }
                }
            }
            return daysToReturn;
        }

        /// <summary>
        /// Wn accepts only Sundays, Wx only holidays that are not Sundays, and Ws only days that
        /// are neither Sundays nor holidays. Every other day type accepts any day. The holiday
        /// lookup goes through HolidayChecker for each checked day.
        /// </summary>
        private bool VerifyCheckDay(TimesheetDaySettings dayToCheck, DriverDayType newDayType, IUnitOfWorkFactory unitOfWorkFactory)
        {
            if (newDayType == DriverDayType.Wn)
            {
                if (dayToCheck.DayDate.DayOfWeek != DayOfWeek.Sunday)
                {
                    return false;
                }
            }
            if (newDayType == DriverDayType.Wx)
            {
                if (dayToCheck.DayDate.DayOfWeek == DayOfWeek.Sunday || !HolidayChecker.GetInstance(unitOfWorkFactory).IsHoliday(dayToCheck.DayDate))
                {
                    return false;
                }
                
            }
            if (newDayType == DriverDayType.Ws)
            {
                if (dayToCheck.DayDate.DayOfWeek == DayOfWeek.Sunday ||  HolidayChecker.GetInstance(unitOfWorkFactory).IsHoliday(dayToCheck.DayDate))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Links a holiday date to the free day given back for it, and IsSetByUser marks a choice
        /// that automatic recalculation must keep.
        /// </summary>
        public class ReturnedFreeDay
        {
            public DateTime ReturnedFreeDayDate { get; set; }
            public DateTime HolidayDate { get; set; }
            public bool IsSetByUser { get; set; }
        }
    }
}
