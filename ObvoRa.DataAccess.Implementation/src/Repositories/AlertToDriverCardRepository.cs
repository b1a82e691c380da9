/*
 * Internal repository for AlertToDriverCardEntity links, inheriting bulk insert with user stamps
 * and equal-update skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class AlertToDriverCardRepository : EntityWithDefaultFieldsRepository<AlertToDriverCardEntity>
    {
        public AlertToDriverCardRepository(ITachoContext context) : base(context)
        {

        }
    }

}
