/*
 * Repository for CardFileEntity, whose adds go through one bulk copy with CreatedBy and ModifiedBy
 * stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class CardFileRepository : EntityWithDefaultFieldsRepository<CardFileEntity>
    {
        public CardFileRepository(ITachoContext context) : base(context)
        {

        }
    }
}
