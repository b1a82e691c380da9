/*
 * Declares a yes/no setting with a false default, supplying only its configuration name and
 * leaving the choice list and parsing to the base.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowConfirmedAmountsOnBusinessTripConfiguration : YesNoDictionaryConfiguration
    {
        public ShowConfirmedAmountsOnBusinessTripConfiguration(IUnitOfWorkFactory unitOfWorkFactory) :
            base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowConfirmedAmountsOnBusinessTripConfiguration");

        public override bool DefaultValue => false;
    }
}
