/*
 * Holds dated minimal-rate values plus a notifying DontReduceBelowMinimalRate flag.
 * TryGetValueForDate returns the entry with the latest RateDate on or before the given date.
 */
using System.Linq;
using System.Collections.Generic;
using Caliburn.Micro;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalPolishRateConfiguration : PropertyChangedBase
    {
        public long ConfigurationId { get; set; }

        public bool DontReduceBelowMinimalRate
        {
            get => _dontReduceBelowMinimalRate;
            set
            {
                _dontReduceBelowMinimalRate = value;
                NotifyOfPropertyChange(() => DontReduceBelowMinimalRate);
            }
        }

        public List<MinimalPolishRateConfigurationValue> Values { get; set; }

        public MinimalPolishRateConfigurationValue TryGetValueForDate(System.DateTime date)
        {
            if (Values == null || !Values.Any())
            {
                // With no values at all, a zero-rate entry dated ToMonthFirstDay of the date is
                // returned instead of null. When values exist but all are later than the date, the
                // lookup below still yields null.
                return new MinimalPolishRateConfigurationValue()
                {
                    RateDate = date.ToMonthFirstDay(),
                    RateValue = 0.0m
                };
            }

            var matched = Values.OrderByDescending(x => x.RateDate).FirstOrDefault(x => x.RateDate <= date);

            return matched;

        }
        
        private bool _dontReduceBelowMinimalRate;
    }
}
