/*
 * Loads the main contracts of a set of drivers, grouped per driver, and attaches each contract's
 * annexes. Both public methods run one query for contracts with their rate relations, materialize
 * it, and group the rows in memory. They then call LoadContractAnnexes on every grouped contract,
 * which runs one more query per contract and fills that entity's Annexes. Annexes are attached to
 * the entities before the entities are converted to business objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class DriverContractGroupStorage
    {
        readonly IUnitOfWork _unitOfWork;

        public DriverContractGroupStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Groups by the loaded Driver entity, so it also loads Driver and DriverCards and converts
        /// each group key into a business Driver. Example: for ids [3, 7], if driver 3 has two main
        /// contracts and one annex, driver 3 gets one group holding the two main contracts. Driver
        /// 7 has no contracts, so it gets no entry at all.
        /// </summary>
        public ICollection<DriverWithResult<List<DriverContract>>> LoadDriversContracts(List<int> driverIds)
        {
            var list = _unitOfWork.DriversContracts
                .IncludeRelation(x => x.Driver)
                .IncludeRelation(x => x.Driver.DriverCards)
                .IncludeRelation(x => x.AdditionalRates)
                .IncludeRelation(x => x.LumpSumRates)
                .IncludeRelation(x => x.LumpSumSelectedOptions)
                .GetAll()
                .Where(contract => driverIds.Contains(contract.DriverEntityId.Value) && !contract.IsAnnex)
                .ToList()
                .GroupBy(x => x.Driver)
                .Select(x => new DriverWithResult<List<DriverContractEntity>>
                {
                    Driver = x.Key.ConvertToBusinessObject(),
                    Result = x.ToList()
                })
                .ToList();

            // Annexes load one query per contract, so N grouped contracts cost N extra round
            // trips.
            foreach (var contract in list.SelectMany(groupedContracts => groupedContracts.Result))
                LoadContractAnnexes(@contract);

            return list
                .Select(x => new DriverWithResult<List<DriverContract>>
                {
                    DriverId = x.DriverId,
                    Driver = x.Driver,
                    Result = x.Result.ConvertAll(y => y.ConvertToBusinessObject())
                })
                .ToList();
        }

        /// <summary>
        /// Takes business drivers instead of ids and also leaves out templates and contracts with
        /// no driver id. It groups by DriverEntityId, so each entry carries DriverId but leaves
        /// Driver unset.
        /// </summary>
        public ICollection<DriverWithResult<List<DriverContract>>> LoadDriverstContracts(List<Containers.Driver.Driver> drivers)
        {
            // This is a deferred sequence that is evaluated inside the query's Contains. Reading
            // Value throws if any driver has a null DriverId.
            var driverIds = drivers.Select(x => x.DriverId.Value);

            var list = _unitOfWork.DriversContracts
                .IncludeRelation(x => x.AdditionalRates)
                .IncludeRelation(x => x.LumpSumRates)
                .IncludeRelation(x => x.LumpSumSelectedOptions)
                .GetAll()
                .Where(contract => contract.DriverEntityId.HasValue && driverIds.Contains(contract.DriverEntityId.Value) && !contract.IsAnnex && !contract.IsTemplate)
                .ToList()
                .GroupBy(x => x.DriverEntityId)
                .Select(x => new DriverWithResult<List<DriverContractEntity>>
                {
                    DriverId = x.Key.Value,
                    Result = x.ToList()
                })
                .ToList();

            foreach (var contract in list.SelectMany(groupedContracts => groupedContracts.Result))
                LoadContractAnnexes(@contract);

            return list
                .Select(x => new DriverWithResult<List<DriverContract>>
                {
                    DriverId = x.DriverId,
                    Result = x.Result.ConvertAll(y => y.ConvertToBusinessObject())
                })
                .ToList();
        }

        /// <summary>
        /// Matches contracts whose ParentContractId equals the parent's key and loads the same rate
        /// relations for them. Only one level is loaded, so annexes of annexes stay unfilled.
        /// </summary>
        void LoadContractAnnexes(DriverContractEntity parent)
        {
            var result = _unitOfWork.DriversContracts
                .IncludeRelation(x => x.AdditionalRates)
                .IncludeRelation(x => x.LumpSumRates)
                .IncludeRelation(x => x.LumpSumSelectedOptions)
                .Find(x => x.ParentContractId == parent.DriverContractEntityId);

            // A null result leaves the parent's existing Annexes untouched; otherwise Annexes is
            // replaced by the found list.
            if (result == null)
                return;

            parent.Annexes = result.ToList();
        }
    }
}
