/*
 * Picks the value in force on a date: the entry with the latest RateDate not after that date. With
 * entries on 1 January and 1 July, a date of 15 March gives the 1 January entry. Returns null when
 * Values is null, empty or holds only later dates.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalPolishHourRateConfiguration : PropertyChangedBase
    {
        public long ConfigurationId { get; set; }

        public List<MinimalPolishRateConfigurationValue> Values { get; set; }

        public MinimalPolishRateConfigurationValue TryGetValueForDate(System.DateTime date)
        {
            if (Values == null || !Values.Any())
            {
                return null;
            }

            return Values.OrderByDescending(x => x.RateDate).FirstOrDefault(x => x.RateDate <= date);
        }
    }
}
