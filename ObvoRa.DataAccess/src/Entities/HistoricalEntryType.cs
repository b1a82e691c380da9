using System.ComponentModel.DataAnnotations;
namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Members carry implicit values from 0 in declaration order, so new kinds belong at the end;
    /// moving one changes the number of every later kind.
    /// </summary>
    public enum HistoricalEntryType
    {

        /// <summary>
        /// City
        /// </summary>
        City,
        /// <summary>
        /// Invoice name
        /// </summary>
        InvoiceName,
        /// <summary>
        /// Additional bonus
        /// </summary>
        AdditionalBonus,
        /// <summary>
        /// Day note
        /// </summary>
        DayNote,
        /// <summary>
        /// Loan name
        /// </summary>
        LoanName,
        
    }
}
