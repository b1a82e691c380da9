/*
 * Binds DriverContractTemplateEntity to EntityWithDefaultFieldsRepository and only passes the
 * context to the base class.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverContractTemplateRepository : EntityWithDefaultFieldsRepository<DriverContractTemplateEntity>
    {
        public DriverContractTemplateRepository(ITachoContext context) : base(context)
        {
        }
    }
}
