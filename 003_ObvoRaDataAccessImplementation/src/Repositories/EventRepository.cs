using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Infrastructure;
using ObvoRa.DataAccess.Repositories;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    /// <summary>
    /// Repository for EventEntity. All behaviour comes from EntityWithDefaultFieldsRepository.
    /// </summary>
    public class EventRepository : EntityWithDefaultFieldsRepository<EventEntity>
    {
        public EventRepository(ITachoContext context) : base(context)
        {
        }
    }
}
