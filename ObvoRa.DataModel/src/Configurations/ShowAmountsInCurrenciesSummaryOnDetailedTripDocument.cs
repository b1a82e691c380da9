/*
 * Declares a yes/no setting that defaults to false; this class and its configuration name both
 * lack the Configuration suffix, and the rest is inherited.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowAmountsInCurrenciesSummaryOnDetailedTripDocument : YesNoDictionaryConfiguration
    {
        public ShowAmountsInCurrenciesSummaryOnDetailedTripDocument(IUnitOfWorkFactory unitOfWorkFactory) :
            base(unitOfWorkFactory)
        {
        }

        public override bool DefaultValue => false;
        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowAmountsInCurrenciesSummaryOnDetailedTripDocument");
    }
}
