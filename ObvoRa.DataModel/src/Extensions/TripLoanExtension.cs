/*
 * Maps trip loans both ways between the business object and the persistence entity, copying the
 * scalar fields one to one. Toward the entity, the related currency and trip become foreign-key
 * ids and their navigation properties are left null. Toward the business object, only the currency
 * is rebuilt; no trip is restored.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripLoanExtension
    {
        public static TripLoanEntity ConvertToEntity( this TripLoan tripLoan )
        {
            var entity = new TripLoanEntity()
                 {
                     TripLoanEntityId = tripLoan.Id,
                     Amount = tripLoan.Amount,
                     AmountPLN = tripLoan.AmountPLN,
                     ExchangeRate = tripLoan.Rate,
                     ExchangeRateTableNumber = tripLoan.ExchangeRateTableNumber,
                     CurrencyDate = tripLoan.CurrencyDate,
                     LoanDate = tripLoan.LoanDate,
                     Name = tripLoan.Name,
                     LoanNumber = tripLoan.LoanNumber
                 };

            // Only the currency id is written and the navigation is nulled, so the currency is
            // linked by key and not carried as an object. With no currency, CurrencyId keeps
            // whatever value the new entity starts with.
            if ( tripLoan.Currency != null )
            {
                entity.CurrencyId = tripLoan.Currency.Id;
                entity.Currency = null;
            }

            // The trip is linked in the same way, by TripEntityId alone.
            if ( tripLoan.Trip != null )
            {
                entity.TripEntityId = tripLoan.Trip.Id;
                entity.Trip = null;
            }

            return entity;
        }

        public static TripLoan ConvertToBusinessObject( this TripLoanEntity entity )
        {
            var tripLoan = new TripLoan()
                 {
                     Id = entity.TripLoanEntityId,
                     Amount = entity.Amount,
                     AmountPLN = entity.AmountPLN,
                     Rate = entity.ExchangeRate,
                     ExchangeRateTableNumber= entity.ExchangeRateTableNumber,
                     CurrencyDate = entity.CurrencyDate,
                     LoanDate = entity.LoanDate,
                     Name = entity.Name,
                     LoanNumber = entity.LoanNumber
                 };

            // Neither TripEntityId nor Trip is read here, so a loan read back through this method
            // has no Trip set.
            if ( entity.Currency != null )
            {
                tripLoan.Currency = entity.Currency.ConvertToCurrencyObject();
            }

            return tripLoan;
        }
    }
}
