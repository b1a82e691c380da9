/*
 * Reuses TripSecondMouseExtraButtonConfiguration with only its own storage key, so both share all
 * behavior but are saved separately.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripFirstMouseExtraButtonConfiguration : TripSecondMouseExtraButtonConfiguration
    {
        public TripFirstMouseExtraButtonConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripFirstMouseExtraButtonConfiguration");
    }
}
