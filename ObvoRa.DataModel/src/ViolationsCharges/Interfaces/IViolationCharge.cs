using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationsCharges.Interfaces
{
    /// <summary>
    /// Violation penalty calculator
    /// </summary>
    public interface IViolationCharge
    {
        /// <summary>
        /// Affilated violation
        /// </summary>
        IDriverViolation Violation { get; set; }

        /// <summary>
        /// Returns association symbol
        /// </summary>
        string ChargeSymbol { get; }

        /// <summary>
        /// Returns association weight
        /// </summary>
        ViolationWeights ViolationWeight { get; }

        /// <summary>
        /// Tells whether this penalty is combined with others.
        /// </summary>
        bool CombinePenalties { get; set; }

        /// <summary>
        /// Calculate penalty for infringement
        /// </summary>
        decimal CalculatePenalty();
    }
}
