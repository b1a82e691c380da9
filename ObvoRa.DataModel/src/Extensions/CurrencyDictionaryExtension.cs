/*
 * Converts currency records between the dictionary entity and the CurrencyCode model, copying the
 * ID, code, name, display priority and exchangeable flag in both directions.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class CurrencyDictionaryExtension
    {
        public static CurrencyDictionaryEntity ConvertToEntity(this CurrencyCode currencyCode)
        {
            var result = new CurrencyDictionaryEntity
            {
                CurrencyDictionaryEntityId = currencyCode.Id,
                CurrencyCode = currencyCode.Code,
                CurrencyName = currencyCode.Name,
                DisplayOrderPriority = currencyCode.DisplayOrderPriority,
                IsExchangeable = currencyCode.IsExchangeable
            };
            return result;
        }

        /// <summary>
        /// The country conversion also calls this to fill Country.Currency, so a change here alters
        /// the currencies of loaded countries too.
        /// </summary>
        public static CurrencyCode ConvertToCurrencyObject(this CurrencyDictionaryEntity entity)
        {
            var currency = new CurrencyCode
            {
                IsNotifying = false,
                Id = entity.CurrencyDictionaryEntityId,
                Name = entity.CurrencyName,
                Code = entity.CurrencyCode,
                DisplayOrderPriority = entity.DisplayOrderPriority,
                IsExchangeable = entity.IsExchangeable
            };
            // IsNotifying is false while the initializer fills every field and is turned on only
            // once the object is complete.
            currency.IsNotifying = true;
            return currency;
        }
    }
}
