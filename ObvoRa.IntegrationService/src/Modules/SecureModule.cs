/*
 * Base module whose constructor registers the authentication hook, so every derived module rejects
 * unauthenticated requests before its routes run.
 */
using Nancy;
using ObvoRa.DataAccess;
using ObvoRa.IntegrationService.Extensions;

namespace ObvoRa.IntegrationService.Modules
{
    public class SecureModule : BaseModule
    {
        public SecureModule(IAdministrationUnitOfWorkFactory adminUnitOfWorkFactory) : base(adminUnitOfWorkFactory)
        {
            this.RequiresUserAuthentication();
        }
    }
}
