/*
 * Charges a flat 50, with the symbol and weight set by the violation's start time. From
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate onward the charge is 7.11 with weight BPN.
 * Before that date it is 13.15. with weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;


namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartRegistrationNumberViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get
            {
                // The comparison is inclusive, so a start exactly on the change date already
                // counts as the newer period. ViolationWeight uses the same test, so symbol and
                // weight change together.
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
            // The amount is the same regardless of the violation's size or start time.
            return 50.0M;
        }
    }
}
