/*
 * Holds one netto breakdown row, keyed by TimesheetPartEntityId, with a required CalculatedNetto
 * and nullable tax, insurance, PPK, base and leave-related amounts. It overrides no equality, so
 * two instances compare by reference.
 */
namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The netto (tax, ZUS, PPK) calculation of a timesheet part; shares the part's key.
    /// </summary>
    public class TimesheetNettoAmountComponentEntity
    {
        public int TimesheetPartEntityId { get; set; }
        public decimal CalculatedNetto { get; set; }
        /// <summary>
        /// Each component is a decimal?, so null and zero are different states, and arithmetic on a
        /// null component yields null.
        /// </summary>
        public decimal? TaxBase { get; set; }
        public decimal? TaxRelief { get; set; }
        public decimal? IncomeCosts { get; set; }
        public decimal? DisabilityInsurance { get; set; }
        public decimal? HealthInsurance { get; set; }
        public decimal? MedicalInsurance { get; set; }
        public decimal? PensionInsurance { get; set; }
        public decimal? PitBase { get; set; }
        public decimal? ZusBase { get; set; }
        public decimal? BaseAmountLeavesReduction { get; set; }
        public decimal? SickLeaveBaseAmountModifiedByUser { get; set; }
        public decimal? TaxValue { get; set; }
        public decimal? EmployerPpk { get; set; }
        public decimal? EmployeePpk { get; set; }
    }
}
