/*
 * Has the same marker choices and empty default as the second extra mouse button setting, but is
 * read and written under its own storage key.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripMiddleMouseButtonConfiguration : TripSecondMouseExtraButtonConfiguration
    {
        public TripMiddleMouseButtonConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        { }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripMiddleMouseButtonConfiguration");
    }
}
