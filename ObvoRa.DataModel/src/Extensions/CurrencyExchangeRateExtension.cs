/*
 * Maps currency exchange rates between the stored entity and the business object. Toward the
 * entity, the related currency is linked only by its id. Converting back requires the entity's
 * Currency navigation property to be loaded, because it reads both the currency object and its
 * code.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Currencies;

namespace ObvoRa.DataModel.Extensions
{
    public static class CurrencyExchangeRateExtension
    {
        public static CurrencyExchangeRateEntity ConvertToEntity(this CurrencyExchangeRate currency)
        {
            var result = new CurrencyExchangeRateEntity
            {
                CurrencyExchangeRateEntityId = currency.Id,
                Converter = currency.Converter,
                CurrencyDate = currency.CurrencyDate,
                CurrencyRate = currency.StoredCurrencyRate,
                AddedManually = currency.AddedManually,
                ExchangeRateSource = currency.ExchangeRateSource,
                TableNumber = currency.TableNumber
                
            };
            // The entity keeps only CurrencyId and has its Currency navigation set to null. A rate
            // without a currency leaves CurrencyId at its default value.
            if (currency.Currency != null)
            {
                result.CurrencyId = currency.Currency.Id;
                result.Currency = null;
            }

            return result;
        }

        /// <summary>
        /// The business StoredCurrencyRate maps to the entity's CurrencyRate. CurrencyCodeString is
        /// copied from the loaded currency so the code is available without going through the
        /// currency object.
        /// </summary>
        public static CurrencyExchangeRate ConvertToBusinessObject(this CurrencyExchangeRateEntity entity)
        {
            return new CurrencyExchangeRate
            {
                Id = entity.CurrencyExchangeRateEntityId,
                Converter = entity.Converter,
                Currency = entity.Currency.ConvertToCurrencyObject(),
                CurrencyCodeString = entity.Currency.CurrencyCode,
                CurrencyDate = entity.CurrencyDate,
                StoredCurrencyRate = entity.CurrencyRate,
                AddedManually = entity.AddedManually,
                ExchangeRateSource = entity.ExchangeRateSource,
                TableNumber = entity.TableNumber
            };
        }
    }
}
