/*
 * Declares a yes/no setting that defaults to false; only the configuration name and default are
 * given here, and everything else comes from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowAmountToConfirmInEurForDetaildTripPrintConfiguration : YesNoDictionaryConfiguration
    {
        public ShowAmountToConfirmInEurForDetaildTripPrintConfiguration(IUnitOfWorkFactory unitOfWorkFactory) :
            base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => false;
        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowAmountToConfirmInEurForDetaildTripPrintConfiguration");
    }
}
