/*
 * Charges a flat DefaultPenaltyAmount of 100, with the symbol and weight set by the violation's
 * start time. From ViolationAmountsChangesHistory.FirstAmountsChangeDate onward the charge is 7.3
 * with weight BPN. Before that date it is 13.3. with weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartSwitchViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 100.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get
            {
                // The boundary is inclusive, so a start exactly on FirstAmountsChangeDate gives
                // 7.3. ViolationWeight uses the same comparison, so symbol and weight change
                // together.
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                {
                    return "7.3";
                }

                return "13.3.";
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
            // The same 100 is returned before and after the change date and for any violation
            // size.
            return DefaultPenaltyAmount;
        }
    }
}
