/*
 * Reads trip entities through the unit of work and maps each one to a TmsDelegation stamped with
 * the given company name. GetAll maps every trip, and Load maps the one trip with a matching id or
 * returns null. Both eager-load the trip items, trip parts and destination country. ConvertToModel
 * reads the destination country, which decides whether the summed amounts count as domestic or
 * foreign.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.IntegrationDataModel.Extensions;
using ObvoRa.IntegrationDataModel.Model;


namespace ObvoRa.IntegrationDataModel.Storage
{
    public class DelegationStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DelegationStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<TmsDelegation> GetAll(string companyName)
        {
            // The first ToList runs the query, so ConvertToModel and its ConvertToLocalTime calls
            // execute in memory on loaded entities rather than inside the query.
            return _unitOfWork.Trips
                .IncludeRelation(x => x.TripItems)
                .IncludeRelation(x => x.TripParts)
                .IncludeRelation(x => x.DestinationCountry)
                .GetAll()
                .ToList().Select(x => ConvertToModel(x, companyName))
                .ToList();
        }

        public TmsDelegation Load(long delegationId, string companyName)
        {
            var entity = _unitOfWork.Trips
                .IncludeRelation(x => x.TripItems)
                .IncludeRelation(x => x.TripParts)
                .IncludeRelation(x => x.DestinationCountry)
                .GetAll()
                .FirstOrDefault(x=>x.TripEntityId==delegationId);

            if (entity == null)
                return null;

            return ConvertToModel(entity, companyName);
        }

        /// <summary>
        /// Start and finish dates pass through ConvertToLocalTime, while exchange-rate and
        /// settlement dates are copied unchanged. Exactly one of the two amounts receives
        /// accommodations + allowance + invoices, and the other is 0. For example, 100 + 50 + 25
        /// with a homeland destination gives domestic 175 and foreign 0. A missing destination
        /// country counts as foreign.
        /// </summary>
        private TmsDelegation ConvertToModel(TripEntity entity, string companyName)
        {
            return new TmsDelegation
            {
                DelegationId = entity.TripEntityId,
                CompanyUniqueIdentifier = companyName,
                Created = entity.Created,
                Modified = entity.Modified,
                DriverId = entity.DriverEntityId,
                ExchangeRateDate = entity.ExchangeRateDate,
                SettlementDate = entity.CalculationDate,
                StartDate = entity.StartDate.ConvertToLocalTime(),
                FinishDate = entity.FinishDate.ConvertToLocalTime(),
                DomesticDelegationAmount = entity.DestinationCountry != null && entity.DestinationCountry.Homeland
                    ? entity.AmountAccommodations + entity.AmountAllowance + entity.AmountInvoices
                    : 0.0M,
                ForeignDelegationAmount = entity.DestinationCountry == null || !entity.DestinationCountry.Homeland
                    ? entity.AmountAccommodations + entity.AmountAllowance + entity.AmountInvoices
                    : 0.0M,
            };
        }
    }
}
