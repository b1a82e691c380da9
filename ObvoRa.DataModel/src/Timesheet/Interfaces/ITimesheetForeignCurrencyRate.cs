/*
 * A cloneable rate in a foreign currency, with its formatted text and decimal precision.
 */
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetForeignCurrencyRate : ITimesheetRate, System.ICloneable
    {
        CurrencyCode RateCurrency { get; }

        string Formatted { get; }

        int Precision { get; }
    }
}
