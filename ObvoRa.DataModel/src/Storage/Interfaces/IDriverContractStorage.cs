/*
 * Loads every driver contract and adds, updates or deletes one contract per call.
 */
using ObvoRa.DataModel.Containers.Driver;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriverContractStorage
    {
        ICollection<DriverContract> LoadAllDriverContracts();

        void AddContract(DriverContract contract);

        void UpdateContract(DriverContract modified);

        void DeleteContract(DriverContract contract);
    }
}
