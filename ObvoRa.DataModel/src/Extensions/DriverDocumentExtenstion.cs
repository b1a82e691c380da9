/*
 * Converts a driver document between the business object and the stored entity, copying its name,
 * file name, created date and document data.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverDocumentExtenstion
    {
        public static DriverDocumentEntity ConvertToEntity(this DriverDocument driverDocument)
        {
            return new DriverDocumentEntity
            {
                DriverDocumentEntityId = driverDocument.DocumentId,
                DriverId = driverDocument.Driver != null ? driverDocument.Driver.DriverId.Value : 0,
                DocumentName = driverDocument.DocumentName,
                FileName = driverDocument.FileName,
                CreatedDate = driverDocument.CreatedDate,
                DocumentData = driverDocument.Document
            };
        }

        /// <summary>
        /// Driver is not restored on the business object. When includeImage is false, Document
        /// stays null and the stored data is not copied.
        /// </summary>
        public static DriverDocument ConvertToBusinessObject(this DriverDocumentEntity driverDocumentEntity, bool includeImage = true)
        {
            return new DriverDocument
            {
                DocumentId = driverDocumentEntity.DriverDocumentEntityId,
                DocumentName = driverDocumentEntity.DocumentName,
                FileName = driverDocumentEntity.FileName,
                CreatedDate = driverDocumentEntity.CreatedDate,
                Document = driverDocumentEntity.DocumentData != null && includeImage ? driverDocumentEntity.DocumentData : null
            };
        }
    }
}
