/*
 * Repository for ForeignWorkDeclarationEntity, whose adds are bulk-copied with the logged user's
 * login stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class ForeignWorkDeclarationRepository : EntityWithDefaultFieldsRepository<ForeignWorkDeclarationEntity> { 
        public ForeignWorkDeclarationRepository(ITachoContext context) : base(context) { 
        } 
    }
}
