/*
 * Charges a flat 50, with the symbol and weight set by the violation's start time. From
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate onward the charge is 7.11 with weight BPN.
 * Before that date it is 13.15. with weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartStartDateViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get
            {
                // A start time equal to FirstAmountsChangeDate already selects 7.11.
                // ViolationWeight repeats this exact comparison, so symbol and weight always agree
                // on the period.
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                {
                    return "7.11";
                }

                return "13.15.";
            }
        }

        public ViolationWeights ViolationWeight
        {
            get
            {
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                {
                    return ViolationWeights.BPN;
                }

                return ViolationWeights.None;
            }
        }

        public decimal CalculatePenalty()
        {
            // The amount does not vary with the violation's size or start time.
            return 50.0M;
        }
    }
}
