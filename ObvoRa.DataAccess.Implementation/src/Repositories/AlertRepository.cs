/*
 * Internal repository for AlertEntity that uses the default-fields bulk insert and update check.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class AlertRepository : EntityWithDefaultFieldsRepository<AlertEntity>
    {
        public AlertRepository(ITachoContext context) : base(context)
        {

        }
    }

}
