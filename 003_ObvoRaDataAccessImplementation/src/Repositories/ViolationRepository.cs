using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for ViolationEntity. All behaviour comes from EntityWithDefaultFieldsRepository.
    /// </summary>
    public class ViolationRepository : EntityWithDefaultFieldsRepository<ViolationEntity>
    {
        public ViolationRepository(ITachoContext context) : base(context)
        {
        }
    }
}
