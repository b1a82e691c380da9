/*
 * Loads and saves trip invoice templates through a shared unit of work. LoadAll reads every
 * template with its payment method and currency without tracking and converts each one to a
 * business object. SaveInvoiceTemplates reads the stored templates, converts the given list to
 * entities and passes both to SynchronizeCollection, which pairs them by template entity id.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Trips;
using System.Data.Entity;

namespace ObvoRa.DataModel.Storage
{
    public class TripInvoiceTemplateStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TripInvoiceTemplateStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public List<TripInvoiceTemplate> LoadAll()
        {
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.TripInvoiceTemplates.GetAll().Include(x => x.PaymentMethod).Include(x => x.Currency).ToList()
                    .Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }

        public void SaveInvoiceTemplates(List<TripInvoiceTemplate> modifiedTemplates)
        {
            // Unlike LoadAll, this read is not wrapped in SetNoTracking, and it fetches every
            // stored template so the synchronization has the full set to compare against.
            var repositoryTemplates = _unitOfWork.TripInvoiceTemplates.GetAll().ToList();

            var providedTemplates = modifiedTemplates.ConvertAll(x => x.ConvertToEntity());

            _unitOfWork.TripInvoiceTemplates.SynchronizeCollection(providedTemplates, repositoryTemplates, x => x.TripInvoiceTemplateEntityId);
        }
    }
}
