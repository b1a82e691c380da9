/*
 * Repository for DriverDocumentEntity, inheriting the default-fields bulk insert and the check
 * that skips equal updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverDocumentRepository : EntityWithDefaultFieldsRepository<DriverDocumentEntity>
    {
        public DriverDocumentRepository(ITachoContext context) : base(context)
        {
        }
    }
}
