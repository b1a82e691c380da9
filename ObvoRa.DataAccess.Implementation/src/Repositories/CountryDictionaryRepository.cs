/*
 * Repository for CountryDictionaryEntity rows, whose adds are bulk-copied with the logged user's
 * login stamped.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class CountryDictionaryRepository : EntityWithDefaultFieldsRepository<CountryDictionaryEntity>
    {
        public CountryDictionaryRepository(ITachoContext context) : base(context)
        {
        }
    }
}
