/*
 * Splits time into consecutive settlement periods of one to four months, starting at
 * SettlementFirstDay, and keeps them in date order in ExistingPeriods.
 * GetPeriodConfigurationForDate generates periods lazily up to the requested date through
 * FillPeriodsForDates; otherwise it finds the covering period by binary search.
 * ChangeSettlementFirstDay can move the start earlier and prepends the periods for the gap. Each
 * period's length comes from CurrentSettlementType at the moment it is generated, and IsModified
 * is set when the start, the type or the list changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Exceptions;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class TimesheetSettlementPeriodConfiguration : PropertyChangedBase
    {
        /// <summary>
        /// The lock is static, so one lock is shared by every instance. C# lock is re-entrant,
        /// which lets the public methods call FillPeriodsForDates while already holding it.
        /// </summary>
        private static readonly object _synchronizer = new object();

        /// <summary>
        /// Defaults the settlement start to 1 January three years before the current year.
        /// </summary>
        public TimesheetSettlementPeriodConfiguration()
            : this(new DateTime(DateTime.Now.Year - 3, 1, 1))
        {
        }

        public TimesheetSettlementPeriodConfiguration(DateTime settlementFirstDay)
        {
            _settlementFirstDay = settlementFirstDay;
            _exisingPeriods = new List<TimesheetSettlementPeriodConfigurationItem>();
        }

        public long ConfigurationId { get; set; }

        public byte[] RowVersion { get; set; }

        public bool IsModified { get; set; } = false;

        public List<TimesheetSettlementPeriodConfigurationItem> ExistingPeriods => _exisingPeriods;

        public DateTime SettlementFirstDay => _settlementFirstDay;

        public TimesheetSettlementType CurrentSettlementType
        {
            get => _currentSettlementType;
            set
            {
                _currentSettlementType = value;
                IsModified = true;
                NotifyOfPropertyChange(() => CurrentSettlementType);
            }
        }

        public void ChangeSettlementFirstDay(DateTime newDate)
        {
            lock (_synchronizer)
            {
                // The new start must be the first day of a month. With no periods yet it is simply
                // stored. Otherwise it must lie before the first period and be a whole number of
                // periods before it, or an exception is thrown.
                if (newDate == _settlementFirstDay) return;
                if (newDate.Day != 1)
                {
                    throw new Exception("Początek okresu musi być pierwszym dniem miesiąca");
                }

                if (_exisingPeriods.Count == 0)
                {
                    _settlementFirstDay = newDate;
                    IsModified = true;
                    NotifyOfPropertyChange(() => SettlementFirstDay);
                    return;
                }

                var firstPeriod = _exisingPeriods.First();
                if (firstPeriod.PeriodStartDate > newDate)
                {
                    // Counts the months between the two dates. For example, a first period
                    // starting in January and a new start the previous July gives 6, which passes
                    // for three-month periods (6 % 3 == 0) but fails for four-month ones.
                    int monthsDifference = (firstPeriod.PeriodStartDate.Year - newDate.Year) * 12 +
                                           firstPeriod.PeriodStartDate.Month - newDate.Month;
                    if (monthsDifference % GetCurrentPeriodDuration() != 0)
                    {
                        throw new Exception(ObvoRa.Localization.Properties.Resources
                            .SettlementPeriodPeriodStartDateError);
                    }

                    _settlementFirstDay = newDate;
                    IsModified = true;
                    NotifyOfPropertyChange(() => SettlementFirstDay);
                    // Fills from the new start up to the day before the first existing period. In
                    // the example above this adds July–September and October–December, which
                    // FillPeriodsForDates puts at the front because they start before the existing
                    // periods.
                    FillPeriodsForDates(_settlementFirstDay, firstPeriod.PeriodStartDate.AddDays(-1));
                }
                else
                {
                    // A new start on or after the first period's start is rejected here, whatever
                    // SettlementFirstDay is.
                    throw new Exception(ObvoRa.Localization.Properties.Resources
                        .SettlementPeriodPeriodStartDateOverlapsExistingPeriod);
                }
            }
        }

        public TimesheetSettlementPeriodConfigurationItem GetPeriodConfigurationForDate(DateTime date)
        {
            lock (_synchronizer)
            {
                if (date < SettlementFirstDay)
                {
                    throw new ConfigurationException(
                        ObvoRa.Localization.Properties.Resources.TimesheetSettlementPeriodEarlierThenSettlementFirstDay);
                }

                // When the list is empty, periods are generated from SettlementFirstDay until one
                // covers the date, and that last period is the answer.
                if (_exisingPeriods.Count == 0)
                {
                    FillPeriodsForDates(SettlementFirstDay, date);
                    return ExistingPeriods.Last();
                }

                // For a date after the last period, generation continues from the day after its
                // end, so the list grows as one run with no gaps.
                if (_exisingPeriods.Last().PeriodEndDate < date)
                {
                    FillPeriodsForDates(_exisingPeriods.Last().PeriodEndDate.AddDays(1), date);
                    return ExistingPeriods.Last();
                }

                // A date inside the generated range needs no new period, only a lookup.
                return FindPeriodInSortedList(date);
            }
        }

        /// <summary>
        /// Maps the current type to a number of months; any type other than the three listed gives
        /// one month.
        /// </summary>
        public int GetCurrentPeriodDuration()
        {
            if (CurrentSettlementType == TimesheetSettlementType.FourMonths)
            {
                return 4;
            }

            if (CurrentSettlementType == TimesheetSettlementType.ThreeMonths)
            {
                return 3;
            }

            if (CurrentSettlementType == TimesheetSettlementType.TwoMonths)
            {
                return 2;
            }

            return 1;
        }

        private void FillPeriodsForDates(DateTime startDate, DateTime dateFromLastPeriod)
        {
            lock (_synchronizer)
            {
                // The loop adds periods while they end before the target date, adds the one that
                // contains it, then stops. If the target is earlier than startDate, nothing is
                // added. For example, from a July start with a December 31 target and three-month
                // periods, July–September ends earlier and is added, October–December contains the
                // target and is added, and January–March fails both tests, so the loop ends.
                DateTime currentPeriodStartDate = startDate;
                DateTime currentPeriodEndDate =
                    startDate.AddMonths(GetCurrentPeriodDuration() - 1).ToMonthLastDay();
                List<TimesheetSettlementPeriodConfigurationItem> addedPeriods =
                    new List<TimesheetSettlementPeriodConfigurationItem>();

                //adds new periods until the needed date is covered by one period or last period
                while (currentPeriodEndDate < dateFromLastPeriod ||
                       (currentPeriodStartDate <= dateFromLastPeriod && dateFromLastPeriod <= currentPeriodEndDate))
                {
                    addedPeriods.Add(new TimesheetSettlementPeriodConfigurationItem()
                    {
                        SettlementType = CurrentSettlementType,
                        PeriodStartDate = currentPeriodStartDate,
                        PeriodEndDate =
                            currentPeriodEndDate
                    });
                    // Each next period starts the day after the previous one ends, so periods stay
                    // contiguous, and the duration is read again at every step.
                    currentPeriodStartDate = currentPeriodEndDate.AddDays(1);
                    currentPeriodEndDate = currentPeriodStartDate.AddMonths(GetCurrentPeriodDuration() - 1)
                        .ToMonthLastDay();
                }

                if (addedPeriods.Count > 0)
                {
                    // Added periods go after the list when they start later than its last end;
                    // otherwise they go at the front, which is the case ChangeSettlementFirstDay
                    // creates.
                    if (_exisingPeriods.Count == 0 ||
                        _exisingPeriods.Last().PeriodEndDate < addedPeriods.First().PeriodStartDate)
                    {
                        _exisingPeriods.AddRange(addedPeriods);
                    }
                    else
                    {
                        _exisingPeriods.InsertRange(0, addedPeriods);
                    }

                    IsModified = true;
                }
            }
        }

        /// <summary>
        /// Binary search that requires ExistingPeriods to be sorted by date and not overlapping.
        /// Each step halves the index range from startIndex to endIndex.
        /// </summary>
        private TimesheetSettlementPeriodConfigurationItem FindPeriodInSortedList(DateTime date)
        {
            int startIndex = 0;
            int endIndex = ExistingPeriods.Count - 1;

            while (startIndex <= endIndex)
            {
                // Writing the midpoint this way keeps startIndex + endIndex from overflowing.
                var checkedIndex = startIndex + (endIndex - startIndex) / 2;
                var checkedPeriod = ExistingPeriods[checkedIndex];

                //if period fits
                if (checkedPeriod.PeriodStartDate <= date && checkedPeriod.PeriodEndDate >= date)
                {
                    return checkedPeriod;
                }

                //if moved day is between periods, we want to move to position in whic period would be placed
                if (checkedPeriod.PeriodStartDate > date)
                {
                    // The period lies after the date, so only earlier indices can hold it.
                    endIndex = checkedIndex - 1;
                }
                else if (checkedPeriod.PeriodEndDate < date)
                {
                    startIndex = checkedIndex + 1;
                }
            }

            // Reached when the range is empty, meaning no stored period contains the date; the
            // date is appended to the message.
            throw new ConfigurationException(ObvoRa.Localization.Properties.Resources.MissingTimesheetPeriod + date.ToShortDateString());
        }

        private List<TimesheetSettlementPeriodConfigurationItem> _exisingPeriods;
        private DateTime _settlementFirstDay;
        private TimesheetSettlementType _currentSettlementType;
    }
}
