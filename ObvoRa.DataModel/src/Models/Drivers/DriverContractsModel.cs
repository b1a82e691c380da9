/*
 * Manages the contracts of one driver: it loads them, saves added, changed or deleted ones, builds
 * default contracts and makes copies of the model. Each storage call opens its own unit of work
 * for the current thread and commits. Afterwards it refreshes the DriverContractReaderModel built
 * for the same driver. Saving and deleting never touch the Contracts collection, which stays as it
 * was last loaded or set. The static methods fill a new contract with default values and rate
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverContractsModel : PropertyChangedBase, IDriverContractsModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly DriverContractReaderModel _readerModel;

        /// <summary>
        /// Null until LoadContracts runs or Contracts is set. Clone checks for this and then skips
        /// copying.
        /// </summary>
        private ObservableCollection<DriverContract> _loadedContracts;



        public DriverContractsModel(DataModel.Containers.Driver.Driver driver, 
            IUnitOfWorkFactory unitOfWorkFactory, 
            IModelCreator modelCreator)
        {
            Driver = driver;
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            // Reader model bound to the same driver. It is refreshed after every save or delete.
            _readerModel = modelCreator.Create<DriverContractReaderModel, Containers.Driver.Driver>(driver);
        }

        public DataModel.Containers.Driver.Driver Driver { get; private set; }

        public ObservableCollection<DriverContract> Contracts
        {
            get { return _loadedContracts; }
            set { _loadedContracts = value; }
        }

        public DriverContract CreateNewContract()
        {
            return CreateDefaultContract();
        }

        public void LoadContracts()
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverContractStorage = new DriverContractStorage(unitOfWork, Driver);
                var driverContracts = driverContractStorage.LoadAllDriverContracts();
                // Replaces the collection with a new instance instead of filling the existing one.
                _loadedContracts = new ObservableCollection<DriverContract>(driverContracts);
            }
        }

        public void SaveModifiedContract(DriverContract modifiedContract)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverContractStorage = new DriverContractStorage(unitOfWork, Driver);
                // A positive ContractId marks a contract that is already stored. Zero or a
                // negative id means it is new and gets added.
                if (modifiedContract.ContractId > 0)
                {
                    driverContractStorage.UpdateContract(modifiedContract);
                }
                else
                {
                    driverContractStorage.AddContract(modifiedContract);    
                }
                unitOfWork.Commit();
            }
            // The refresh runs only after the commit and the disposal of the unit of work, so an
            // exception in either skips it.
            _readerModel.RefreshModel();
        }

        public void SaveDeletedContract(DriverContract contract)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverContractStorage = new DriverContractStorage(unitOfWork, Driver);
                driverContractStorage.DeleteContract(contract);
                unitOfWork.Commit();
            }
            _readerModel.RefreshModel();
        }

        public IDriverContractsModel Clone()
        {
            // The copy gets a cloned driver and, through the constructor, its own reader model.
            // The factory and model creator are shared with this model.
            var cloned = new DriverContractsModel((DataModel.Containers.Driver.Driver)Driver.Clone(), _unitOfWorkFactory, _modelCreator);
            if (Contracts == null)
            {
                return cloned;
            }

            // Each contract is copied through its own Clone into a new collection, so adding or
            // removing in one model's list leaves the other's alone.
            var contracts = new List<DriverContract>(Contracts.Count);
            contracts.AddRange(Contracts.Select(contract => contract.Clone()));
            cloned.Contracts = new ObservableCollection<DriverContract>(contracts);

            return cloned;
        }

        /// <summary>
        /// Defaults: a start today with no end date, a full-time 1/1 work fraction, a civil law
        /// agreement with monthly settlement, rate 1200, PPK 1.5 for the employer and 2.0 for the
        /// employee, and every country qualification NotSet. The leave configuration starts today
        /// with all counts at zero.
        /// </summary>
        public static DriverContract CreateDefaultContract()
        {
            var driverContract = new DriverContract
            {
                StartDate = DateTime.Now.Date,
                EndDate = null
            };

            driverContract.WorkTime = new WorkTimeFraction
            {
                NumeratorPart = 1,
                DenominatorPart = 1
            };

            driverContract.WeekWorkTimeHours = DriverContract.DefaultWeekWorkTimeHours;
            driverContract.Type = DriverContractEntity.ContractType.CivilLawAgreement;
            driverContract.Settlement = DriverContractEntity.SettlementType.Month;
            driverContract.ContractRate = 1200m;
            driverContract.PpkEmployer = 1.5m;
            driverContract.PpkEmployee = 2.0m;

            driverContract.AdditionalRates = new DriverAdditionalRates();
            driverContract.DriverQualifications = DriverContractEntity.FranceDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsAustria = DriverContractEntity.AustriaDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsItaly = DriverContractEntity.ItalyDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsLuxembourg = DriverContractEntity.LuxembourgDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsBelgium = DriverContractEntity.BelgiumDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsFinland = DriverContractEntity.FinlandDriverQualificationsType.NotSet;
            driverContract.DriverQualificationsDenmark = DriverContractEntity.DenmarkDriverQualificationsType.NotSet;

            driverContract.AdditionForLaundry = 15.0m;
            driverContract.DeductionForMedicalInsurance = 120.0m;
            driverContract.HomelandTaxResidence = true;
            driverContract.IncludePit = true;
            driverContract.LeaveConfiguration = new DriverContractLeaveConfiguration()
            {
                InitialLeaveConfigurationDay = DateTime.Now.Date,
                DaysOfLeave = 0,
                DaysOfLeaveAtTheRequest = 0,
                DaysOfOverdueLeave = 0,
                WorkYears = 0
            };

            // Runs last, so every new contract gets fresh lump-sum and additional-rate objects.
            InitLumpSumRates(driverContract);
            InitAdditionalRates(driverContract);

            return driverContract;
        }

        public static void InitLumpSumRates(DriverContract contract)
        {
            contract.LumpSumRates = new DriverLumpSumRates();
        }

        public static void InitAdditionalRates(DriverContract contract)
        {
            const int defaultRateAmount50Duty = 50;
            const int defaultRateAmount100Duty = 100;
            const int defaultRateAmountNightHours = 20;

            // Any existing AdditionalRates is discarded and rebuilt with six entries. The two duty
            // rates are percentages of 50 and 100, night hours is a fixed rate of 20 and the bonus
            // is None. Tasks overtime is Composite and driving hours is Percentage, both with a
            // null value.
            contract.AdditionalRates = new DriverAdditionalRates();

            contract.AdditionalRates.Duty50Rate = new DriverDuty50AdditionalRate()
            {
                Option = DriverAdditionalRateEntity.RatesOptions.Percentage,
                Value = defaultRateAmount50Duty
            };

            contract.AdditionalRates.Duty100Rate = new DriverDuty100AdditionalRate()
            {
                Option = DriverAdditionalRateEntity.RatesOptions.Percentage,
                Value = defaultRateAmount100Duty
            };

            contract.AdditionalRates.NightHoursRate = new DriverNightHoursAdditionalRate
            {
                Option = DriverAdditionalRateEntity.RatesOptions.Rate,
                Value = defaultRateAmountNightHours
            };

            contract.AdditionalRates.BonusRate = new DriverBonusAdditionalRate { Option = DriverAdditionalRateEntity.RatesOptions.None, Value = 0m };
            contract.AdditionalRates.TasksOvertimeRate = new DriverTasksOvertimeAdditionalRate() { Option = DriverAdditionalRateEntity.RatesOptions.Composite, Value = null };
            contract.AdditionalRates.DrivingHoursRate = new DriverDrivingHoursAdditionalRate { Option = DriverAdditionalRateEntity.RatesOptions.Percentage, Value = null };
        }
    }
}
