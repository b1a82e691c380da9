/*
 * Internal repository for CardFileToDriverCardEntity that relies wholly on the default-fields base
 * for inserts and updates.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class CardFileToDriverCardRepository : EntityWithDefaultFieldsRepository<CardFileToDriverCardEntity>
    {
        public CardFileToDriverCardRepository(ITachoContext context) : base(context)
        {

        }
    }

}
