/*
 * Fixes the accommodation country source at Delegation. Value always returns it and ignores
 * writes, while the inherited key and label list stay unchanged.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripAccomodationCountrySourceOnlyDelegationConfiguration : TripAccomodationCountrySourceConfiguration
    {
        public TripAccomodationCountrySourceOnlyDelegationConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override CountrySource Value
        {
            get { return CountrySource.Delegation; }
            // Assignments have no effect, so code that sets Value and reads it back still sees
            // Delegation.
            set { }
        }
        public override CountrySource DefaultValue => CountrySource.Delegation;
    }
}
