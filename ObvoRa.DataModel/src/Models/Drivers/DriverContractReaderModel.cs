using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Drivers
{

    /// <summary>
    ///    Model for operation with driver contracts.
    /// </summary>
    public class DriverContractReaderModel : IDriverContractReaderModel, IIdentifiable<DriverContractReaderModel, Driver>, IRefreshable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        //support for getting expecter contract for last month
        private DriverContract _lastFoundedContract;
        /// <summary>
        /// Together with _lastFoundedContract this caches the last lookup; a repeat query for the
        /// same day returns the cached contract, even when that cached answer is null.
        /// </summary>
        private DateTime _dayForLastFoundedContract;
        /// <summary>
        /// Maps both main contracts and their annexes by ContractId; annexes are added after the
        /// main contracts, so an annex with a duplicate id replaces the main entry.
        /// </summary>
        private Dictionary<long, DriverContract> _contractsById;



        private IList<DriverContract> _contracts;

        /// <summary>
        ///    Initializes a new instance of the <see cref="DriverContractReaderModel"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work instance.</param>
        /// <param name="driver">Driver entity related to this model.</param>
        public DriverContractReaderModel(IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            Driver = driver;

            _lastFoundedContract = null;
            _contractsById = new Dictionary<long, DriverContract>();
        }

        /// <value>The contracts.</value>
        public IList<DriverContract> Contracts
        {
            get
            {
                // A null list means "not loaded yet". RefreshModel returns early while _contracts
                // is null, so the empty list must be assigned before it is called.
                if (_contracts == null)
                {
                    _contracts = new List<DriverContract>();
                    RefreshModel();
                }

                return _contracts;
            }
        }

        /// <summary>
        /// Driver related to the contracts.
        /// </summary>
        public Driver Driver { get; private set; }

        /// <summary>
        /// Determines whether the specified <see cref="DriverContractReaderModel"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The other <see cref="DriverContractReaderModel"/>.</param>
        public bool EqualsId(DriverContractReaderModel other)
        {
            return other.GetId().EqualsId(GetId());
        }

        /// <summary>
        /// Gets an identifier.
        /// </summary>
        public Driver GetId()
        {
            return Driver;
        }

        public DriverContract GetContractById(long contractId)
        {
            // An unknown id gives a new empty DriverContract, not null, so callers cannot tell a
            // missing id from a real contract by checking for null.
            if (Contracts == null || _contractsById == null || !_contractsById.ContainsKey(contractId))
            {
                return new DriverContract();
            }
            return _contractsById[contractId];
        }

        /// <summary>
        /// Returns the first contract for the driver.
        /// </summary>
        public DriverContract FindFirstContract()
        {
            if (Contracts == null || Contracts.Count == 0)
            {
                return null;
            }

            return Contracts.OrderBy(contract => contract.StartDate).FirstOrDefault();
        }

        public int GetDriverYears(DateTime checkDate)
        {
            var firstContract = FindFirstContract();
            if (firstContract == null)
            {
                return 0;
            }

            // 365.25 averages in leap years and the cast truncates. For example, 3652 days /
            // 365.25 = 9.998, which gives 9 full years. A check date before the first start gives
            // 0.
            var years = (int) ((checkDate - firstContract.StartDate).TotalDays / 365.25);
            return years < 0 ? 0 : years;
        }

        public DriverContract FindActiveMainContract(DateTime day)
        {
            var activeContract = FindActiveContract(day);
            // An annex resolves to its Parent; a main contract has no parent and is returned as it
            // is.
            return activeContract == null ? null : activeContract.Parent ?? activeContract;
        }

        public DriverContract FindLastMainContract()
        {
            if (Contracts == null || Contracts.Count == 0)
            {
                return null;
            }

            // This orders main contracts only, so the result is the contract with the latest
            // start, whether or not it is active.
            return Contracts.OrderByDescending(contract => contract.StartDate).FirstOrDefault();
        }

        public DriverContract FindActiveContract(DateTime day)
        {
            if (Contracts == null || Contracts.Count == 0)
            {
                return null;
            }

            //pokud je odpoved pro jeden den ze stejneho mesice, uz nemusim hledat znovu - a na zacatek v samostatnem pripade
            if (_dayForLastFoundedContract == day || (_lastFoundedContract != null && _lastFoundedContract.IsContractActive(day)))
            {
                return _lastFoundedContract;
            }

            //hledam aktivni kontrakt
            foreach (var contract in Contracts.OrderByDescending(contract => contract.StartDate))
            {
                if (contract.IsContractActive(day))
                {
                    _dayForLastFoundedContract = day;
                    _lastFoundedContract = contract;
                    return contract;
                }

                //mozna najdu aktivni dodatek
                foreach (var annexContract in contract.Annexes)
                {
                    if (annexContract.IsContractActive(day))
                    {
                        _dayForLastFoundedContract = day;
                        _lastFoundedContract = annexContract;
                        return annexContract;
                    }
                }
            }

            // The miss is cached as well, so repeated queries for an uncovered day skip the scan.
            _dayForLastFoundedContract = day;
            _lastFoundedContract = null;

            return null;
        }

        /// <summary>
        /// Najde aktivni pracovni pomer. V pripade, ze aktivni pracovni pomer pro dany mesic neexistuje, vrati se prvni pracovni pomer po danym mesici (s vetsim datem nez date)
        /// </summary>
        public DriverContract FindActiveContractOrFirstValidAfterDate(DateTime month)
        {
            var contract = FindActiveContract(month);
            if (contract == null)
            {
                var firstValidAfterDate = FindFirstContractValidAfterDate(month);
                // The lifted comparison is false when nothing was found. A later contract is
                // accepted only if it starts by the last day of the month, so a contract starting
                // in a later month yields null.
                if (firstValidAfterDate?.StartDate <= month.ToMonthLastDay())
                {
                    contract = firstValidAfterDate;
                }
            }

            return contract;
        }

        /// <summary>
        /// V danem obdobi aktivni pracovni pomery.
        /// </summary>
        public List<DriverContract> FindActiveContracts(DateTime periodStartDate, DateTime periodEndDate)
        {
            if (Contracts == null || Contracts.Count == 0)
            {
                return new List<DriverContract>();
            }

            var contracts = new List<DriverContract>();
            foreach (var mainContract in Contracts.Where(x => x.IsContractActive(periodStartDate, periodEndDate)).ToList())
            {
                var firstAnex = mainContract.Annexes.FirstOrDefault();
                // The main contract is listed only when it has no annex, or when its first annex,
                // in stored order, starts after the period start. Otherwise the annexes stand in
                // for it.
                if (firstAnex == null || firstAnex.StartDate > periodStartDate)
                {
                    contracts.Add(mainContract); //kdyz mame prvni pracovni pomer, nebo prvni aktivni pracovni pomer nema dodatek, nebo je dodatek uz v obdobi platnosti, tak pridame hlavni pracovni pomer do vystupniho listu
                }

                var activeAnexes = mainContract.Annexes.Where(x => x.IsContractActive(periodStartDate, periodEndDate)).ToList();
                if (activeAnexes.Any())
                {
                    contracts.AddRange(activeAnexes); //pokud je nejaky dodatek aktivni, pridame vsechny aktivni dodatky
                }
            }

            return contracts;
        }

        /// <summary>
        /// Najde pracovni pomer, ktery je platny pro dany den, anebo pracovni pomer s nejakym budouciho datem
        /// </summary>
        public DriverContract FindFirstContractValidAfterDate(DateTime day)
        {
            if (Contracts == null || Contracts.Count == 0)
            {
                return null;
            }

            //hledam aktivni kontrakt
            foreach (var contract in Contracts.OrderBy(contract => contract.StartDate))
            {
                // Contracts are scanned by ascending start; the first one active on the day or
                // starting after it is returned, before its annexes are looked at.
                if (contract.IsContractActive(day) || contract.StartDate > day)
                {
                    return contract;
                }

                //mozna najdu aktivni dodatek
                foreach (var annexContract in contract.Annexes.OrderBy(x => x.StartDate))
                {
                    if (annexContract.IsContractActive(day) || annexContract.StartDate > day)
                    {
                        return annexContract;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Vrací typy pracovních poměrů za daný časový interval
        /// </summary>
        /// <param name="firstDay">od</param>
        /// <param name="lastDay">do</param>
        /// <returns>seznam typu pracovnich pomeru</returns>
        public List<DriverContractEntity.ContractType> GetContractTypesForPeriod(DateTime firstDay, DateTime lastDay)
        {
            List<DriverContractEntity.ContractType> lst = new List<DriverContractEntity.ContractType>();
            DriverContractEntity.ContractType lastType = DriverContractEntity.ContractType.NotSet;
            // The range is inclusive of both ends and runs one lookup per day. Only changes of
            // type are recorded, so a type can appear again after a different one, and days
            // without a contract do not reset lastType.
            for (DateTime day = firstDay; day <= lastDay; day = day.AddDays(1))
            {
                DriverContract currentContract = FindActiveContract(day);
                if (currentContract != null && lastType != currentContract.Type)
                {
                    lastType = currentContract.Type;
                    lst.Add(currentContract.Type);
                }
            }

            return lst;
        }

        /// <summary>
        /// Clears the model cache.
        /// </summary>
        public void ClearCache()
        {
            _lastFoundedContract = null;
            // The day cache must be reset together with the contract, or a stale null would be
            // returned for that day.
            _dayForLastFoundedContract = DateTime.MinValue;

            // Setting the list to null makes the next Contracts access reload; RefreshModel alone
            // does nothing until the list has been read once.
            _contracts = null;
            _contractsById = new Dictionary<long, DriverContract>();
        }

        /// <summary>
        ///    Refreshes the model.
        /// </summary>
        public void RefreshModel()
        {
            if (_contracts == null)
                return;

            _lastFoundedContract = null;
            _dayForLastFoundedContract = DateTime.MinValue;

            var driverContracts = ReadDriverContracts();
            if (driverContracts == null)
            {
                _contracts.Clear();
                _contractsById.Clear();
                return;
            }

            _contracts = new List<DriverContract>(driverContracts);
            // ToDictionary throws if two main contracts share a ContractId.
            _contractsById = driverContracts.ToDictionary(x => x.ContractId);

            foreach (var annex in _contracts.SelectMany(x => x.Annexes))
            {
                _contractsById[annex.ContractId] = annex;
            }
        }

        /// <summary>
        /// Refreshes the model.
        /// </summary>
        public void RefreshModel(List<DriverContract> driverContracts)
        {
            if (_contracts == null)
                return;

            _lastFoundedContract = null;
            _dayForLastFoundedContract = DateTime.MinValue;
                

            if (driverContracts == null)
            {
                _contracts.Clear();
                _contractsById.Clear();
                return;
            }

            _contracts = new List<DriverContract>(driverContracts);
            _contractsById = driverContracts.ToDictionary(x => x.ContractId);

            foreach (var annex in _contracts.SelectMany(x => x.Annexes))
            {
                _contractsById[annex.ContractId] = annex;
            }
        }

        private ICollection<DriverContract> ReadDriverContracts()
        {
            // With no driver or id there is nothing to query, so an empty list is returned instead
            // of opening a connection.
            if (Driver?.DriverId == null)
                return new List<DriverContract>();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverContractStorage(unitOfWork, Driver);
                return storage.LoadAllDriverContracts();
            }
        }
    }
}
