/*
 * Describes one salary amount piece produced by a single timesheet event, with its type,
 * calculation unit, duration, amount, display text and sort position.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// Amount Component of salary components from single event
    /// </summary>
    public interface ITimesheetAmountComponent
    {
        string EventName { get;}

        TimesheetAmountComponentType AmountComponentType { get; }

        TimesheetAmountCalculationUnitType CalculationUnit { get; }

        /// <summary>
        /// Duration is the only settable member, so callers can adjust it after the component
        /// exists.
        /// </summary>
        System.TimeSpan Duration { get; set; }

        decimal Amount { get; }

        string AmountToDisplay { get; }

        int OrderIndex { get; }
    }
}
