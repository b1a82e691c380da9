/*
 * Converts trip accommodation records between the business object and the database entity in both
 * directions. Scalar fields are copied one to one. Related currency, country and trip are handled
 * differently in each direction: going to the entity, only their ids are stored and the navigation
 * properties are left null. Coming back, currency and country are rebuilt only from loaded
 * navigation objects, and the trip is not restored at all.
 */
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>Defines the <see cref="TripAccommodationExtension" /> class.</summary>
    public static class TripAccommodationExtension
    {
        /// <summary>Converts to entity.</summary>
        /// <param name="tripAccommodation">tripAccommodation.</param>
        /// <returns></returns>
        public static TripAccommodationEntity ConvertToEntity(this ObvoRa.DataModel.Containers.Trips.TripAccommodation tripAccommodation)
        {
            // The id is copied as is, so a business object that has never been saved carries its
            // default id into the entity.
            var entity = new TripAccommodationEntity
            {
                TripAccommodationEntityId = tripAccommodation.Id,
                Amount = tripAccommodation.Amount,
                Date = tripAccommodation.Date,
                AccommodationStartDate = tripAccommodation.AccommodationStartDate,
                RateDate = tripAccommodation.RateDate,
                InvoiceNumber = tripAccommodation.InvoiceNumber,
                ExchangeRate = tripAccommodation.ExchangeRate,
                ExchangeRateTableNumber = tripAccommodation.ExchangeRateTableNumber,
                CityName = tripAccommodation.CityName,
                IsOnRegularRest = tripAccommodation.IsOnRegularRest
            };

            // If Currency is null, CurrencyId keeps the entity's default value. Only the key links
            // the entity to its currency, and the navigation property is explicitly null.
            if (tripAccommodation.Currency != null)
            {
                entity.CurrencyId = tripAccommodation.Currency.Id;
                entity.Currency = null;
            }

            if (tripAccommodation.Country != null)
            {
                entity.CountryId = tripAccommodation.Country.Id;
                entity.Country = null;
            }

            // Trip is written only as TripEntityId. ConvertToBusinessObject never sets Trip, so a
            // round trip loses it.
            if (tripAccommodation.Trip != null)
            {
                entity.TripEntityId = tripAccommodation.Trip.Id;
                entity.Trip = null;
            }

            return entity;
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="entity">tripAccommodationEntity.</param>
        /// <returns></returns>
        public static ObvoRa.DataModel.Containers.Trips.TripAccommodation ConvertToBusinessObject(this TripAccommodationEntity entity)
        {
            // IsNotifying is false while every property below is assigned, and it is switched back
            // on only after the last assignment.
            var result = new ObvoRa.DataModel.Containers.Trips.TripAccommodation
            {
                IsNotifying = false,
                Id = entity.TripAccommodationEntityId,
                Amount = entity.Amount,
                Date = entity.Date,
                AccommodationStartDate = entity.AccommodationStartDate,
                InvoiceNumber = entity.InvoiceNumber,
                RateDate = entity.RateDate,
                ExchangeRate = entity.ExchangeRate,
                ExchangeRateTableNumber = entity.ExchangeRateTableNumber,
                CityName = entity.CityName,
                IsOnRegularRest = entity.IsOnRegularRest
            };

            // Only a loaded Currency navigation is converted. CurrencyId alone is ignored, so an
            // entity read without its currency yields a null Currency.
            if (entity.Currency != null)
            {
                result.Currency = entity.Currency.ConvertToCurrencyObject();
            }

            if (entity.Country != null)
            {
                result.Country = entity.Country.ConvertToCountryObject();
            }

            // Must stay after all assignments, including the conditional currency and country
            // blocks.
            result.IsNotifying = true;

            return result;
        }
    }
}
