/*
 * Decides whether a date is a day off by asking a fixed list of checkers (fixed-date holidays,
 * Sundays and a user checker) and caching each answer per DateTime. A shared instance comes from
 * GetInstance. Refresh clears the cache and refreshes the user checker, so answers cached before
 * it are computed again. FindFirstPreviousWorkingDayFromDate builds on IsHoliday to walk back to a
 * working weekday.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Holidays.Interfaces;

#endregion

namespace ObvoRa.DataModel.Holidays
{
    public class HolidayChecker : IHolidayChecker
    {
        private static HolidayChecker _instance;   
        private static readonly object lockingObject = new object();
        /// <summary>
        /// Static, yet assigned in the constructor, so every new HolidayChecker replaces it;
        /// Refresh always reaches the most recently created one.
        /// </summary>
        private static UserHolidayChecker _userHolidayChecker;
        
        private readonly List<IHolidayChecker> _checkers = new List<IHolidayChecker>();

        /// <summary>
        /// Keyed by the full DateTime, so the same day at different times of day is checked and
        /// stored separately.
        /// </summary>
        private readonly ConcurrentDictionary<DateTime, bool> _checkedDays = new ConcurrentDictionary<DateTime, bool>(); 

        public HolidayChecker(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _userHolidayChecker = new UserHolidayChecker(unitOfWorkFactory);
            _checkers.Add(new NewYearChecker());
            _checkers.Add(new EpiphanyChecker());
            _checkers.Add(new EasterSecondDayChecker());
            _checkers.Add(new LabourDayChecker());
            _checkers.Add(new ThirdMayChecker());
            _checkers.Add(new AssumptionOfTheBlessedVirginChecker());
            _checkers.Add(new GodsBodyChecker());
            _checkers.Add(new AllSaintsDayChecker());
            _checkers.Add(new IndependentDayChecker());
            _checkers.Add(new IndependentDayExtraDayChecker());
            _checkers.Add(new ChristmasChecker());
            _checkers.Add(new ChristmasSecondDayChecker());
            _checkers.Add(new SundayChecker());
            _checkers.Add(_userHolidayChecker);
        }

        /// <summary>
        /// The outer null test skips the lock once the instance exists, and the inner test stops
        /// two threads that both passed it from each creating one. The factory from the first
        /// successful call is kept; later arguments are ignored.
        /// </summary>
        public static HolidayChecker GetInstance(IUnitOfWorkFactory unitOfWorkFactory)
        {
            if (_instance == null)
            {
                lock (lockingObject)
                {
                    if (_instance == null)
                    {
                        _instance = new HolidayChecker(unitOfWorkFactory);
                    }
                }
            }

            return _instance;
        }

        public void Refresh()
        {
            _checkedDays.Clear();

            _userHolidayChecker.Refresh();
        }

        public bool IsHoliday(DateTime date)
        {
            // The extreme values are never holidays and are never cached.
            if (date == DateTime.MinValue || date == DateTime.MaxValue)
            {
                return false;
            }

            // Two threads can both compute the same date; TryAdd keeps the first result, and the
            // read below returns it.
            if (!_checkedDays.ContainsKey(date))
            {
                _checkedDays.TryAdd(date, CheckDate(date));
            }

            return _checkedDays[date];
        }

        public DateTime FindFirstPreviousWorkingDayFromDate(DateTime date, DayOfWeek? dayOfWeek = null)
        {
            // Steps back a day at a time until the date is a non-holiday weekday and, when
            // dayOfWeek is given, falls on that day. From a Monday with Friday requested it
            // returns the previous Friday, or the Friday a week earlier if that one is a holiday.
            // The time of day is kept.
            while (IsHoliday(date) || date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || (dayOfWeek.HasValue && dayOfWeek.Value != date.DayOfWeek))
            {
                date = date.AddDays(-1);
            }

            return date;
        }

        private bool CheckDate(DateTime day)
        {
            // Stops at the first checker that answers true, so the user checker, added last, is
            // asked only when no built-in rule matches.
            foreach (var checker in _checkers)
            {
                if (checker.IsHoliday(day))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
