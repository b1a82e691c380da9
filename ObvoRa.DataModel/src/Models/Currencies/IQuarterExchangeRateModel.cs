using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Models.Currencies
{
    /// <summary>
    /// Quarterly exchange rates for tax calculation.
    /// </summary>
    public interface IQuarterExchangeRateModel {
        /// <summary>
        /// configuration property for checking whether out of date exchange rates are allowed or not
        /// </summary>
        bool AllowOutOfDateExchangeRates { get; set; }

        /// <summary>
        /// Return last quarter exchange rates - needed for tax calculator model
        /// </summary>
        decimal GetQuarterExchangeRate(DateTime dayInQuarter, CurrencyCode currency);

        /// <summary>
        /// Check if for current period exchange rates for selected dates are available, dates have to come from one quarter
        /// </summary>
        bool CheckQuarterExchangeRateForDates(List<DateTime> dates);
    }
}
