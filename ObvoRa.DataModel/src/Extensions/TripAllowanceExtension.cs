/*
 * Converts trip allowance configurations, meaning date ranges with rates and the currency of each
 * rate, between the business object and the entity. To the entity, each currency and the country
 * are reduced to an id and their navigation properties are nulled. From the entity, each one is
 * rebuilt only when its navigation object was loaded. The sanitarity currency is the one case with
 * extra handling: a negative id becomes a null key.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>Defines the <see cref="TripAllowanceExtension" /> class.</summary>
    public static class TripAllowanceExtension
    {
        /// <summary>Converts to entity.</summary>
        /// <param name="tripAllowanceConfiguration">tripAllowanceConfiguration.</param>
        /// <returns></returns>
        public static TripAllowanceEntity ConvertToEntity(this Containers.Trips.TripAllowanceConfiguration tripAllowanceConfiguration)
        {
            // The four rates and the date range are copied unchanged, and no check relates
            // DateFrom to DateTo.
            var entity = new TripAllowanceEntity
            {
                TripAllowanceEntityId = tripAllowanceConfiguration.Id,
                DateFrom = tripAllowanceConfiguration.DateFrom,
                DateTo = tripAllowanceConfiguration.DateTo,
                AllowanceRate = tripAllowanceConfiguration.AllowanceRate,
                AllowanceAccomodationRate = tripAllowanceConfiguration.AllowanceAccomodationRate,
                AllowanceHotelLimitationRate = tripAllowanceConfiguration.AllowanceHotelLimitationRate,
                AllowanceSanitarityRate = tripAllowanceConfiguration.AllowanceSanitarityRate
            };

            // When Country is null, CountryId keeps the entity default. The same holds for each
            // currency block below.
            if (tripAllowanceConfiguration.Country != null)
            {
                entity.CountryId = tripAllowanceConfiguration.Country.Id;
                entity.Country = null;
            }

            // Each rate has its own currency key, so the four currency blocks are independent, and
            // any of them may be left unset while the others are set.
            if (tripAllowanceConfiguration.AllowanceCurrency != null)
            {
                entity.AllowanceCurrencyId = tripAllowanceConfiguration.AllowanceCurrency.Id;
                entity.AllowanceCurrency = null;
            }

            if (tripAllowanceConfiguration.AllowanceAccomodationCurrency != null)
            {
                entity.AllowanceAccomodationCurrencyId = tripAllowanceConfiguration.AllowanceAccomodationCurrency.Id;
                entity.AllowanceAccomodationCurrency = null;
            }

            if (tripAllowanceConfiguration.AllowanceHotelLimitationCurrency != null)
            {
                entity.AllowanceHotelLimitationCurrencyId = tripAllowanceConfiguration.AllowanceHotelLimitationCurrency.Id;
                entity.AllowanceHotelLimitationCurrency = null;
            }

            // Only this currency is checked for a negative id.
            if (tripAllowanceConfiguration.AllowanceSanitarityCurrency != null)
            {
                // A negative id is stored as a null key, while zero or positive is kept. For
                // example, Id -1 gives null and Id 4 gives 4. The other three currency ids are
                // copied even when negative.
                entity.AllowanceSanitarityCurrencyId = tripAllowanceConfiguration.AllowanceSanitarityCurrency.Id < 0  ? null : (int?) tripAllowanceConfiguration.AllowanceSanitarityCurrency.Id;
                entity.AllowanceSanitarityCurrency = null;
            }

            return entity;
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">tripAllowanceEntity.</param>
        /// <returns></returns>
        public static Containers.Trips.TripAllowanceConfiguration ConvertToBusinessObject(this TripAllowanceEntity entity)
        {
            // IsNotifying stays false until every property, including the optional navigations
            // below, has been assigned.
            var result = new Containers.Trips.TripAllowanceConfiguration
            {
                IsNotifying = false,
                Id = entity.TripAllowanceEntityId,
                DateFrom = entity.DateFrom,
                DateTo = entity.DateTo,
                AllowanceRate = entity.AllowanceRate,
                AllowanceAccomodationRate = entity.AllowanceAccomodationRate,
                AllowanceHotelLimitationRate = entity.AllowanceHotelLimitationRate,
                AllowanceSanitarityRate = entity.AllowanceSanitarityRate
            };

            // Only loaded navigation objects are converted. A null navigation leaves the business
            // property null even if its id column has a value.
            if (entity.Country != null)
            {
                result.Country = entity.Country.ConvertToCountryObject();
            }

            if (entity.AllowanceCurrency != null)
            {
                result.AllowanceCurrency = entity.AllowanceCurrency.ConvertToCurrencyObject();
            }

            if (entity.AllowanceAccomodationCurrency != null)
            {
                result.AllowanceAccomodationCurrency = entity.AllowanceAccomodationCurrency.ConvertToCurrencyObject();
            }

            if (entity.AllowanceHotelLimitationCurrency != null)
            {
                result.AllowanceHotelLimitationCurrency = entity.AllowanceHotelLimitationCurrency.ConvertToCurrencyObject();
            }

            // A sanitarity currency stored as null, including one saved from a negative id, comes
            // back as a null AllowanceSanitarityCurrency.
            if (entity.AllowanceSanitarityCurrency != null)
            {
                result.AllowanceSanitarityCurrency = entity.AllowanceSanitarityCurrency.ConvertToCurrencyObject();
            }

            // Switched on only after all assignments, so it must remain the last step before
            // returning.
            result.IsNotifying = true;

            return result;
        }
    }
}
