/*
 * Charges a flat 50, with the symbol and weight set by the violation's start time. From
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate onward the charge is 7.11 with weight BPN.
 * Before that date it is 13.15. with weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartEndDateViolationDriverCharge : IViolationCharge
    {

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get
            {
                // The boundary is inclusive, so a violation starting exactly on
                // FirstAmountsChangeDate already gets the newer symbol. ViolationWeight applies
                // the same test, so symbol and weight always switch together.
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
            // The amount depends on neither the violation's size nor its start time.
            return 50.0M;
        }
    }
}
