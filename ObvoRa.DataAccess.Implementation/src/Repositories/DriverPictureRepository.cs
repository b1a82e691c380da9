/*
 * Repository for DriverPictureEntity, whose adds go through a bulk copy that fires insert
 * triggers.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class DriverPictureRepository : EntityWithDefaultFieldsRepository<DriverPictureEntity>
    {
        public DriverPictureRepository(ITachoContext context) : base(context)
        {
        }
    }
}
