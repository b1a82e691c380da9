/*
 * Stores and lists documents for a single driver fixed at construction. Saving stamps each entity
 * with that driver's id and a UTC creation time, and listing filters by it, while load and delete
 * work by document id regardless of driver. Lists leave images out, and loading one document
 * includes its image.
 */
namespace ObvoRa.DataModel.Storage
{
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess;
    using Extensions;
    using ObvoRa.DataModel.Containers.Driver;

    public class DriverDocumentStorage 
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly Driver _driver;


        #region Constructors



        public DriverDocumentStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            this._unitOfWork = unitOfWork;
            this._driver = driver;
        }



        #endregion



        #region Public methods

        public void SaveDriverDocument(DriverDocument document)
        {
            if(null == document)
            {
                return;
            }

            var documentEntity = document.ConvertToEntity();
            // Any DriverId or CreatedDate set by ConvertToEntity is overwritten here.
            documentEntity.DriverId = (int)_driver.DriverId;
            documentEntity.CreatedDate = System.DateTime.UtcNow;

            this._unitOfWork.DriverDocuments.Add(documentEntity);
        }


        public void RemoveDriverDocument(int documentId)
        {
            this._unitOfWork.DriverDocuments.DeleteByExpression(d => d.DriverDocumentEntityId == documentId);
        }



        public DriverDocument LoadDriverDocument(int documentId)
        {
            var entity = this._unitOfWork.DriverDocuments.GetByExpression(document => document.DriverDocumentEntityId == documentId);
            // Returns null when no document matches the id.
            if (entity != null)
            {
                return entity.ConvertToBusinessObject(includeImage: true);
            }

            return null;
        }


        public List<DriverDocument> GetDocuments()
        {
            // The driver filter runs before ToList and the conversion after it, with includeImage
            // false.
            return this._unitOfWork.DriverDocuments.GetAll().Where(d => d.DriverId == (int)_driver.DriverId).ToList().Select(d => d.ConvertToBusinessObject(false)).ToList();
        }

        #endregion
    }
}
