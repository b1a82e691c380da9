/*
 * Charges a flat 100 whose symbol follows the start-time boundary: 7.14 from
 * FirstAmountsChangeDate on, and 13.16. before it. The weight is None in every case.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartTimeMismatchViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get
            {
                // The comparison is inclusive, so a violation starting exactly on
                // FirstAmountsChangeDate already gets 7.14. Unlike the symbol, the weight does not
                // depend on this date.
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                {
                    return "7.14";
                }

                return "13.16.";
            }
        }

        public ViolationWeights ViolationWeight
        {
            get
            {
                return ViolationWeights.None;
            }
        }

        public decimal CalculatePenalty()
        {
            return 100.0M;
        }
    }
}
