/*
 * Reads, saves and deletes employment contracts for drivers, turning the database entities into
 * business objects and back through ConvertToBusinessObject and ConvertToEntity. Contracts are
 * split into base contracts and annexes, which point at a base contract through ParentContractId,
 * plus templates. Each contract owns four child collections: additional rates, selected
 * additional-rate options, lump-sum rates and selected lump-sum options. Reads eagerly include
 * those four relations and run inside the no-tracking scope. Writes first normalise the business
 * object in BeforeSaveAction, then add rows, diff child rows against the stored ones, or delete
 * child rows before their contract row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Methods that take no driver argument work on the single driver passed to the constructor, so
    /// that driver may be null only for the methods that test for it.
    /// </summary>
    public class DriverContractStorage : IDriverContractStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// The driver whose contracts are added, updated, listed, checked or deleted;
        /// DeleteOldContracts, AddContract, UpdateContract and DeleteContract dereference it
        /// without a null check.
        /// </summary>
        private readonly Driver _driver;

        public DriverContractStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            _driver = driver;
        }

        /// <summary>
        /// Looks a contract up by its own id whatever its kind, so annexes and templates are found
        /// too; its Annexes are not loaded, and null is returned when no row matches.
        /// </summary>
        public DriverContract LoadContract(long id)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var contractEntities = _unitOfWork.DriversContracts
                    .IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(contract => contract.DriverContractEntityId == id)
                    .ToList();

                if (contractEntities != null && contractEntities.Count > 0)
                    return contractEntities.First().ConvertToBusinessObject();
            }

            return null;
        }

        /// <summary>
        /// Every driver must have a DriverId and no two drivers may share one, since ToDictionary
        /// throws on a duplicate key; annexes and templates are excluded and annexes are not
        /// attached.
        /// </summary>
        public Dictionary<Driver, List<DriverContract>> LoadContractsForDrivers(List<Driver> drivers)
        {
            var driversIds = drivers.Select(x => x.DriverId.Value).ToList();
            var driversDictionary = drivers.ToDictionary(x => x.DriverId.Value);

            using (_unitOfWork.SetNoTracking())
            {
                var contractEntities = _unitOfWork.DriversContracts
                    .IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(contract => driversIds.Contains(contract.DriverEntityId ?? -1)
                                    && !contract.IsAnnex && !contract.IsTemplate)
                    .ToList();

                // Keyed by the caller's Driver objects, not by id; a driver without contracts gets
                // no entry at all rather than an empty list.
                var contractsDictionary = new Dictionary<Driver, List<DriverContract>>();
                foreach (var contractEntity in contractEntities)
                    if (contractEntity.DriverEntityId.HasValue)
                    {
                        // The query only returns contracts whose driver id is in the list, so this
                        // lookup finds the matching Driver for each row.
                        var driver = driversDictionary[contractEntity.DriverEntityId.Value];
                        if (!contractsDictionary.ContainsKey(driver))
                            contractsDictionary[driver] = new List<DriverContract>();
                        contractsDictionary[driver].Add(contractEntity.ConvertToBusinessObject());
                    }

                return contractsDictionary;
            }
        }

        /// <summary>
        /// A null list means no driver filter, so base contracts of every driver are loaded.
        /// Example: drivers 4 and 7 with contracts A and B for 4 and C for 7 give {4: [A, B], 7:
        /// [C]}.
        /// </summary>
        public Dictionary<int, List<DriverContract>> LoadAllDriverContracts(List<Driver> drivers)
        {
            // Ids are cast to int? so Contains can be compared directly with the nullable
            // DriverEntityId column.
            var driverIds = drivers?.Select(x => x.DriverId.Value).Cast<int?>().ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var contractEntities = _unitOfWork.DriversContracts
                    .IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .GetAll()
                    .Where(contract => !contract.IsAnnex && !contract.IsTemplate);

                if (driverIds != null)
                    contractEntities = contractEntities.Where(contract => driverIds.Contains(contract.DriverEntityId));

                var contractList = contractEntities.ToList();
                // Annexes for all loaded contracts come from one extra query rather than one query
                // per contract, and are attached before conversion so the business objects carry
                // them.
                LoadContractAnnexes(contractList);

                var result = new Dictionary<int, List<DriverContract>>();
                foreach (var contractEntity in contractList)
                    if (contractEntity.DriverEntityId.HasValue)
                    {
                        if (!result.ContainsKey(contractEntity.DriverEntityId.Value))
                            result[contractEntity.DriverEntityId.Value] = new List<DriverContract>();
                        result[contractEntity.DriverEntityId.Value].Add(contractEntity.ConvertToBusinessObject());
                    }

                return result;
            }
        }

        /// <summary>
        /// Returns null when the storage has no driver, otherwise that driver's base contracts with
        /// their annexes, sorted by StartDate; templates are excluded.
        /// </summary>
        public ICollection<DriverContract> LoadAllDriverContracts()
        {
            if (_driver == null) return null;

            using (_unitOfWork.SetNoTracking())
            {
                var result = _unitOfWork.DriversContracts
                    .IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(contract => contract.DriverEntityId == _driver.DriverId && !contract.IsAnnex && !contract.IsTemplate);

                if (result == null)
                    return new List<DriverContract>();
                var resultList = result.ToList();
                // Unlike the list overload above, this issues one annex query per contract.
                resultList.ForEach(LoadContractAnnexes);
                return resultList.Select(contract => contract.ConvertToBusinessObject())
                    .OrderBy(x => x.StartDate).ToList();
            }
        }

        /// <summary>
        /// Counts annexes as contracts, since only templates are filtered out; a driver without an
        /// id has none.
        /// </summary>
        public bool HasContract()
        {
            if (_driver == null || _driver.DriverId == null) return false;

            using (_unitOfWork.SetNoTracking())
            {
                var result = _unitOfWork.DriversContracts.Find(contract => 
                    contract.DriverEntityId == _driver.DriverId && !contract.IsTemplate);

                return result != null && result.Any();
            }
        }

        /// <summary>
        /// Attaches annexes to many parents at once: one query fetches every row whose
        /// ParentContractId is among the parent ids, then each parent receives the rows pointing at
        /// it, an empty list when none do.
        /// </summary>
        private void LoadContractAnnexes(List<DriverContractEntity> parents)
        {
            var parentIds = parents.Select(x => x.DriverContractEntityId).Cast<long?>().ToList();
            var result =
                _unitOfWork.DriversContracts.IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(x => parentIds.Contains(x.ParentContractId.Value));

            if (result == null) return;
            var resultList = result.ToList();

            foreach (var parent in parents)
                parent.Annexes = resultList.Where(x => x.ParentContractId == parent.DriverContractEntityId).ToList();
        }

        /// <summary>
        /// Single-parent variant that queries the annexes of one contract and assigns them to its
        /// Annexes collection.
        /// </summary>
        private void LoadContractAnnexes(DriverContractEntity parent)
        {
            var result =
                _unitOfWork.DriversContracts.IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(x => x.ParentContractId == parent.DriverContractEntityId);

            if (result == null) return;

            parent.Annexes = result.ToList();
        }

        /// <summary>
        /// The passed contract is modified in place by BeforeSaveAction before it is converted, so
        /// the caller sees the normalised values afterwards.
        /// </summary>
        public void AddContract(DriverContract contract)
        {
            BeforeSaveAction(contract);
            
            using (_unitOfWork.SetNoTracking())
            {
                var entity = contract.ConvertToEntity(_driver.DriverId);
                _unitOfWork.DriversContracts.Add(entity);
            }
        }

        /// <summary>
        /// The stored contract is looked up by ContractId; First throws InvalidOperationException
        /// when none exists, so only contracts already saved can be updated.
        /// </summary>
        public void UpdateContract(DriverContract modified)
        {
            BeforeSaveAction(modified);
            
            using (_unitOfWork.SetNoTracking())
            {
                var modifiedEntity = modified.ConvertToEntity(_driver.DriverId);
                // The source entity is loaded with all four child collections because the rate
                // diffs below compare against them.
                var source = _unitOfWork.DriversContracts
                    .IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(contract => contract.DriverContractEntityId == modified.ContractId).First();
                UpdateContract(source, modifiedEntity);
            }
        }

        /// <summary>
        /// Brings a contract into the shape its type allows before it is stored. The second-edition
        /// flag is cleared unless the start date lies in the one month and year the code checks.
        /// </summary>
        private void BeforeSaveAction(DriverContract contract)
        {
            if (contract.EnabledNewOrderSecondEdition)
            {
                if (contract.StartDate.Month != 6 || contract.StartDate.Year != 2022)
                {
                    contract.EnabledNewOrderSecondEdition = false;
                }
            }
            
            // For civil-law or self-employment contracts personal schedules are turned off and
            // lump-sum rates are re-initialised, while additional rates are rebuilt but selected
            // parts of them are kept.
            if (contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                contract.PersonalScheduleMode = false;
                DriverContractsModel.InitLumpSumRates(contract);

                // Clones are taken before InitAdditionalRates so the user's values survive
                // whatever that call does to the rate objects.
                var oldDuty50 = (DriverDuty50AdditionalRate)contract.AdditionalRates.Duty50Rate.Clone();
                var oldDuty100 = (DriverDuty100AdditionalRate)contract.AdditionalRates.Duty100Rate.Clone();
                var oldDriveHoursRate = (DriverDrivingHoursAdditionalRate)contract.AdditionalRates.DrivingHoursRate.Clone();
                var oldBonusRate = (DriverBonusAdditionalRate)contract.AdditionalRates.BonusRate.Clone();
                var oldRewardRate = (DriverRewardAdditionalRate)contract.AdditionalRates.RewardRate.Clone();

                DriverContractsModel.InitAdditionalRates(contract);

                // The duty rates of 50 and 100 are restored only when duty is calculated for such
                // contracts, otherwise they keep the freshly initialised values; driving-hours,
                // bonus and reward rates are always restored.
                if (contract.CalculateDutyInCivilLawAgreement)
                {
                    contract.AdditionalRates.Duty50Rate = oldDuty50;
                    contract.AdditionalRates.Duty100Rate = oldDuty100;
                }

                contract.AdditionalRates.DrivingHoursRate = oldDriveHoursRate;
                contract.AdditionalRates.BonusRate = oldBonusRate;
                contract.AdditionalRates.RewardRate = oldRewardRate;
            }
            else
            {
                // For other contract types the two minimal-amount skip options are always switched
                // off.
                contract.SkipAllowanceForMinimalAmount = false;
                contract.SkipAccommodationForMinimalAmount = false;
            }
        }

        /// <summary>
        /// Updates the contract row, then reconciles the child tables: rates by a diff against the
        /// stored rows, selected options by full replacement.
        /// </summary>
        private void UpdateContract(DriverContractEntity sourceEntity, DriverContractEntity modifiedEntity)
        {
            _unitOfWork.DriversContracts.UpdateOriginalEntity(sourceEntity, modifiedEntity);
            UpdateAdditionalRates(sourceEntity, modifiedEntity);
            UpdateDriverAdditionalRatesOptions(modifiedEntity);
            UpdateLumpSumRates(sourceEntity, modifiedEntity);
            UpdateLumpSumOptions(modifiedEntity);
        }

        /// <summary>
        /// Removes this driver's base contracts, templates included, each after its annexes; it
        /// does nothing when the storage has no driver.
        /// </summary>
        public void DeleteAllContracts()
        {
            if (_driver == null) return;

            using (_unitOfWork.SetNoTracking())
            {
                var result = _unitOfWork.DriversContracts.IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .Find(contract => contract.DriverEntityId == _driver.DriverId && !contract.IsAnnex);
                    
                if (result == null) return;

                var contractList = result.ToList();

                // Annexes must be loaded first, because the loop below reads Annexes to delete
                // them before their parent.
                contractList.ForEach(LoadContractAnnexes);

                foreach (var contractEntity in contractList)
                {
                    foreach (var annex in contractEntity.Annexes)
                    {
                        DeleteContract(annex);
                    }
                    DeleteContract(contractEntity);
                }
            }
        }

        /// <summary>
        /// Picks the annex with the latest Created value across this driver's annexes and deletes
        /// only that one; with no annex nothing happens.
        /// </summary>
        public void DeleteLastAnnex()
        {
            if (_driver == null) return;

            using (_unitOfWork.SetNoTracking())
            {
                var all = _unitOfWork.DriversContracts.IncludeRelation(contract => contract.AdditionalRates)
                    .IncludeRelation(contract => contract.AdditionalRatesSelectedOptions)
                    .IncludeRelation(contract => contract.LumpSumRates)
                    .IncludeRelation(contract => contract.LumpSumSelectedOptions)
                    .GetAll();

                var result = all.Where(contract => contract.DriverEntityId == _driver.DriverId && contract.IsAnnex)
                    .OrderByDescending(contract => contract.Created)
                    .FirstOrDefault();

                if (result == null) return;

                DeleteContract(result);
            }
        }

        /// <summary>
        /// Deletes the converted contract's annexes before the contract itself. Only annexes
        /// carried in the business object's data are removed, since nothing is queried here.
        /// </summary>
        public void DeleteContract(DriverContract contract)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var contractEntity = contract.ConvertToEntity(_driver.DriverId);

                foreach (var annex in contractEntity.Annexes)
                {
                    DeleteContract(annex);
                }
                
                DeleteContract(contractEntity);
            }
        }

        /// <summary>
        /// Deletes in two passes, annexes first and then contracts, and inside each pass the four
        /// child tables before the contract rows.
        /// </summary>
        public void DeleteOldContracts(DateTime? limitDate)
        {
            var driverId = _driver.DriverId.Value;
            
            using (_unitOfWork.SetNoTracking())
            {
                // Without a limit date every contract of the driver is removed: the first block
                // removes rows that have a parent, the second block removes what remains.
                if (!limitDate.HasValue)
                {
                    _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract != null );
                    _unitOfWork.DriverAdditionalRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract != null );
                    _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract != null );
                    _unitOfWork.DriverLumpSumRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract != null );
                    _unitOfWork.DriversContracts.DeleteByExpression(x => x.DriverEntityId == driverId && x.ParentContract != null );
                    
                    _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId);
                    _unitOfWork.DriverAdditionalRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId);
                    _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId);
                    _unitOfWork.DriverLumpSumRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId);
                    _unitOfWork.DriversContracts.DeleteByExpression(x => x.DriverEntityId == driverId);
                }
                else
                {
                    // With a limit date an annex goes when its parent ended before that date, even
                    // if the annex itself ends later. Example: a parent ending in March and an
                    // annex ending in May both go for an April limit.
                    _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract.EndDate < limitDate.Value );
                    _unitOfWork.DriverAdditionalRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract.EndDate < limitDate.Value );
                    _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract.EndDate < limitDate.Value );
                    _unitOfWork.DriverLumpSumRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.ParentContract.EndDate < limitDate.Value );
                    _unitOfWork.DriversContracts.DeleteByExpression(x => x.DriverEntityId == driverId && x.ParentContract.EndDate < limitDate.Value );

                    // The second pass then removes any contract, annex or not, whose own EndDate
                    // is before the limit.
                    _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.EndDate < limitDate.Value);
                    _unitOfWork.DriverAdditionalRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.EndDate < limitDate.Value);
                    _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.EndDate < limitDate.Value);
                    _unitOfWork.DriverLumpSumRates.DeleteByExpression(x => x.Contract.DriverEntityId == driverId && x.Contract.EndDate < limitDate.Value);
                    _unitOfWork.DriversContracts.DeleteByExpression(x => x.DriverEntityId == driverId && x.EndDate < limitDate.Value);
                }
            }
        }

        /// <summary>
        /// Child rows are removed before the contract row, all matched by the contract's id, so the
        /// contract row is deleted last.
        /// </summary>
        private void DeleteContract(DriverContractEntity contract)
        {
            _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.DriverContractEntityId == contract.DriverContractEntityId);
            _unitOfWork.DriverAdditionalRates.DeleteByExpression(x => x.DriverContractEntityId == contract.DriverContractEntityId);
            _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.DriverContractEntityId == contract.DriverContractEntityId);
            _unitOfWork.DriverLumpSumRates.DeleteByExpression(x => x.DriverContractEntityId == contract.DriverContractEntityId);
            _unitOfWork.DriversContracts.DeleteByExpression(x => x.DriverContractEntityId == contract.DriverContractEntityId);
        }

        /// <summary>
        /// Options are not diffed: every stored option of the contract is deleted and the modified
        /// set is added again.
        /// </summary>
        private void UpdateLumpSumOptions(DriverContractEntity modified)
        {
            _unitOfWork.DriverLumpSumOptions.DeleteByExpression(x => x.DriverContractEntityId == modified.DriverContractEntityId);
            _unitOfWork.DriverLumpSumOptions.Add(modified.LumpSumSelectedOptions);
        }

        private void UpdateDriverAdditionalRatesOptions(DriverContractEntity modified)
        {
            _unitOfWork.DriverAdditionalRatesOptions.DeleteByExpression(x => x.DriverContractEntityId == modified.DriverContractEntityId);
            _unitOfWork.DriverAdditionalRatesOptions.Add(modified.AdditionalRatesSelectedOptions);
        }
        
        /// <summary>
        /// Rates are matched by DriverAdditionalRateEntityId; the difference's new items are added,
        /// modified items overwrite their stored source, and deleted items are removed.
        /// </summary>
        private void UpdateAdditionalRates(DriverContractEntity source, DriverContractEntity modified)
        {
            var difference = source.AdditionalRates.CalculateDifference(modified.AdditionalRates, rate => rate.DriverAdditionalRateEntityId);

            difference.NewItems.ForEach(newItem => { _unitOfWork.DriverAdditionalRates.Add(newItem); });
            difference.ModifiedItems.ForEach(modifiedItem =>
            {
                _unitOfWork.DriverAdditionalRates.UpdateOriginalEntity(modifiedItem.Source, modifiedItem.Modified);
            });
            difference.DeletedItems.ForEach(deletedItem => { _unitOfWork.DriverAdditionalRates.Delete(deletedItem); });
        }
        
        /// <summary>
        /// Lump-sum rates are reconciled the same way, matched by DriverLumpSumRateEntityId.
        /// </summary>
        private void UpdateLumpSumRates(DriverContractEntity source, DriverContractEntity modified)
        {
            var difference = source.LumpSumRates.CalculateDifference(modified.LumpSumRates, rate => rate.DriverLumpSumRateEntityId);

            difference.NewItems.ForEach(newItem => { _unitOfWork.DriverLumpSumRates.Add(newItem); });
            difference.ModifiedItems.ForEach(modifiedItem =>
            {
                _unitOfWork.DriverLumpSumRates.UpdateOriginalEntity(modifiedItem.Source, modifiedItem.Modified);
            });
            difference.DeletedItems.ForEach(deletedItem => { _unitOfWork.DriverLumpSumRates.Delete(deletedItem); });
        }
    }
}
