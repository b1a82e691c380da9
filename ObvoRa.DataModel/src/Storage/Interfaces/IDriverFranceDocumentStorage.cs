/*
 * Loads one driver's documents, adds or updates a single document, and removes a list of them.
 */
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriverFranceDocumentStorage
    {
        ICollection<DriverFranceDocument> LoadDocuments(Driver driver);

        void AddOrUpdate(DriverFranceDocument document);

        void Remove(List<DriverFranceDocument> documents);
    }
}
