/*
 * A yes/no setting stored through the regular configuration provider under its own key. It
 * overrides the inherited false default, so it reads as true until changed.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class GITDguidelinesConfiguration : YesNoDictionaryConfiguration
    {
        public GITDguidelinesConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory) { }

        public override ConfigurationName ConfigurationName => new ConfigurationName("GITDguidelinesConfiguration");

        public override bool DefaultValue => true;
    }
}
