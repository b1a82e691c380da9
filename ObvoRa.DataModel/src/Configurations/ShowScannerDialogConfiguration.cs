/*
 * Declares a yes/no setting defaulting to false, supplying only the configuration name and
 * inheriting the rest from YesNoDictionaryConfiguration.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowScannerDialogConfiguration : YesNoDictionaryConfiguration
    {
        public ShowScannerDialogConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }
        
        public override ConfigurationName ConfigurationName => new ConfigurationName("ShowScannerDialogConfiguration");
        
        public override bool DefaultValue => false;
    }
}
