using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.Factories
{
    /// <summary>
    /// Picks a charge per violation by exact runtime type and the violation's start time;
    /// subclasses fill the table through Register in their constructor.
    /// </summary>
    public class ViolationChargeBaseFactory : IViolationChargeFactory
    {
        private readonly bool _combinePenalties;
        protected Dictionary<Type, List<ChargeCalculator>> registeredCreators = new Dictionary<Type, List<ChargeCalculator>>();

        protected ViolationChargeBaseFactory(bool combinePenalties)
        {
            _combinePenalties = combinePenalties;
        }

        /// <summary>
        /// Register creator function with type of violation to be registered and function result of this registration, 
        /// used to calculate penalty for violation
        /// </summary>
        /// <param name="violationType">Type of violation to user</param>
        protected void Register(Type violationType,
                                Func<IViolationCharge> chargeCreator,
                                DateTime startFrom = default(DateTime))
        {
            // Several entries per type are allowed, one per start date; registration order does
            // not decide which one applies.
            // Without a start date the entry applies from the start.
            if (!registeredCreators.ContainsKey(violationType))
            {
                registeredCreators[violationType] = new List<ChargeCalculator>();
            }

            registeredCreators[violationType].Add(new ChargeCalculator
            {
                ValidFrom = startFrom,
                ChargeFunction = chargeCreator
            });
        }

        public IViolationCharge CreateCharge(IDriverViolation violation)
        {
            //Use registered function to calculate penalty amount for violation
            IViolationCharge charge = null;
            // Lookup uses the exact runtime type, so a violation subclass does not match an entry
            // registered for its base type. A null violation throws here.
            if (registeredCreators.ContainsKey(violation.GetType()))
            {
                // take the highest valid item.
                var chargeFunction = registeredCreators[violation.GetType()].OrderByDescending(x => x.ValidFrom)
                    .FirstOrDefault(x => x.ValidFrom <= violation.ViolationStartTime);

                // No entry in force yet, or a creator returning null, leaves charge null and falls
                // through to the default charge.
                charge = chargeFunction?.ChargeFunction?.Invoke();
            }

            if (charge == null)
            {
                charge = new DefaultViolationCharge();
            }

            // Set after creation, so these always override whatever the creator put on the charge.
            charge.Violation = violation;
            charge.CombinePenalties = _combinePenalties;
            return charge;
        }

        /// <summary>
        /// Helper class to store charge functions and valid dates for the charges
        /// </summary>
        protected class ChargeCalculator
        {
            public DateTime ValidFrom { get; set; }

            public Func<IViolationCharge> ChargeFunction { get; set; }
        }
    }
}
