/*
 * Internal repository for CurrencyDictionaryEntity that uses the default-fields base for bulk
 * inserts and equal-update skipping.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    class CurrencyDictionaryRepository : EntityWithDefaultFieldsRepository<CurrencyDictionaryEntity>
    {
        public CurrencyDictionaryRepository(ITachoContext context) : base(context)
        {
        }
    }
}
