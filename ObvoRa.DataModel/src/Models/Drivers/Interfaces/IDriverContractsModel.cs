/*
 * Editable contract list for one driver: LoadContracts fills the observable collection,
 * CreateNewContract makes a contract, the two Save methods persist edits and deletions, and Clone
 * returns another model.
 */
using System.Collections.ObjectModel;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces {
    public interface IDriverContractsModel
    {
        Driver Driver { get; }
        ObservableCollection<DriverContract> Contracts { get; set; }
        DriverContract CreateNewContract();
	    void LoadContracts();
        void SaveModifiedContract(DriverContract modifiedContract);
        void SaveDeletedContract(DriverContract contract);
	    IDriverContractsModel Clone();
	}
}
