/*
 * Despite its name, stores CurrencyExchangeRateEntity rows, with the default-fields bulk insert
 * and equal-update skip.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation.Repositories
{
    public class CurrencyRepository : EntityWithDefaultFieldsRepository<CurrencyExchangeRateEntity>
    {
        public CurrencyRepository(ITachoContext context) : base(context)
        {

        }
    }
}
