/*
 * Binds EventEntity to EntityWithDefaultFieldsRepository and only passes the context to the base.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class EventRepository : EntityWithDefaultFieldsRepository<EventEntity>
    {
        public EventRepository(ITachoContext context) : base(context)
        {
        }
    }
}
