/*
 * Flat charge of 100 with symbol "7.12" and BPN weight that never reads Violation. The driver
 * factory uses it for all three MissingData violation types.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class StartEndPlaceViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "7.12";
        public ViolationWeights ViolationWeight => ViolationWeights.BPN;

        public decimal CalculatePenalty()
        {
            return 100.0m;
        }
    }
}
