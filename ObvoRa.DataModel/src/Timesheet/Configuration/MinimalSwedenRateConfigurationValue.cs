/*
 * Holds a Swedish minimal-rate entry tied to a band of driver service years. CheckWorkYears turns
 * an integer count of years into a band and tests it against this entry's DriverYears.
 * DefaultDriverYears is None, the band the generic configuration uses as its fallback when no band
 * matches.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using System;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalSwedenRateConfigurationValue : MinimalCountryRateConfigurationValue, IMinimalRateWithDriverYearsConfigurationValue<SwedenDriverWorkYearsPeriods>
    {
        private SwedenDriverWorkYearsPeriods _driverYears;

        public SwedenDriverWorkYearsPeriods DriverYears 
        {
            get => _driverYears; 
            set 
            {
                _driverYears = value;
                NotifyOfPropertyChange(() => DriverYears);
            }
        }
        public SwedenDriverWorkYearsPeriods DefaultDriverYears => SwedenDriverWorkYearsPeriods.None;

        public bool CheckWorkYears(int driverWorkYears)
        {
            return ConvertYearsToEnum(driverWorkYears).Contains(DriverYears);
        }

        /// <summary>
        /// Always yields exactly one band, since the branches cover every integer. Examples: 1 or a
        /// negative count gives Below2, 2–3 gives Above2, 4–5 gives Above4, and 6 or more gives
        /// Above6. None is never produced, so an entry banded None never passes CheckWorkYears.
        /// </summary>
        private List<SwedenDriverWorkYearsPeriods> ConvertYearsToEnum(int driverYears)
        {
            var result = new List<SwedenDriverWorkYearsPeriods>();

            if (driverYears < 2)
			{
                result.Add(SwedenDriverWorkYearsPeriods.Below2);
            }
            else if (driverYears >= 6)
            {
                result.Add(SwedenDriverWorkYearsPeriods.Above6);
            }
            else if (driverYears >= 4)
            {
                result.Add(SwedenDriverWorkYearsPeriods.Above4);
            }
            else if (driverYears >= 2)
            {
                result.Add(SwedenDriverWorkYearsPeriods.Above2);
            }

            return result;
        }
    }
}
