/*
 * Declares a per-user yes/no setting with a default of false. It is written through
 * ConfigurationStorageProviderWithSafeSet.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class CreateBackupOnNewVersionConfiguration : YesNoDictionaryConfigurationBase
    {
        private readonly ILoggedUserContext _userContext;

        public CreateBackupOnNewVersionConfiguration(IUnitOfWorkFactory unitOfWorkFactory, ILoggedUserContext userContext)
            : base(new ConfigurationStorageProviderWithSafeSet(unitOfWorkFactory))
        {
            _userContext = userContext;
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                // The key is rebuilt on every access from the current login. For example, the
                // login "admin" gives "CreateBackupOnNewVersionConfiguration_admin".
                return new ConfigurationName("CreateBackupOnNewVersionConfiguration_" + _userContext.GetLoggedUserLogin());
            }
        }

        public override bool DefaultValue
        {
            get
            {
                return false;
            }
        }
    }
}
