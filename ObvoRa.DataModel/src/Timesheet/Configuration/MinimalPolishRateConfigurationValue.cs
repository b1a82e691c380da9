/*
 * Stores one dated rate value with change notification. The RateDate setter returns early and
 * raises nothing when the date is unchanged, while RateValue notifies on every assignment.
 */
using System;
using System.Linq.Expressions;
using ObvoRa.DataModel.Validation;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalPolishRateConfigurationValue : ModelErrorInfoBase
    {
        public long ConfigurationValueId { get; set; }

        public DateTime RateDate
        {
            get => _rateDate;
            set
            {
                // Skipping equal assignments means setting the same date again raises no
                // notification.
                if (_rateDate == value)
                {
                    return;
                }

                _rateDate = value;
                NotifyOfPropertyChange(() => RateDate);
            }
        }

        public decimal RateValue
        {
            get => _rateValue;
            set
            {
                _rateValue = value;
                NotifyOfPropertyChange(() => RateValue);
            }
        }

        private DateTime _rateDate;
        private decimal _rateValue;
    }
}
