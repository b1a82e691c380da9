/*
 * Company charge factory that registers one charge class for two daily-working-time violation
 * types, passing FirstAmountsChangeDate as the date argument of each registration. Each lambda
 * captures the driver and model creator and builds a new charge object whenever it is invoked. The
 * combine-penalties flag goes to the base class.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.ViolationsCharges.CompanyCharges;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.Factories
{
    public class DriverRelatedViolationCompanyChargeFactory : ViolationCompanyChargeFactory
    {
        public DriverRelatedViolationCompanyChargeFactory(Driver driver, bool combinePenalties, IModelCreator modelCreator) : base(combinePenalties)
        {
            Register(typeof(DailyWorkingTimeWithTooShortBreak), () => new DailyWorkingTimeWithoutBreakAfterFirstChangeViolationCompanyCharge(driver, modelCreator), ViolationAmountsChangesHistory.FirstAmountsChangeDate);
            Register(typeof(DailyWorkingTimeWithoutBreakViolation), () => new DailyWorkingTimeWithoutBreakAfterFirstChangeViolationCompanyCharge(driver, modelCreator), ViolationAmountsChangesHistory.FirstAmountsChangeDate);
        }
    }
}
