/*
 * Reads, adds, updates and deletes trip invoice rows through the injected unit of work, converting
 * entities to TripInvoices business objects and back. Loads by trip come in two forms: one without
 * relations and one with Currency and PaymentMethod included. Two cost queries keep only invoices
 * whose PaymentMethodId equals PaymentMethodDictionary.PayrollId. One covers a single driver's
 * trips within a date range. The other covers a list of trips and groups the results by trip. Add
 * and AddOrUpdate follow the same pattern as the accommodation storage: the generated key reaches
 * the business object only through an after-commit action.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;

#endregion

namespace ObvoRa.DataModel.Storage
{
    public class TripInvoicesStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TripInvoicesStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new System.Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// No relations are included, so Currency and PaymentMethod are not requested before
        /// conversion; use LoadAllWithDependencies when they are needed.
        /// </summary>
        public ICollection<TripInvoices> LoadAll(int tripId)
        {
            return
                _unitOfWork.TripInvoices.GetAll()
                    .Where(tripInvoicesEntity => tripInvoicesEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        public ICollection<TripInvoices> LoadAllWithDependencies(int tripId)
        {
            return
                _unitOfWork.TripInvoices.IncludeRelation(entity => entity.Currency)
                    .IncludeRelation(entity => entity.PaymentMethod)
                    .GetAll()
                    .Where(tripInvoicesEntity => tripInvoicesEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        /// <summary>
        /// The driver filter goes through the invoice's Trip navigation. Both date bounds are
        /// inclusive, so an invoice dated exactly periodStart or periodEnd is included. Only
        /// payroll-paid invoices are returned, and only Currency is included.
        /// </summary>
        public ICollection<TripInvoices> LoadAllCostsForDriverInRange(int driverId, DateTime periodStart,
            DateTime periodEnd)
        {
            return
                _unitOfWork.TripInvoices.IncludeRelation(entity => entity.Currency)
                    .GetAll()
                    .Where(
                        tripInvoicesEntity =>
                            tripInvoicesEntity.Trip.DriverEntityId == driverId &&
                            tripInvoicesEntity.InvoiceDate >= periodStart &&
                            tripInvoicesEntity.InvoiceDate <= periodEnd &&
                            tripInvoicesEntity.PaymentMethodId == PaymentMethodDictionary.PayrollId
                        )
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        public void RemoveAll(int tripId)
        {
            _unitOfWork.TripInvoices.DeleteByExpression(item => item.TripEntityId == tripId);
        }

        public void Add(TripInvoices tripInvoices)
        {
            var tripEntity = tripInvoices.ConvertToEntity();
            _unitOfWork.TripInvoices.Add(tripEntity);
            // Id stays unchanged until the unit of work commits and runs this action.
            _unitOfWork.AddAfterCommitAction(
                () => { tripInvoices.Id = tripEntity.TripInvoicesEntityId; });
        }

        public TripInvoices Load(int id)
        {
            return
                _unitOfWork.TripInvoices.IncludeRelation(entity => entity.Currency)
                    .IncludeRelation(entity => entity.PaymentMethod)
                    .GetByExpression(entity => entity.TripInvoicesEntityId == id)
                    .ConvertToBusinessObject();
        }

        /// <summary>
        /// The result holds a key only for trips that have at least one payroll invoice. For
        /// example, tripIds [5, 7] with two payroll invoices on trip 5 and none on trip 7 gives {5:
        /// [a, b]}, and key 7 is absent. Callers must therefore check for the key before indexing.
        /// A duplicate id in tripIds does not duplicate invoices, because the filter uses Contains.
        /// </summary>
        public Dictionary<int, List<TripInvoices>> LoadAllCosts(List<int> tripIds)
        {
            // The using block disposes the setting's scope only after both the query and the
            // grouping loop have finished.
            using (_unitOfWork.SetNoTracking())
            {
                List<DataAccess.Entities.TripInvoicesEntity> tripInvoiceEntities = _unitOfWork.TripInvoices
                    .IncludeRelation(entity => entity.Currency)
                    .IncludeRelation(entity => entity.PaymentMethod)
                    .GetAll()
                    .Where(tripInvoiceEntity => tripIds.Contains(tripInvoiceEntity.TripEntityId)
                                                && tripInvoiceEntity.PaymentMethodId == PaymentMethodDictionary.PayrollId
                    )
                    .ToList();

                var result = new Dictionary<int, List<TripInvoices>>();
                // Each entity is converted once and appended to its trip's list, and the list is
                // created on the first invoice seen for that trip.
                foreach (var item in tripInvoiceEntities)
                {
                    if (!result.ContainsKey(item.TripEntityId))
                    {
                        result[item.TripEntityId] = new List<TripInvoices>();
                    }
                    result[item.TripEntityId].Add(item.ConvertToBusinessObject());
                }
                return result;
            }
        }

        public void AddOrUpdate(TripInvoices tripInvoices)
        {
            // When no stored invoice has this Id, the method adds instead of updating, and Add
            // later sets the Id after commit.
            if (
                !_unitOfWork.TripInvoices.GetAll()
                    .Any(entity => entity.TripInvoicesEntityId == tripInvoices.Id))
            {
                Add(tripInvoices);
                return;
            }

            var tripEntity = tripInvoices.ConvertToEntity();
            _unitOfWork.TripInvoices.Update(tripEntity);
        }
    }
}
