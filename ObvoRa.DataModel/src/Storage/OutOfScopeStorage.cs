/*
 * Reads and deletes out-of-scope periods for drivers through the unit of work. Loading matches
 * rows to drivers by card number, while deleting matches them by card id. Both load methods run in
 * a no-tracking scope, project each row and its joined card into a light DTO, convert the list to
 * business objects and sort by start time, then end time. The single-driver methods need the
 * Driver set by the two-argument constructor. The multi-driver load uses only the drivers passed
 * in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class OutOfScopeStorage : IOutOfScopeStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Binds the storage to one driver, which LoadOutOfScopes() and DeleteOldOutOfScopes read.
        /// </summary>
        public OutOfScopeStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;

            this.Driver = driver;
        }

        /// <summary>
        /// Leaves Driver null, so of the public methods only the overload taking a driver list can
        /// run without throwing.
        /// </summary>
        public OutOfScopeStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Driver Driver { get; private set; }

        public ICollection<OutOfScope> LoadOutOfScopes()
        {
            // The query runs inside the scope returned by SetNoTracking, which is disposed when
            // the block ends.
            using (_unitOfWork.SetNoTracking())
            {
                // Card numbers come from the driver's cards in memory and feed the query's
                // Contains filter. A driver with no cards gives an empty list and so no matches.
                var cardNumbers = Driver.DriverCards.Select(i => i.CardNumber.Value).ToList();

                // The first ToList runs the query. ConvertToBusinessObject, the Cast and the sort
                // then work in memory on the materialised DTOs, and equal start times are ordered
                // by end time.
                return
                    (_unitOfWork.DriverOutOfScopes.IncludeRelation(i => i.DriverCard)
                        .GetAll()
                        .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber))
                     .Select(x => new OutOfScopeLightDto
                        {
                            OutOfScopeId = (int)x.DriverOutOfScopeEntityId,
                            StartTime = x.StartTime,
                            EndTime = x.EndTime,
                            DriverCardId = (int) x.DriverCardEntityId,
                            DriverCardNumber = x.DriverCard.CardNumber,
                            CardIssuingNationCode = x.DriverCard.CardIssuingNationCode
                        })
                        .ToList()
                        .ConvertToBusinessObject())
                        .Cast<OutOfScope>()
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime)
                        .ToList();
            }
        }

        public ICollection<OutOfScope> LoadOutOfScopes(List<Driver> drivers, DateTime startDate,
            DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Card numbers from all the given drivers are merged into one list. Duplicates
                // only repeat values in the Contains list.
                var cardNumbers = drivers.SelectMany(d => d.DriverCards.Select(i => i.CardNumber.Value))
                    .ToList();

                return
                    (_unitOfWork.DriverOutOfScopes.IncludeRelation(i => i.DriverCard).GetAll()
                        .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber))
                        .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                     .Select(x => new OutOfScopeLightDto
                    {
                        OutOfScopeId = (int)x.DriverOutOfScopeEntityId,
                        StartTime = x.StartTime,
                        EndTime = x.EndTime,
                        DriverId = (int) x.DriverCard.DriverEntityId,
                        DriverCardId = (int)x.DriverCardEntityId,
                        DriverCardNumber = x.DriverCard.CardNumber,
                        CardIssuingNationCode = x.DriverCard.CardIssuingNationCode
                    })
                        .ToList()
                        .ConvertToBusinessObject())
                        .Cast<OutOfScope>()
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime)
                        .ToList();
            }
        }
        
        public void DeleteOldOutOfScopes(DateTime? timeLimit)
        {
            // Deletion matches by card id rather than card number. It returns early when the
            // driver has no cards, so no delete is issued.
            var cardIds = Driver.DriverCards.Select(i => i.DriverCardId).ToList();
            if (!cardIds.Any())
                return;

            // A null limit deletes every out-of-scope row for the driver's cards. Otherwise only
            // rows ending at or before the limit are removed.
            if (!timeLimit.HasValue)
                _unitOfWork.DriverOutOfScopes.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
            else
                _unitOfWork.DriverOutOfScopes.DeleteByExpression(
                    x => x.EndTime <= timeLimit && cardIds.Any(y => y == x.DriverCardEntityId));
        }
    }
}
