/*
 * Maps countries between the data-access entity and the dictionary model in both directions,
 * copying the same seven scalar fields each way. The currency is handled differently in each
 * direction: toward the entity only its key is carried, while toward the model the whole currency
 * entity is converted through the currency extension.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Extensions
{
    public static class CountryDictionaryExtension
    {
        public static CountryDictionaryEntity ConvertToEntity(this Country country)
        {
            var entity = new CountryDictionaryEntity()
            {
                CountryDictionaryEntityId = country.Id,
                CountryName = country.Name,
                CountryCode = country.Code,
                Alias = country.Alias,
                NationId = country.NationId,
                Homeland = country.Homeland,
                IsPriorityCountry = country.IsPriorityCountry
            };
            if (country.Currency != null)
            {
                entity.CurrencyId = country.Currency.Id;
                // The currency object is cleared after its key is copied, so the entity refers to
                // its currency by CurrencyId alone. With no currency, CurrencyId keeps its
                // default.
                entity.Currency = null;
            }

            return entity;
        }

        public static Country ConvertToCountryObject(this CountryDictionaryEntity entity)
        {
            var country = new Country
            {
                IsNotifying = false,
                Id = entity.CountryDictionaryEntityId,
                Name = entity.CountryName,
                Code = entity.CountryCode,
                Alias = entity.Alias,
                Homeland = entity.Homeland,
                NationId = entity.NationId,
                IsPriorityCountry = entity.IsPriorityCountry
            };
            if (entity.Currency != null)
            {
                country.Currency = entity.Currency.ConvertToCurrencyObject();
            }

            // IsNotifying is switched on only after the currency is attached.
            country.IsNotifying = true;
            return country;
        }
    }
}
