/*
 * Internal repository for GpsDataEntity that takes all of its behaviour from the default-fields
 * base, including the trigger-firing bulk insert with user stamps.
 */
using ObvoRa.DataAccess.Entities;
using System.Data.Entity.Core.EntityClient;
using EntityFramework.BulkInsert.Providers;
using System.Data.SqlClient;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class GpsDataRepository : EntityWithDefaultFieldsRepository<GpsDataEntity>
    {
        public GpsDataRepository(ITachoContext context) : base(context)
        {

        }
    }
}
