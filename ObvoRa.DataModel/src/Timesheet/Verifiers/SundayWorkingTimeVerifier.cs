/*
 * Rejects making a Sunday a working day when that would create a run of more than three working
 * Sundays in a row. InitVerifier must run first. It indexes every day of the timesheet's parts by
 * date and adds, from storage, the month before the first part and the month after the last, so
 * runs that reach past the timesheet's edges are seen. SetPotencialChangeDay records Sundays
 * already accepted in the current batch, and IsFreeSunday treats them as working, so several new
 * working Sundays are judged together.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Verifiers
{
    public class SundayWorkingTimeVerifier : IDayTypeChangeVerifier
    {
        /// <summary>
        /// Each side scan looks at no more than FreePeriodSize - 1 = 3 Sundays. A change passes
        /// only while the count of adjacent working Sundays stays below 3.
        /// </summary>
        private const int FreePeriodSize = 4;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly TimesheetModel _timesheet;
        private readonly Driver _driver;
        /// <summary>
        /// Set by InitVerifier; CanChangeDayType throws while it is false.
        /// </summary>
        private bool _isVerifierInitialized;

        private Dictionary<DateTime, TimesheetExtendedDaySettings> _extendedPeriodDays;
        /// <summary>
        /// Sundays accepted as working earlier in the same batch. They count as working even though
        /// the stored day still has its old type.
        /// </summary>
        private HashSet<DateTime> _potencialWorkingSundays;

        public SundayWorkingTimeVerifier(IUnitOfWorkFactory unitOfWorkFactory, TimesheetModel timesheet, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _timesheet = timesheet;
            _driver = driver;
        }

        public void InitVerifier()
        {
            _isVerifierInitialized = true;
            _extendedPeriodDays = new Dictionary<DateTime, TimesheetExtendedDaySettings>();
            _potencialWorkingSundays = new HashSet<DateTime>();

            foreach (var timesheetPart in _timesheet.TimesheetParts)
            {
                CopyDaysToDictionary(timesheetPart.TimesheetPartDays);
            }

            // Border months are read after the parts, so on a date present in both, the stored
            // border day replaces the part's day.
            LoadDaysFromBorderMonths();
        }

        public void SetPotencialChangeDay(DateTime potencialWorkingSunday, DriverDayType newDayType)
        {
            // Only working types set on Sundays affect the run count; all other calls are ignored.
            if (!newDayType.IsWorkingDayType())
                return;

            if (potencialWorkingSunday.DayOfWeek != DayOfWeek.Sunday)
                return;

            _potencialWorkingSundays.Add(potencialWorkingSunday);
        }

        public DayTypeChangeVerificationResult CanChangeDayType(DateTime sundayToVerify, DriverDayType newDayType)
        {
            // Without InitVerifier the day collections are null, so the misuse is reported here
            // instead.
            if (!_isVerifierInitialized)
                throw new Exception("Nieprawidłowe użycie klasy SundayWorkingTimeVerifier");

            if (sundayToVerify.DayOfWeek != DayOfWeek.Sunday)
            {
                return new DayTypeChangeVerificationResult()
                {
                    CanChangeDayType = true,
                };
            }

            if (!newDayType.IsWorkingDayType())
            {
                return new DayTypeChangeVerificationResult()
                {
                    CanChangeDayType = true
                };
            }

            // Counts the consecutive non-free Sundays just before and just after the checked one,
            // up to 3 on each side, stopping at the first free Sunday. Example: the two previous
            // Sundays are working and the third before is free, giving 2; the next Sunday is free,
            // adding 0. The total of 2 is below 3, so the change passes as a run of three. One
            // more working Sunday on either side makes 3, and the change is rejected.
            int fullFreePeriods = 0;
            for (int i = 1; i < FreePeriodSize; ++i)
            {
                if (IsFreeSunday(sundayToVerify.AddDays(-7 * i)))
                    break;

                fullFreePeriods++;
            }

            for (int i = 1; i < FreePeriodSize; ++i)
            {
                if (IsFreeSunday(sundayToVerify.AddDays(7 * i)))
                    break;

                fullFreePeriods++;
            }

            var result = new DayTypeChangeVerificationResult()
            {
                CanChangeDayType = fullFreePeriods < FreePeriodSize-1,
            };

            if (!result.CanChangeDayType)
            {
                result.VerificationResultMessage =
                    string.Format(
                        Resources.TimesheetDayTypesVerifier_CantSetSundayAsWorkDay,
                        sundayToVerify.ToString("yyyy-MM-dd"));
            }

            return result;
        }

        private void LoadDaysFromBorderMonths()
        {
            // The range comes from the parts' first and last entries. First throws on an empty
            // sequence.
            var monthBeforeFirstTimesheetPart = _timesheet.TimesheetParts.First().MonthFirstDay.AddMonths(-1);
            var monthAfterLastTimesheetPart = _timesheet.TimesheetParts.Last().MonthFirstDay.AddMonths(1);

            // The connection is disposed once both border months are read.
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TimesheetDaySettingsStorage(connection, _unitOfWorkFactory, _driver);
                CopyDaysToDictionary(storage.LoadTimesheetDaysForMonth(monthBeforeFirstTimesheetPart));
                CopyDaysToDictionary(storage.LoadTimesheetDaysForMonth(monthAfterLastTimesheetPart));
            }
        }

        private void CopyDaysToDictionary(List<TimesheetExtendedDaySettings> daysToCopy)
        {
            foreach (var timesheetDay in daysToCopy)
            {
                // Keyed by date, so a later day with the same date replaces the earlier one.
                _extendedPeriodDays[timesheetDay.DayDate] = timesheetDay;
            }
        }

        /// <summary>
        /// A Sunday with no loaded day counts as free even when it is in the potential set, because
        /// the key check comes first. A potential working Sunday counts as working. Otherwise the
        /// stored type decides, with None and NoContract always free.
        /// </summary>
        private bool IsFreeSunday(DateTime sundayToVerify)
        {
            if (!_extendedPeriodDays.ContainsKey(sundayToVerify))
                return true;

            if (_potencialWorkingSundays.Contains(sundayToVerify))
                return false;

            return !_extendedPeriodDays[sundayToVerify].DayType.IsWorkingDayType() ||
                   _extendedPeriodDays[sundayToVerify].DayType == DriverDayType.None ||
                   _extendedPeriodDays[sundayToVerify].DayType == DriverDayType.NoContract;
        }
    }
}
