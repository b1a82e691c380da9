/*
 * Repository for DriverFranceDocumentEntity, whose adds are bulk-copied with the logged user's
 * login written to both audit fields.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverFranceDocumentRepository : EntityWithDefaultFieldsRepository<DriverFranceDocumentEntity>
    {
        public DriverFranceDocumentRepository(ITachoContext context) : base(context)
        {
        }
    }
}
