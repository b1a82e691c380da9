using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationsCharges.Interfaces
{
    /// <summary>
    /// Describes class able to create instances of  <see cref="IViolationCharge"/>
    /// </summary>
    internal interface IViolationChargeFactory
    {
        /// <summary>
        /// Creates charge for given <see cref="IDriverViolation"/>
        /// </summary>
        /// <param name="violation">Violation for wich charge should be created</param>
        IViolationCharge CreateCharge(IDriverViolation violation);
    }
}
