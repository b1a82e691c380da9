/*
 * Converts trip parts and their per-part rates between business objects and persistence entities.
 * Going to the entity, country, amount currency and trip become foreign-key ids with their
 * navigations nulled. The part-size fraction is split into numerator and denominator columns, and
 * each rate goes through the rate overload. Going back, notifications stay off while properties
 * are filled and are turned on at the end. Rates are rebuilt and sorted by start date, country and
 * currency objects are rebuilt, and no trip is restored.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripPartExtension
    {
        public static TripPartEntity ConvertToEntity( this TripPart tripPart )
        {
            var entity = new TripPartEntity()
                 {
                     TripPartEntityId = tripPart.Id,
                     Amount = tripPart.Amount,
                     PartDate = tripPart.PartDate,
                     PartSizeNumeratorPart = tripPart.PartSize.FactorNumeratorPart,
                     PartSizeDenominatorPart = tripPart.PartSize.FactorDenominatorPart,
                     ExchangeRate = tripPart.ExchangeRate,
                     ExchangeRateTableNumber = tripPart.ExchangeRateTableNumber,
                     HomelandCurrencyRate = tripPart.HomelandCurrencyRate,
                     Breakfast = tripPart.Breakfast,
                     Dinner = tripPart.Dinner,
                     Supper = tripPart.Supper,
                     BreakfastInParticle = tripPart.BreakfastInParticle,
                     DinnerInParticle = tripPart.DinnerInParticle,
                     SupperInParticle = tripPart.SupperInParticle,
                     AlimonyDeduction = tripPart.AlimonyDeduction
                 };

            // Country, amount currency and trip are each stored only as an id, with the navigation
            // set to null.
            if ( tripPart.Country != null )
            {
                entity.CountryId = tripPart.Country.Id;
                entity.Country = null;
            }

            if ( tripPart.AmountCurrency != null )
            {
                entity.AmountCurrencyId = tripPart.AmountCurrency.Id;
                entity.AmountCurrency = null;
            }

            if ( tripPart.Trip != null )
            {
                entity.TripEntityId = tripPart.Trip.Id;
                entity.Trip = null;
            }

            // A null PartRates leaves the entity's PartRates at its initial value. ConvertAll
            // builds a new list holding one rate entity per rate, in the same order.
            if ( tripPart.PartRates != null )
            {
                entity.PartRates = tripPart.PartRates.ConvertAll( x => x.ConvertToEntity() );
            }

            return entity;
        }

        public static TripPartRateEntity ConvertToEntity( this TripPartRate rate )
        {
            var entity = new TripPartRateEntity()
                 {
                     DurationForRate = rate.DurationForRate.Ticks,
                     RateDateFrom = rate.RateDateFrom,
                     RateValue = rate.RateValue,
                 };

            // The rate currency is linked by RateCurrencyId only.
            if ( rate.Currency != null )
            {
                entity.RateCurrencyId = rate.Currency.Id;
                entity.RateCurrency = null;
            }

            return entity;
        }

        public static TripPart ConvertToBusinessObject( this TripPartEntity entity )
        {
            var tripPart = new TripPart()
                 {
                     IsNotifying = false,
                     Id = entity.TripPartEntityId,
                     Amount = entity.Amount,
                     PartDate = entity.PartDate,
                     ExchangeRate = entity.ExchangeRate,
                     ExchangeRateTableNumber = entity.ExchangeRateTableNumber,
                     HomelandCurrencyRate = entity.HomelandCurrencyRate,
                     PartSize = new TripFactor { FactorNumeratorPart = entity.PartSizeNumeratorPart, FactorDenominatorPart = entity.PartSizeDenominatorPart },
                     Breakfast = entity.Breakfast,
                     Dinner = entity.Dinner,
                     Supper = entity.Supper,
                     BreakfastInParticle = entity.BreakfastInParticle,
                     DinnerInParticle = entity.DinnerInParticle,
                     SupperInParticle = entity.SupperInParticle,
                     AlimonyDeduction = entity.AlimonyDeduction
                 };

            if ( entity.Country != null )
            {
                tripPart.Country = entity.Country.ConvertToCountryObject();
            }

            if ( entity.PartRates != null )
            {
                // Each rate is converted with this tripPart passed in, then ordered by
                // RateDateFrom ascending. Rates stored as 1 March then 1 January therefore come
                // back as 1 January then 1 March, whatever order the store returned.
                tripPart.PartRates = entity.PartRates.ConvertAll( x => x.ConvertToBusinessObject( tripPart ) ).OrderBy( x => x.RateDateFrom ).ToList();
            }

            if ( entity.AmountCurrency != null )
            {
                tripPart.AmountCurrency = entity.AmountCurrency.ConvertToCurrencyObject();
            }

            tripPart.IsNotifying = true;

            return tripPart;
        }

        public static TripPartRate ConvertToBusinessObject( this TripPartRateEntity entity, TripPart tripPart )
        {
            // Follows the same pattern as parts: notifications are off while fields and currency
            // are set, then on again.
            var rate = new TripPartRate()
                 {
                     IsNotifying = false,
                     DurationForRate = System.TimeSpan.FromTicks( entity.DurationForRate ),
                     RateDateFrom = entity.RateDateFrom,
                     RateValue = entity.RateValue
                 };

            if ( entity.RateCurrency != null )
            {
                rate.Currency = entity.RateCurrency.ConvertToCurrencyObject();
            }

            rate.IsNotifying = true;
            return rate;
        }
    }
}
