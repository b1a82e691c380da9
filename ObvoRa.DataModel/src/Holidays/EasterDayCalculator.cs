/*
 * Computes the Gregorian Easter Sunday for a year and caches it per year in a static dictionary
 * shared by all instances, so the holiday checkers that create new calculators still reuse one
 * result.
 */
using System;
using System.Collections.Concurrent;
using ObvoRa.DataModel.Holidays.Interfaces;

namespace ObvoRa.DataModel.Holidays
{
    public class EasterDayCalculator
    {
        private static ConcurrentDictionary<int, DateTime> _easterDateForYear = new ConcurrentDictionary<int, DateTime>();

        public DateTime GetEasterDateForYear(int year)
        {
            // If two threads race here both compute the date, but TryAdd keeps the first and both
            // values are equal.
            if (!_easterDateForYear.ContainsKey(year))
            {
                _easterDateForYear.TryAdd(year, CalcualteEasterDay(year));
            }

            return _easterDateForYear[year];
        }

        /// <summary>
        /// Pure integer arithmetic giving month p (3 or 4) and day o; e.g. 2024 yields g=4, l=5,
        /// n=0, so (4+5+114)=123 gives o=31, p=3: 31 March.
        /// </summary>
        private DateTime CalcualteEasterDay(int year)
        {
            int a = year % 19;
            int b = year / 100;
            int q = year % 100;
            int c = b / 4;

            int d = b % 4;
            int e = (b + 8) / 25;
            int f = (b - e + 1) / 3;
            int g = (19 * a + b - c - f + 15) % 30;
            int i = q / 4;

            int j = q % 4;
            int l = (32 + 2 * d + 2 * i - g - j) % 7;
            int n = (a + 11 * g + 22 * l) / 451;
            int o = (g + l - 7 * n + 114) % 31 + 1;
            int p = (g + l - 7 * n + 114) / 31;
            return new DateTime(year, p, o);
        }
    }
}
