/*
 * Reads, adds, updates and deletes a driver's France documents through the shared unit of work,
 * converting between business objects and entities. Writes are only queued on the unit of work.
 * For new documents, the generated key is copied back to document.Id by an after-commit action.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class DriverFranceDocumentStorage : IDriverFranceDocumentStorage
    {
        readonly IUnitOfWork _unitOfWork;

        public DriverFranceDocumentStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<DriverFranceDocument> LoadDocuments(Driver driver)
        {
            // The query runs in a no-tracking scope, which the using block ends after the list is
            // built.
            using (_unitOfWork.SetNoTracking())
            {
                var Documents =
                    _unitOfWork.DriverFranceDocuments.IncludeRelation(r => r.Driver).GetAll();

                // Filtering before ToList means only the matching rows are converted. The int cast
                // throws if driver.DriverId is null.
                return Documents.Where(a => 
                    a.DriverEntityId == (int)driver.DriverId)
                    .ToList().Select(
                        a => a.ConvertToBusinessObject()).ToList();
            }
        }

        public void AddOrUpdate(DriverFranceDocument document)
        {
            var driverFranceDocumentEntity = document.ConvertToEntity();
            // A document whose Id matches no stored row, for example 0, is treated as new and
            // added.
            if (!_unitOfWork.DriverFranceDocuments.Exists(entity => entity.DriverFranceDocumentEntityId == document.Id))
            {
                _unitOfWork.DriverFranceDocuments.Add(driverFranceDocumentEntity);
                // The closure captures both objects, so document.Id receives the key only once the
                // entity has been committed.
                _unitOfWork.AddAfterCommitAction(() => document.Id = driverFranceDocumentEntity.DriverFranceDocumentEntityId);
            }
            else
            {
                _unitOfWork.DriverFranceDocuments.Update(driverFranceDocumentEntity);
            }
        }

        public void Remove(List<DriverFranceDocument> documents)
        {
            // Each document is converted to a new entity and deleted; an empty list queues
            // nothing.
            foreach (var document in documents)
            {
                var driverFranceDocumentEntity = document.ConvertToEntity();
                _unitOfWork.DriverFranceDocuments.Delete(driverFranceDocumentEntity);
            }
        }
    }
}
