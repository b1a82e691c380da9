/*
 * Pairs free days on which a driver worked with planned but unworked days, which become returned
 * free days, and removes pairings that no longer hold. Process first prunes stale pairings in
 * every part. Only when RecompenseWorkOnFreeDay is set does it index the remaining pairings by
 * returned date and call the base class. For each part, ProcessPart gathers candidate worked days
 * from that part and every earlier one, sorts them, and lets FindFreeDayToReturn search the
 * current part for a day to convert. Pairings are stored in each part's
 * HolildayWorkTimeTimesheetEvent, keyed by the worked day's date.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Timesheet.Verifiers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetFreeDaysForSaturdaysAndHolidaysCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// One candidate day: the day worked, the larger of its work and holiday-work time (used
        /// for ordering), the first timesheet day naming it as preferred returning day, and the
        /// part that holds it.
        /// </summary>
        private class SaturdayOrHolidayToReturn
        {
            public TimesheetExtendedDaySettings DayToReturn { get; set; }
            public TimeSpan HolidayWorkTime { get; set; }
            public DateTime? PreferedDateToReturn { get; set; }
            public TimesheetPartModel DayTimesheetPart { get; set; }
        }

        /// <summary>
        /// Maps each returned free-day date to its pairing and is filled in Process from every
        /// part's event. FindFreeDayToReturn skips these dates, so a day already given back is not
        /// picked again.
        /// </summary>
        private readonly Dictionary<DateTime, HolildayWorkTimeTimesheetEvent.ReturnedFreeDay> _returnedFreeDayToHoliday = new Dictionary<DateTime, HolildayWorkTimeTimesheetEvent.ReturnedFreeDay>();

        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TimesheetFreeDaysForSaturdaysAndHolidaysCalculator(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            // Pruning runs even when recompense is off, so pairings from an earlier calculation
            // are still removed once their conditions stop holding.
            RemoveExpiredReturnedDays(timesheet, configuration);

            // With recompense off, base.Process is not called and no new pairings are made.
            if (configuration.RecompenseWorkOnFreeDay == false)
            {
                return;
            }

            foreach (TimesheetPartModel timesheetPart in timesheet.TimesheetParts)
            {
                foreach (HolildayWorkTimeTimesheetEvent.ReturnedFreeDay holidayWorkTimeDay in
                         timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>().HolidayDateToReturnedFreeDayDate.Values)
                {
                    // Keyed by returned date, so if two pairings share a returned date, the one
                    // read last wins.
                    _returnedFreeDayToHoliday[holidayWorkTimeDay.ReturnedFreeDayDate] = holidayWorkTimeDay;
                }
            }

            base.Process(timesheet, configuration);
        }

        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            WeekFreeDayChecker weekFreeDayChecker = new WeekFreeDayChecker(configuration);

            // Days that WeekFreeDayChecker reports as holidays come first, because true sorts
            // above false in descending order. Longer work time comes next, so when suitable days
            // are scarce, holidays with the most hours are paired first.
            foreach (SaturdayOrHolidayToReturn sundayOrHolidayToReturn in GetDaysToReturn(timesheetPart).OrderByDescending(x => weekFreeDayChecker.IsHoliday(x.DayToReturn.DayDate)).ThenByDescending(x => x.HolidayWorkTime))
            {
                FindFreeDayToReturn(sundayOrHolidayToReturn, timesheetPart, configuration);
            }
        }

        /// <summary>
        /// A pairing is dropped if its returned day has left the timesheet. It is also dropped if
        /// the returned day no longer has the type GetReturnedDayType expects. Finally, it is
        /// dropped if the worked day no longer qualifies: zero holiday work, no week overhours, and
        /// either some planned time or no work at all.
        /// </summary>
        private void RemoveExpiredReturnedDays(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            foreach (TimesheetPartModel timesheetPart in timesheet.TimesheetParts)
            {
                HolildayWorkTimeTimesheetEvent holildayWorkTimeTimesheetEvent = timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
                HolidayWeekOverhoursTimesheetEvent holidayWeekOverhoursTimesheetEvent = timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
                PlannedScheduledWorkTimeTimesheetEvent plannedScheduledWorkTimeTimesheetEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
                WorkTimeTimesheetEvent workTimeTimesheetEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
                // ToList copies the values so pairings can be removed from the dictionary inside
                // the loop.
                foreach (HolildayWorkTimeTimesheetEvent.ReturnedFreeDay returnedDay in holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.Values.ToList())
                {
                    TimesheetPartModel returnedDayPart = timesheet.GetPartForDay(returnedDay.ReturnedFreeDayDate);
                    // No part, or an empty part, for the returned date: the pairing is removed at
                    // once and no day type is reset.
                    if (returnedDayPart == null || returnedDayPart.TimesheetPartDays.Any() == false)
                    {
                        holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.Remove(returnedDay.HolidayDate);
                        continue;
                    }

                    TimesheetExtendedDaySettings returnedDaySettings = returnedDayPart.TimesheetPartDays.First(x => x.DayDate == returnedDay.ReturnedFreeDayDate);
                    // If this part's holiday-work event holds no values, its pairings are kept
                    // without further checks.
                    if (holildayWorkTimeTimesheetEvent.TimesheetDateToValue.Any())
                    {
                        // For example, a worked day with zero holiday work, no overhours and 8h
                        // planned is no longer a free day worked, so its pairing is removed.
                        if (returnedDaySettings.DayType != GetReturnedDayType(returnedDay.HolidayDate, configuration, _unitOfWorkFactory) ||
                            (holildayWorkTimeTimesheetEvent.TimesheetDateToValue[returnedDay.HolidayDate].CellValue.Value == TimeSpan.Zero &&
                             (holidayWeekOverhoursTimesheetEvent.TimesheetDateToValue.Any() == false || holidayWeekOverhoursTimesheetEvent.TimesheetDateToValue[returnedDay.HolidayDate].CellValue.Value == TimeSpan.Zero) &&
                             (plannedScheduledWorkTimeTimesheetEvent.TimesheetDateToValue[returnedDay.HolidayDate].CellValue.Value > TimeSpan.Zero ||
                              workTimeTimesheetEvent.TimesheetDateToValue[returnedDay.HolidayDate].CellValue.Value == TimeSpan.Zero)))
                        {
                            RemoveExpiredReturnedDay(holildayWorkTimeTimesheetEvent, returnedDay.HolidayDate, returnedDaySettings, returnedDayPart, configuration);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a returned day that still has the returned type is reset: its modification source
        /// goes back to None and TimesheetSetDayTypesCalculator recomputes its type. A day whose
        /// type already differs is left as it is. The pairing is removed in both cases and the
        /// event is flagged as modified.
        /// </summary>
        private void RemoveExpiredReturnedDay(HolildayWorkTimeTimesheetEvent holidayWorkTimeEvent, DateTime holidayDate, TimesheetExtendedDaySettings returnedDaySettings, TimesheetPartModel returnedDayPart, TimesheetConfiguration configuration)
        {

            TimesheetSetDayTypesCalculator dayTypesCalculator = new TimesheetSetDayTypesCalculator(_contractReader);
            if (returnedDaySettings.DayType == GetReturnedDayType(holidayDate, configuration, _unitOfWorkFactory))
            {
                returnedDaySettings.TypeModificationSource = TimesheetDayChange.None;
                dayTypesCalculator.SetDayType(returnedDaySettings, returnedDayPart, configuration);
            }

            holidayWorkTimeEvent.IsModifiedByPreviousPart = true;
            holidayWorkTimeEvent.HolidayDateToReturnedFreeDayDate.Remove(holidayDate);
        }
        /// <summary>
        /// Decides whether a day counts as a free day worked. Civil-law or self-employment
        /// contracts never qualify, but a day with no active contract is not excluded here. Work on
        /// a day with zero planned time qualifies even if the day is flagged as working. Otherwise
        /// a non-working day qualifies when it has zero planned time and either holiday work or
        /// week overhours.
        /// </summary>
        public bool IsDayToReturn(TimesheetPartModel timesheetPart, TimesheetDaySettings day)
        {
            DriverContract driverContract = _contractReader.FindActiveContract(day.DayDate);
            if (driverContract != null && driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            WorkTimeTimesheetEvent workTimeTimesheetEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            HolildayWorkTimeTimesheetEvent holidayWorkTimeTimesheetEvent = timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
            HolidayWeekOverhoursTimesheetEvent holidayWeekOverhoursTimesheetEvent = timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
            PlannedScheduledWorkTimeTimesheetEvent plannedScheduledWorkTimeTimesheetEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            if (plannedScheduledWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value == TimeSpan.Zero &&
                workTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value > TimeSpan.Zero)
            {
                return true;
            }

            if (day.IsWorkingDay == true)
            {
                return false;
            }

            // && binds tighter than ||, so both alternatives require zero planned time. The
            // overhours branch checks Any first, so an empty event is never indexed.
            if (plannedScheduledWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value == TimeSpan.Zero &&
                holidayWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value > TimeSpan.Zero ||
                plannedScheduledWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value == TimeSpan.Zero &&
                holidayWeekOverhoursTimesheetEvent.TimesheetDateToValue.Any() &&
                holidayWeekOverhoursTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value > TimeSpan.Zero)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whichever cell holds more time, work or holiday work; on a tie the work-time
        /// cell is returned. For example, 6h work and 8h holiday work return the holiday-work cell.
        /// </summary>
        public ITimesheetCell<TimeSpan> GetWorkToReturnForDay(TimesheetPartModel timesheetPart, TimesheetDaySettings day)
        {
            WorkTimeTimesheetEvent workTimeTimesheetEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            HolildayWorkTimeTimesheetEvent holidayWorkTimeTimesheetEvent = timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();

            ITimesheetCell<TimeSpan> workToReturn = workTimeTimesheetEvent.TimesheetDateToValue[day.DayDate];
            if (workToReturn.CellValue.Value < holidayWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate].CellValue.Value)
            {
                workToReturn = holidayWorkTimeTimesheetEvent.TimesheetDateToValue[day.DayDate];
            }

            return workToReturn;
        }

        /// <summary>
        /// Collects candidates from the given part and every part before it, so work done in an
        /// earlier part can be repaid in a later one. If the part is not in the timesheet's list,
        /// IndexOf gives -1 and the result is empty.
        /// </summary>
        private List<SaturdayOrHolidayToReturn> GetDaysToReturn(TimesheetPartModel timesheetPart)
        {
            List<SaturdayOrHolidayToReturn> holidaysToReturn = new List<SaturdayOrHolidayToReturn>();

            TimesheetModel timesheet = timesheetPart.Timesheet;
            // Preferred returning days are looked up across all parts of the timesheet, not only
            // the current one.
            List<TimesheetExtendedDaySettings> allTimesheetDays = timesheet.TimesheetParts.SelectMany(x => x.TimesheetPartDays).ToList();
            int timesheetPartIndex = timesheet.TimesheetParts.IndexOf(timesheetPart);
            for (int i = 0; i <= timesheetPartIndex; i++)
            {
                TimesheetPartModel tempTimesheetPart = timesheet.TimesheetParts[i];
                foreach (TimesheetExtendedDaySettings dayData in tempTimesheetPart.TimesheetPartDays)
                {
                    if (IsDayToReturn(tempTimesheetPart, dayData))
                    {
                        ITimesheetCell<TimeSpan> workToReturn = GetWorkToReturnForDay(tempTimesheetPart, dayData);

                        holidaysToReturn.Add(new SaturdayOrHolidayToReturn
                        {
                            DayToReturn = dayData,
                            HolidayWorkTime = workToReturn.CellValue.Value,
                            PreferedDateToReturn = allTimesheetDays.FirstOrDefault(x => x.PreferedReturningDayDate == dayData.DayDate)?.DayDate,
                            DayTimesheetPart = tempTimesheetPart
                        });
                    }
                }
            }

            return holidaysToReturn;
        }

        /// <summary>
        /// Does nothing if the day is already paired in its own part's event. It also ends without
        /// a pairing when there is no main contract on that date or no suitable day is found.
        /// </summary>
        private void FindFreeDayToReturn(SaturdayOrHolidayToReturn sundayOrHolidayToReturn, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            HolildayWorkTimeTimesheetEvent holidayToReturnWorkTimeTimesheetEvent = sundayOrHolidayToReturn.DayTimesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
            if (holidayToReturnWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.ContainsKey(sundayOrHolidayToReturn.DayToReturn.DayDate))
            {
                return;
            }

            FreeDayForHolidayVerifier freeDayForHolidayVerifier = new FreeDayForHolidayVerifier(timesheetPart.Timesheet, _unitOfWorkFactory);

            // A worked day from an earlier part is not in this part's list, so IndexOf gives -1
            // and the search starts at index 0.
            int dayIndex = timesheetPart.TimesheetPartDays.IndexOf(sundayOrHolidayToReturn.DayToReturn) + 1; //+1 bo ma byc nastepny dzien inny niz ten ktory bedzie zwracany
            WeekFreeDayChecker weekFreeDayChecker = new WeekFreeDayChecker(configuration);
            // Non-holiday worked days may also be repaid up to a week earlier: index 10 gives 11,
            // then 4. A result below 1 is raised to 1, so in that case the part's first day is
            // never searched.
            if (weekFreeDayChecker.IsHoliday(sundayOrHolidayToReturn.DayToReturn.DayDate) == false)
            {
                dayIndex -= 7;
                if (dayIndex < 1) dayIndex = 1;
            }

            DriverContract driverContract = _contractReader.FindActiveMainContract(sundayOrHolidayToReturn.DayToReturn.DayDate);
            if (driverContract == null)
            {
                return;
            }

            // A preferred day in the current part is used if CheckReturningDayCondition passes.
            // This path skips FreeDayForHolidayVerifier and leaves the day's DayType unchanged. If
            // the check fails, the normal search follows.
            if (timesheetPart.TimesheetPartDays.Any(x => x.PreferedReturningDayDate == sundayOrHolidayToReturn.DayToReturn.DayDate))
            {
                TimesheetExtendedDaySettings preferedDay = timesheetPart.TimesheetPartDays.First(x => x.PreferedReturningDayDate == sundayOrHolidayToReturn.DayToReturn.DayDate);
                if (CheckReturningDayCondition(preferedDay, timesheetPart, driverContract))
                {
                    holidayToReturnWorkTimeTimesheetEvent.IsModifiedByPreviousPart = true;
                    holidayToReturnWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate[sundayOrHolidayToReturn.DayToReturn.DayDate] =
                        new HolildayWorkTimeTimesheetEvent.ReturnedFreeDay
                        {
                            ReturnedFreeDayDate = preferedDay.DayDate,
                            HolidayDate = sundayOrHolidayToReturn.DayToReturn.DayDate
                        };
                    return;
                }
            }

            for (int i = dayIndex; i < timesheetPart.TimesheetPartDays.Count; i++)
            {
                TimesheetExtendedDaySettings dayData = timesheetPart.TimesheetPartDays[i];
                // Days already listed as returned days in the index built by Process are passed
                // over.
                if (_returnedFreeDayToHoliday.ContainsKey(dayData.DayDate))
                {
                    continue;
                }
                
                // A day passes this check if it is W, or if its type was not set from the
                // schedule, by the user or through Trainin. The type test further down then
                // narrows it to P, W or None.
                if (dayData.DayType == DriverDayType.W || (dayData.TypeModificationSource != TimesheetDayChange.FromSchedule && dayData.TypeModificationSource != TimesheetDayChange.ByUser && dayData.TypeModificationSource != TimesheetDayChange.Trainin))
                {
                    if (CheckReturningDayCondition(dayData, timesheetPart, driverContract))
                    {
                        if (freeDayForHolidayVerifier.CanChangeDayType(dayData.DayDate, GetReturnedDayType(sundayOrHolidayToReturn.DayToReturn.DayDate, configuration, _unitOfWorkFactory)).CanChangeDayType)
                        {
                            if (dayData.DayType == DriverDayType.P || dayData.DayType == DriverDayType.W || dayData.DayType == DriverDayType.None)
                            {
                                // Once converted, the day fails the P, W or None test, so later
                                // candidates in this run cannot take it through this search.
                                dayData.DayType = GetReturnedDayType(sundayOrHolidayToReturn.DayToReturn.DayDate, configuration, _unitOfWorkFactory);

                                holidayToReturnWorkTimeTimesheetEvent.IsModifiedByPreviousPart = true;
                                holidayToReturnWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate[sundayOrHolidayToReturn.DayToReturn.DayDate] =
                                    new HolildayWorkTimeTimesheetEvent.ReturnedFreeDay
                                    {
                                        ReturnedFreeDayDate = dayData.DayDate,
                                        HolidayDate = sundayOrHolidayToReturn.DayToReturn.DayDate
                                    };
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A day can be returned only within the contract's dates, with no work recorded and with
        /// some planned time, i.e. a planned day not yet worked. Values are read from the current
        /// part's events.
        /// </summary>
        private bool CheckReturningDayCondition(TimesheetDaySettings dayToCheck, TimesheetPartModel timesheetPart, DriverContract activeContract)
        {
            if (!activeContract.CheckContractDatesForDay(dayToCheck.DayDate))
            {
                return false;
            }

            if (timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayToCheck.DayDate].CellValue.Value > TimeSpan.Zero)
            {
                return false;
            }
            if (timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayToCheck.DayDate].CellValue.Value == TimeSpan.Zero)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sunday is tested first, so a holiday falling on a Sunday yields Wn. Other holidays known
        /// to HolidayChecker yield Wx, and any other day yields Ws. Pruning and pairing both call
        /// this method, so they use the same rule.
        /// </summary>
        public static DriverDayType GetReturnedDayType(DateTime sundayOrHolidayDayDate, TimesheetConfiguration configuration, IUnitOfWorkFactory unitOfWorkFactory)
        {
            SundayChecker sundayChecker = new SundayChecker();
            if (sundayChecker.IsHoliday(sundayOrHolidayDayDate))
            {
                return DriverDayType.Wn;
            }

            if (HolidayChecker.GetInstance(unitOfWorkFactory).IsHoliday(sundayOrHolidayDayDate))
            {
                return DriverDayType.Wx;
            }
            
            return DriverDayType.Ws;
        }
    }
}
