/*
 * Holds one set of net pay results per timesheet part: the net amount, PPK contributions on both
 * sides, tax and income cost figures, health, pension, disability and medical insurance, and the
 * social insurance and income tax bases. Clear zeroes the listed totals for reuse, and Clone
 * yields an independent copy.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetNettoAmountComponent
    {
        public decimal NettoAmount { get; set; }
        public decimal EmployerPpk { get; set; }
        public decimal EmployeePpk { get; set; }
        public decimal TaxBase { get; set; }
        public decimal IncomeCosts { get; set; }
        public decimal TaxValue { get; set; }
        public decimal TaxRelief { get; set; }
        public decimal HealthInsurance { get; set; }
        public decimal ZusBase { get; set; }
        public decimal PitBase { get; set; }
        public decimal SickLeaveBaseAmountModifiedByUser { get; set; }
        public decimal BaseAmountLeavesReduction { get; set; }

        public decimal PensionInsurance { get; set; }
        public decimal DisabilityInsurance { get; set; }
        public decimal MedicalInsurance { get; set; }

        /// <summary>
        /// Resets the listed amounts to zero so the same instance can be filled again.
        /// </summary>
        public void Clear()
        {
            NettoAmount = 0.0M;
            EmployerPpk = 0.0M;
            EmployeePpk = 0.0M;
            TaxBase = 0.0M;
            IncomeCosts = 0.0M;
            TaxValue = 0.0M;
            TaxRelief = 0.0M;
            HealthInsurance = 0.0M;
            ZusBase = 0.0M;
            PitBase = 0.0M;
            PensionInsurance = 0.0M;
            DisabilityInsurance = 0.0M;
            MedicalInsurance = 0.0M;
        }

        /// <summary>
        /// Shallow copy via MemberwiseClone; every property is a decimal, so the copy shares no
        /// state with the source.
        /// </summary>
        public TimesheetNettoAmountComponent Clone()
        {
            return (TimesheetNettoAmountComponent)MemberwiseClone();
        }
    }
}
