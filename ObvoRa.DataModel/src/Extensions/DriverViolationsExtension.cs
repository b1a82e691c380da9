/*
 * Computes the money penalty for driver violations as the sum of a company charge and a driver
 * charge. Each charge comes from a factory that receives the combine-penalties flag.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.ViolationsCharges.Factories;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverViolationsExtension
    {
        public static decimal CalculatePenaltyForViolation(this IDriverViolation violation, bool combinePenalties)
        {
            var companyChargeFactory = new ViolationCompanyChargeFactory(combinePenalties);
            var driverChargeFactory = new ViolationDriverChargeFactory(combinePenalties);

            var companyCharge = companyChargeFactory.CreateCharge(violation).CalculatePenalty();
            var driverCharge = driverChargeFactory.CreateCharge(violation).CalculatePenalty();

            return companyCharge + driverCharge;
        }

        /// <summary>
        /// Both factories are built once and reused for every violation. Each side is summed on its
        /// own and the two totals are then added, so an empty list yields 0.
        /// </summary>
        public static decimal CalculatePenaltyForViolations(this List<IDriverViolation> violations, bool combinePenalties)
        {
            var companyChargeFactory = new ViolationCompanyChargeFactory(combinePenalties);
            var driverChargeFactory = new ViolationDriverChargeFactory(combinePenalties);

            var companyCharge = violations.Sum(x => companyChargeFactory.CreateCharge(x).CalculatePenalty());
            var driverCharge = violations.Sum(x => driverChargeFactory.CreateCharge(x).CalculatePenalty());

            return companyCharge + driverCharge;
        }
    }
}
