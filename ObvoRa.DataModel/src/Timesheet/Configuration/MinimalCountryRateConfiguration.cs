/*
 * Finds the rate entry in force on a date, meaning the one with the latest DateFrom that is not
 * after it. ExistsValueForDate also answers false for dates before CalculationStartDate.
 * GetValueForDate ignores that start date and hands back the result of Clone instead of the stored
 * entry.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalCountryRateConfiguration : MinimalCountryRateConfigurationBase
    {
        public List<MinimalCountryRateConfigurationValue> Values { get; set; }

        public bool ExistsValueForDate (DateTime date)
        {
            if (CalculationStartDate.HasValue)
            {
                if (CalculationStartDate.Value > date)
                {
                    return false;
                }
            }

            // Example: for entries starting on day 1 and day 10, asking about day 5 picks the
            // day-1 entry. Asking about day 0 finds nothing.
            return Values.OrderByDescending(x => x.DateFrom).FirstOrDefault(x => x.DateFrom <= date) != null;
        }

        public MinimalCountryRateConfigurationValue GetValueForDate(DateTime date)
        {
            var result = Values.OrderByDescending(x => x.DateFrom).FirstOrDefault(x => x.DateFrom <= date);
            
            if (result == null)
            {
                return null;
            }

            return (MinimalCountryRateConfigurationValue)result.Clone();
        }
    }
}
