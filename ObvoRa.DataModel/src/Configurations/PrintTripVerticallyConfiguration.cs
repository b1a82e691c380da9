/*
 * Declares a yes/no setting that defaults to true and leaves parsing and the offered values to
 * YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class PrintTripVerticallyConfiguration : YesNoDictionaryConfiguration
    {
        public PrintTripVerticallyConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PrintTripVerticallyConfiguration");


        public override bool DefaultValue => true;
    }
}
