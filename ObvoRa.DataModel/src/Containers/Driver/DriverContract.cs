/*
 * Holds one driver employment contract as a change-notifying model, covering pay, tax, insurance,
 * allowances, invoice generation and per-country qualification settings, and links a main contract
 * to its annexes through Parent and Annexes. Each settable property stores the value and then
 * raises PropertyChanged through Caliburn's PropertyChangedBase, so bound views refresh.
 * CreateAnnex builds an annex hung under the main contract, and RefreshAnnexEndDate then ends it
 * on the parent's end date or on the day before the next later sibling annex. The date checks
 * answer whether a contract covers a day, a period or another contract, with a main contract
 * treated as inactive on any day one of its annexes covers. Clone deep-copies the annex tree and
 * nested option objects, while CreateSnapshot copies only a chosen subset into a
 * DriverContractSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using static ObvoRa.DataAccess.Entities.DriverContractEntity;

namespace ObvoRa.DataModel.Containers.Driver
{
    /// <summary>
    /// Setters here notify on every assignment, including when the new value equals the old one,
    /// because none of them compares before raising the change.
    /// </summary>
    public class DriverContract : PropertyChangedBase
    {
        /// <summary>
        /// A 40-hour week exposed for callers; the WeekWorkTimeHours field below starts at the int
        /// default of 0, because the constructor does not apply this value.
        /// </summary>
        public const int DefaultWeekWorkTimeHours = 40;

        #region Properties

        private DateTime _created;
        private DateTime _startDate;
        private DateTime? _endDate;
        /// <summary>
        /// Starts as a fresh instance so WorkTime is non-null on a new contract, but the setter
        /// accepts null, which is why Clone and CreateSnapshot test it before cloning.
        /// </summary>
        private WorkTimeFraction _workTime = new WorkTimeFraction();
        private int _weekWorkTimeHours;
        private decimal _contractRate;

        private bool _reduceMonthRate;
        private bool _reduceContractDataForSickLeave;
        private bool _reduceContractDataForLeave;
        private bool _reduceContractDataForNotPaidLeave;
        private decimal? _contractNettoRate;
        private decimal? _additionalNettoRate;
        private NettoRateType _nettoType;
        private bool _isNewOrderEnabled;
        private bool _includePit;
        private bool _homelandTaxResidence;
        private bool _isPpkEnabled;
        private decimal _ppkEmployee;
        private decimal _ppkEmployer;
        private bool _isSecondThresholdTaxEnabled;
        private decimal? _taxBaseSummary;
        private bool _reduceDeductionForSickLeave;
        private bool _reduceDeductionForLeave;
        private bool _reduceDeductionForNotPaidLeave;
        private bool _isAdditionForLaundryEnabled;
        private bool _reduceAdditionForLaundry;
        private decimal _additionForLaundry;
        private DriverContractEntity.AdditionType _additionForLaundryType;
        private bool _isDeductionForMedicalInsuranceEnabled;
        private decimal _deductionForMedicalInsurance;
        private CivilLawCostsOfIncomeType _civilLawIncomeCosts;
        private bool _includeSickInsurance;
        private bool _includeSocialInsurance;
        private bool _isTaxExempt;
        private TaxCostsType _increasedTaxCosts;
        private CivilLawCostsOfIncomeType _increasedCivilLawCostsOfIncome;
        private bool _includeTaxFreeAmount;
        private TaxFreeAmountValue _taxFreeAmount;
        private bool _isTaxOldVersionDisabled;
        private bool _isMinimalContractRate;
        private bool _isAnnex;
        /// <summary>
        /// This and the other nested option objects below start non-null for the same reason as
        /// _workTime, and Clone copies each of them separately instead of sharing them.
        /// </summary>
        private DriverAdditionalRates _additionalRates = new DriverAdditionalRates();
        private DriverAdditionalRatesOptions _additionalRatesOptions = new DriverAdditionalRatesOptions();
        private bool _overtimeAlwaysAs100;
        private ContractType _type;
        private bool _personalScheduleMode;
        private bool _calculateDutyInCivilLawAgreement;
        private bool _mapActivityForCivilAgreement;
        private DriverContractLeaveConfiguration _leaveConfiguration = new DriverContractLeaveConfiguration();
        private SettlementType _settlement;
        private DriverLumpSumRates _lumpSumRates = new DriverLumpSumRates();
        private DriverLumpSumOptions _lumpSumOptions = new DriverLumpSumOptions();
        /// <summary>
        /// Null on a main contract; on an annex it points at the main contract, and CreateAnnex
        /// keeps it one level deep by never pointing it at another annex.
        /// </summary>
        private DriverContract _parent;
        /// <summary>
        /// Filled on the main contract; IsContractActive(DateTime) and Clone both walk it
        /// recursively.
        /// </summary>
        private List<DriverContract> _annexes = new List<DriverContract>();
        /// <summary>
        /// These per-country qualification values are set to -1 by the constructor instead of
        /// staying at the enum default of 0.
        /// </summary>
        private FranceDriverQualificationsType _driverQualifications;
        private AustriaDriverQualificationsType _driverQualificationsAustria;
        private BelgiumDriverQualificationsType _driverQualificationsBelgium;
        private FinlandDriverQualificationsType _driverQualificationsFinland;
        private ItalyDriverQualificationsType _driverQualificationsItaly;
        private LuxembourgDriverQualificationsType _driverQualificationsLuxembourg;
        private DenmarkDriverQualificationsType _driverQualificationsDenmark;
        private bool _skipForeignMinimalAmountCalculation;
        private bool _skipAllowanceForMinimalAmount;
        private bool _skipAccommodationForMinimalAmount;
        private bool _additionForDirtyWorkInAustria;
        private bool _additionForStrenuousWorkInAustria;
        private bool _secondAdditionForStrenuousWorkInAustria;
        private bool _additionForNightDutyInAustria;
        private bool _additionForNightShiftInAustria;
        private bool _alimonyDeduction;
        private bool _skipAccommodationGeneration;
        private bool _skipSanitarityGeneration;
        private bool _skipSanitarityInvoiceGeneration;
        private bool _skipAccommodationInvoiceGeneration;
        private bool _enabledNewOrderSecondEdition;

        /// <summary>
        /// Has no change notification. RefreshAnnexEndDate uses it to leave the annex itself out of
        /// its sibling list, so contracts sharing an id, such as unsaved ones still at 0, drop each
        /// other out of that list too.
        /// </summary>
        public long ContractId
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on each read from today's date with the time stripped, and raises no change
        /// notification of its own. On a main contract it reads false on days one of its annexes
        /// covers.
        /// </summary>
        public bool IsContractNowActive => IsContractActive(DateTime.Now.Date);

        public DateTime Created
        {
            get => _created;
            set
            {
                _created = value;
                // The expression overload takes the property name from the lambda, so the raised
                // name follows a rename of the property.
                NotifyOfPropertyChange(() => Created);
            }
        }

        /// <summary>
        /// Changing this does not recompute EndDate on this annex or its siblings;
        /// RefreshAnnexEndDate has to be called for that.
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        /// <summary>
        /// Null means open-ended; CheckContractDatesForDay, IsContractDisjunctive and both
        /// IsContractActive overloads treat null as having no end.
        /// </summary>
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        }

        /// <summary>
        /// Chooses by Parent, not by IsAnnex: an annex with Parent set reports the main contract's
        /// start, for example a main contract starting 1 Jan and an annex starting 1 Mar gives 1
        /// Jan here for both.
        /// </summary>
        public DateTime MainContractStartDate => Parent != null ? Parent.StartDate : StartDate;

        public DateTime? MainContractEndDate => Parent != null ? Parent.EndDate : EndDate;

        /// <summary>
        /// Null for a contract without Parent, so a main contract reports no annex dates while an
        /// annex reports its own StartDate and EndDate here.
        /// </summary>
        public DateTime? AnnexStartDate => Parent != null ? (DateTime?)StartDate : null;

        public DateTime? AnnexEndDate => Parent != null ? EndDate : null;

        public WorkTimeFraction WorkTime
        {
            get => _workTime;
            set
            {
                _workTime = value;
                NotifyOfPropertyChange(() => WorkTime);
            }
        }

        public int WeekWorkTimeHours
        {
            get => _weekWorkTimeHours;
            set
            {
                _weekWorkTimeHours = value;
                NotifyOfPropertyChange(() => WeekWorkTimeHours);
            }
        }

        public decimal ContractRate
        {
            get => _contractRate;
            set
            {
                _contractRate = value;
                NotifyOfPropertyChange(() => ContractRate);
            }
        }

        public bool ReduceMonthRate
        {
            get => _reduceMonthRate;
            set
            {
                _reduceMonthRate = value;
                NotifyOfPropertyChange(() => ReduceMonthRate);
            }
        }

        public bool ReduceContractDataForSickLeave
        {
            get => _reduceContractDataForSickLeave;
            set
            {
                _reduceContractDataForSickLeave = value;
                NotifyOfPropertyChange(() => ReduceContractDataForSickLeave);
            }
        }

        public bool ReduceContractDataForLeave
        {
            get => _reduceContractDataForLeave;
            set
            {
                _reduceContractDataForLeave = value;
                NotifyOfPropertyChange(() => ReduceContractDataForLeave);
            }
        }

        public bool ReduceContractDataForNotPaidLeave
        {
            get => _reduceContractDataForNotPaidLeave;
            set
            {
                _reduceContractDataForNotPaidLeave = value;
                NotifyOfPropertyChange(() => ReduceContractDataForNotPaidLeave);
            }
        }

        public decimal? ContractNettoRate
        {
            get => _contractNettoRate;
            set
            {
                _contractNettoRate = value;
                NotifyOfPropertyChange(() => ContractNettoRate);
            }
        }

        public decimal? AdditionalNettoRate
        {
            get => _additionalNettoRate;
            set
            {
                _additionalNettoRate = value;
                NotifyOfPropertyChange(() => AdditionalNettoRate);
            }
        }

        public NettoRateType NettoType
        {
            get => _nettoType;
            set
            {
                _nettoType = value;
                NotifyOfPropertyChange(() => NettoType);
            }
        }

        public bool IsNewOrderEnabled
        {
            get => _isNewOrderEnabled;
            set
            {
                _isNewOrderEnabled = value;
                NotifyOfPropertyChange(() => IsNewOrderEnabled);
            }
        }

        /// <summary>
        /// Starts true from the constructor.
        /// </summary>
        public bool IncludePit
        {
            get => _includePit;
            set
            {
                _includePit = value;
                NotifyOfPropertyChange(() => IncludePit);
            }
        }

        /// <summary>
        /// Starts true from the constructor and is one of the values CreateSnapshot carries over.
        /// </summary>
        public bool HomelandTaxResidence
        {
            get => _homelandTaxResidence;
            set
            {
                _homelandTaxResidence = value;
                NotifyOfPropertyChange(() => HomelandTaxResidence);
            }
        }

        public bool IsPpkEnabled
        {
            get => _isPpkEnabled;
            set
            {
                _isPpkEnabled = value;
                NotifyOfPropertyChange(() => IsPpkEnabled);
            }
        }

        /// <summary>
        /// Starts at 2.0 from the constructor, while PpkEmployer below starts at 1.5.
        /// </summary>
        public decimal PpkEmployee
        {
            get => _ppkEmployee;
            set
            {
                _ppkEmployee = value;
                NotifyOfPropertyChange(() => PpkEmployee);
            }
        }

        public decimal PpkEmployer
        {
            get => _ppkEmployer;
            set
            {
                _ppkEmployer = value;
                NotifyOfPropertyChange(() => PpkEmployer);
            }
        }

        public bool IsSecondThresholdTaxEnabled
        {
            get => _isSecondThresholdTaxEnabled;
            set
            {
                _isSecondThresholdTaxEnabled = value;
                NotifyOfPropertyChange(() => IsSecondThresholdTaxEnabled);
            }
        }

        public decimal? TaxBaseSummary
        {
            get => _taxBaseSummary;
            set
            {
                _taxBaseSummary = value;
                NotifyOfPropertyChange(() => TaxBaseSummary);
            }
        }

        public bool ReduceDeductionForSickLeave
        {
            get => _reduceDeductionForSickLeave;
            set
            {
                _reduceDeductionForSickLeave = value;
                NotifyOfPropertyChange(() => ReduceDeductionForSickLeave);
            }
        }

        public bool ReduceDeductionForLeave
        {
            get => _reduceDeductionForLeave;
            set
            {
                _reduceDeductionForLeave = value;
                NotifyOfPropertyChange(() => ReduceDeductionForLeave);
            }
        }

        public bool ReduceDeductionForNotPaidLeave
        {
            get => _reduceDeductionForNotPaidLeave;
            set
            {
                _reduceDeductionForNotPaidLeave = value;
                NotifyOfPropertyChange(() => ReduceDeductionForNotPaidLeave);
            }
        }

        public bool IsAdditionForLaundryEnabled
        {
            get => _isAdditionForLaundryEnabled;
            set
            {
                _isAdditionForLaundryEnabled = value;
                NotifyOfPropertyChange(() => IsAdditionForLaundryEnabled);
            }
        }

        public bool ReduceAdditionForLaundry
        {
            get => _reduceAdditionForLaundry;
            set
            {
                _reduceAdditionForLaundry = value;
                NotifyOfPropertyChange(() => ReduceAdditionForLaundry);
            }
        }

        public decimal AdditionForLaundry
        {
            get => _additionForLaundry;
            set
            {
                _additionForLaundry = value;
                NotifyOfPropertyChange(() => AdditionForLaundry);
            }
        }

        public DriverContractEntity.AdditionType AdditionForLaundryType
        {
            get => _additionForLaundryType;
            set
            {
                _additionForLaundryType = value;
                NotifyOfPropertyChange(() => AdditionForLaundryType);
            }
        }

        public bool IsDeductionForMedicalInsuranceEnabled
        {
            get => _isDeductionForMedicalInsuranceEnabled;
            set
            {
                _isDeductionForMedicalInsuranceEnabled = value;
                NotifyOfPropertyChange(() => IsDeductionForMedicalInsuranceEnabled);
            }
        }

        public decimal DeductionForMedicalInsurance
        {
            get => _deductionForMedicalInsurance;
            set
            {
                _deductionForMedicalInsurance = value;
                NotifyOfPropertyChange(() => DeductionForMedicalInsurance);
            }
        }

        public CivilLawCostsOfIncomeType CivilLawIncomeCosts
        {
            get => _civilLawIncomeCosts;
            set
            {
                _civilLawIncomeCosts = value;
                NotifyOfPropertyChange(() => CivilLawIncomeCosts);
            }
        }

        public bool IncludeSickInsurance
        {
            get => _includeSickInsurance;
            set
            {
                _includeSickInsurance = value;
                NotifyOfPropertyChange(() => IncludeSickInsurance);
            }
        }

        /// <summary>
        /// Starts true from the constructor.
        /// </summary>
        public bool IncludeSocialInsurance
        {
            get => _includeSocialInsurance;
            set
            {
                _includeSocialInsurance = value;
                NotifyOfPropertyChange(() => IncludeSocialInsurance);
            }
        }

        public bool IsTaxExempt
        {
            get => _isTaxExempt;
            set
            {
                _isTaxExempt = value;
                NotifyOfPropertyChange(() => IsTaxExempt);
            }
        }

        public TaxCostsType IncreasedTaxCosts
        {
            get => _increasedTaxCosts;
            set
            {
                _increasedTaxCosts = value;
                NotifyOfPropertyChange(() => IncreasedTaxCosts);
            }
        }

        public CivilLawCostsOfIncomeType IncreasedCivilLawCostsOfIncome
        {
            get => _increasedCivilLawCostsOfIncome;
            set
            {
                _increasedCivilLawCostsOfIncome = value;
                NotifyOfPropertyChange(() => IncreasedCivilLawCostsOfIncome);
            }
        }

        public bool IncludeTaxFreeAmount
        {
            get => _includeTaxFreeAmount;
            set
            {
                _includeTaxFreeAmount = value;
                NotifyOfPropertyChange(() => IncludeTaxFreeAmount);
            }
        }

        public TaxFreeAmountValue TaxFreeAmount
        {
            get => _taxFreeAmount;
            set
            {
                _taxFreeAmount = value;
                NotifyOfPropertyChange(() => TaxFreeAmount);
            }
        }

        public bool IsTaxOldVersionDisabled
        {
            get => _isTaxOldVersionDisabled;
            set
            {
                _isTaxOldVersionDisabled = value;
                NotifyOfPropertyChange(() => IsTaxOldVersionDisabled);
            }
        }

        public bool IsMinimalContractRate
        {
            get => _isMinimalContractRate;
            set
            {
                _isMinimalContractRate = value;
                NotifyOfPropertyChange(() => IsMinimalContractRate);
            }
        }

        /// <summary>
        /// Set independently of Parent. CreateAnnex reads it to decide whether the new annex hangs
        /// under this contract or under this contract's Parent, and RefreshAnnexEndDate acts only
        /// when it is true and Parent is also set.
        /// </summary>
        public bool IsAnnex
        {
            get => _isAnnex;
            set
            {
                _isAnnex = value;
                NotifyOfPropertyChange(() => IsAnnex);
            }
        }

        public DriverAdditionalRates AdditionalRates
        {
            get => _additionalRates;
            set
            {
                _additionalRates = value;
                NotifyOfPropertyChange(() => AdditionalRates);
            }
        }

        public DriverAdditionalRatesOptions AdditionalRatesOptions
        {
            get => _additionalRatesOptions;
            set
            {
                _additionalRatesOptions = value;
                NotifyOfPropertyChange(() => AdditionalRatesOptions);
            }
        }

        public bool OvertimeAlwaysAs100
        {
            get => _overtimeAlwaysAs100;
            set
            {
                _overtimeAlwaysAs100 = value;
                NotifyOfPropertyChange(() => OvertimeAlwaysAs100);
            }
        }

        public ContractType Type
        {
            get => _type;
            set
            {
                _type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        public bool PersonalScheduleMode
        {
            get => _personalScheduleMode;
            set
            {
                _personalScheduleMode = value;
                NotifyOfPropertyChange(() => PersonalScheduleMode);
            }
        }

        public bool CalculateDutyInCivilLawAgreement
        {
            get => _calculateDutyInCivilLawAgreement;
            set
            {
                _calculateDutyInCivilLawAgreement = value;
                NotifyOfPropertyChange(() => CalculateDutyInCivilLawAgreement);
            }
        }

        public bool MapActivityForCivilAgreement
        {
            get => _mapActivityForCivilAgreement;
            set
            {
                _mapActivityForCivilAgreement = value;
                NotifyOfPropertyChange(() => MapActivityForCivilAgreement);
            }
        }

        public DriverContractLeaveConfiguration LeaveConfiguration
        {
            get => _leaveConfiguration;
            set
            {
                _leaveConfiguration = value;
                NotifyOfPropertyChange(() => LeaveConfiguration);
            }
        }

        public SettlementType Settlement
        {
            get => _settlement;
            set
            {
                _settlement = value;
                NotifyOfPropertyChange(() => Settlement);
            }
        }

        public DriverLumpSumRates LumpSumRates
        {
            get => _lumpSumRates;
            set
            {
                _lumpSumRates = value;
                NotifyOfPropertyChange(() => LumpSumRates);
            }
        }

        public DriverLumpSumOptions LumpSumOptions
        {
            get => _lumpSumOptions;
            set
            {
                _lumpSumOptions = value;
                NotifyOfPropertyChange(() => LumpSumOptions);
            }
        }

        /// <summary>
        /// Assigning a parent does not add this contract to that parent's Annexes list, so both
        /// links have to be kept in step by the caller.
        /// </summary>
        public DriverContract Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                NotifyOfPropertyChange(() => Parent);
            }
        }

        /// <summary>
        /// Replacing the list raises a notification, but adding or removing items in the existing
        /// list does not.
        /// </summary>
        public List<DriverContract> Annexes
        {
            get => _annexes;
            set
            {
                _annexes = value;
                NotifyOfPropertyChange(() => Annexes);
            }
        }

        public FranceDriverQualificationsType DriverQualifications
        {
            get => _driverQualifications;
            set
            {
                _driverQualifications = value;
                NotifyOfPropertyChange(() => DriverQualifications);
            }
        }

        public AustriaDriverQualificationsType DriverQualificationsAustria
        {
            get => _driverQualificationsAustria;
            set
            {
                _driverQualificationsAustria = value;
                NotifyOfPropertyChange(() => DriverQualificationsAustria);
            }
        }

        public BelgiumDriverQualificationsType DriverQualificationsBelgium
        {
            get => _driverQualificationsBelgium;
            set
            {
                _driverQualificationsBelgium = value;
                NotifyOfPropertyChange(() => DriverQualificationsBelgium);
            }
        }

        public FinlandDriverQualificationsType DriverQualificationsFinland
        {
            get => _driverQualificationsFinland;
            set
            {
                _driverQualificationsFinland = value;
                NotifyOfPropertyChange(() => DriverQualificationsFinland);
            }
        }

        public ItalyDriverQualificationsType DriverQualificationsItaly
        {
            get => _driverQualificationsItaly;
            set
            {
                _driverQualificationsItaly = value;
                NotifyOfPropertyChange(() => DriverQualificationsItaly);
            }
        }

        public LuxembourgDriverQualificationsType DriverQualificationsLuxembourg
        {
            get => _driverQualificationsLuxembourg;
            set
            {
                _driverQualificationsLuxembourg = value;
                NotifyOfPropertyChange(() => DriverQualificationsLuxembourg);
            }
        }

        public DenmarkDriverQualificationsType DriverQualificationsDenmark
        {
            get => _driverQualificationsDenmark;
            set
            {
                _driverQualificationsDenmark = value;
                NotifyOfPropertyChange(() => DriverQualificationsDenmark);
            }
        }     

        public bool SkipForeignMinimalAmountCalculation
        {
            get => _skipForeignMinimalAmountCalculation;
            set
            {
                _skipForeignMinimalAmountCalculation = value;
                NotifyOfPropertyChange(() => SkipForeignMinimalAmountCalculation);
            }
        }

        public bool SkipAllowanceForMinimalAmount
        {
            get => _skipAllowanceForMinimalAmount;
            set
            {
                _skipAllowanceForMinimalAmount = value;
                NotifyOfPropertyChange(() => SkipAllowanceForMinimalAmount);
            }
        }

        public bool SkipAccommodationForMinimalAmount
        {
            get => _skipAccommodationForMinimalAmount;
            set
            {
                _skipAccommodationForMinimalAmount = value;
                NotifyOfPropertyChange(() => SkipAccommodationForMinimalAmount);
            }
        }

        public bool AdditionForDirtyWorkInAustria
        {
            get => _additionForDirtyWorkInAustria;
            set
            {
                _additionForDirtyWorkInAustria = value;
                NotifyOfPropertyChange(() => AdditionForDirtyWorkInAustria);
            }
        }

        public bool AdditionForStrenuousWorkInAustria
        {
            get => _additionForStrenuousWorkInAustria;
            set
            {
                _additionForStrenuousWorkInAustria = value;
                NotifyOfPropertyChange(() => AdditionForStrenuousWorkInAustria);
            }
        }

        public bool SecondAdditionForStrenuousWorkInAustria
        {
            get => _secondAdditionForStrenuousWorkInAustria;
            set
            {
                _secondAdditionForStrenuousWorkInAustria = value;
                NotifyOfPropertyChange(() => SecondAdditionForStrenuousWorkInAustria);
            }
        }

        public bool AdditionForNightDutyInAustria
        {
            get => _additionForNightDutyInAustria;
            set
            {
                _additionForNightDutyInAustria = value;
                NotifyOfPropertyChange(() => AdditionForNightDutyInAustria);
            }
        }

        public bool AdditionForNightShiftInAustria
        {
            get => _additionForNightShiftInAustria;
            set
            {
                _additionForNightShiftInAustria = value;
                NotifyOfPropertyChange(() => AdditionForNightShiftInAustria);
            }
        }

        public bool AlimonyDeduction
        {
            get => _alimonyDeduction;
            set
            {
                _alimonyDeduction = value;
                NotifyOfPropertyChange(() => AlimonyDeduction);
            }
        }

        public bool SkipAccommodationGeneration
        {
            get => _skipAccommodationGeneration;
            set
            {
                _skipAccommodationGeneration = value;
                NotifyOfPropertyChange(() => SkipAccommodationGeneration);
            }
        }

        public bool SkipSanitarityGeneration
        {
            get => _skipSanitarityGeneration;
            set
            {
                _skipSanitarityGeneration = value;
                NotifyOfPropertyChange(() => SkipSanitarityGeneration);
            }
        }

        public bool SkipSanitarityInvoiceGeneration
        {
            get => _skipSanitarityInvoiceGeneration;
            set
            {
                _skipSanitarityInvoiceGeneration = value;
                NotifyOfPropertyChange(() => SkipSanitarityInvoiceGeneration);
            }
        }

        public bool SkipAccommodationInvoiceGeneration
        {
            get => _skipAccommodationInvoiceGeneration;
            set
            {
                _skipAccommodationInvoiceGeneration = value;
                NotifyOfPropertyChange(() => SkipAccommodationInvoiceGeneration);
            }
        }

        public bool EnabledNewOrderSecondEdition
        {
            get => _enabledNewOrderSecondEdition;
            set
            {
                _enabledNewOrderSecondEdition = value;
                NotifyOfPropertyChange(() => EnabledNewOrderSecondEdition);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a new annex that starts today. Called on an annex, it hangs the new one under
        /// that annex's main contract, so annexes never nest. The new annex is not added to
        /// Parent.Annexes here. Example: a main contract ending 31 Dec with one annex starting next
        /// month gives a new annex ending the day before that annex starts.
        /// </summary>
        public DriverContract CreateAnnex()
        {
            // Parent and IsAnnex must both be set before RefreshAnnexEndDate runs, or its guard
            // returns early and EndDate stays null.
            var newAnnex = new DriverContract
            {
                Parent = IsAnnex ? Parent : this,
                StartDate = DateTime.Now.Date,
                IsAnnex = true
            };

            // Without this call the annex keeps a null EndDate and reads as open-ended even when
            // its parent has an end date.
            newAnnex.RefreshAnnexEndDate();

            return newAnnex;
        }

        /// <summary>
        /// Only annexes that have a Parent change here. When no sibling starts after this annex,
        /// the parent's EndDate is kept, and that value may be null, which leaves the annex
        /// open-ended. Earlier siblings are not touched, so after a new annex is added, each
        /// earlier annex needs its own call before it ends on the day before the new one.
        /// </summary>
        public void RefreshAnnexEndDate()
        {
            if (!IsAnnex || Parent == null)
                return;

            // The parent's end is the latest this annex can run, and the loop can only move it
            // earlier.
            var endDate = Parent.EndDate;
            // Walks the sibling annexes from latest start to earliest and stops at the first one
            // starting on or before this annex, so the last assignment is the day before the earliest
            // sibling that starts after this annex. Example: parent ends 31 Dec, siblings
            // start 1 Mar and 1 Jun, this annex starts 1 Feb; the loop visits 1 Jun, then 1 Mar,
            // and the end date becomes 28 or 29 Feb.
            foreach (var annex in Parent.Annexes.Where(x => x.ContractId != ContractId).OrderByDescending(x => x.StartDate))
            {
                if (annex.StartDate <= StartDate)
                    break;

                // A sibling starting on the same day as this annex does not end it, so the end
                // date never falls before the start date.
                endDate = annex.StartDate.AddDays(-1);
            }

            // Assigning through the property raises EndDate notification even when the date did
            // not change.
            EndDate = endDate;
        }

        /// <summary>
        /// A contract counts as active on a day only when its dates cover that day and none of its
        /// annexes is active then. Example: main 1 Jan open-ended, annex 1 Mar to 31 May: on 15 Apr
        /// the main contract returns false and the annex true; on 15 Jun the main contract returns
        /// true again. An annex normally has an empty Annexes list, so it falls through to its own
        /// dates.
        /// </summary>
        public bool IsContractActive(DateTime day)
        {
            if (Annexes.Any(x => x.IsContractActive(day)))
                return false;

            return CheckContractDatesForDay(day);
        }

        /// <summary>
        /// Both ends are inclusive, so a contract from 1 Mar to 31 May covers 1 Mar and 31 May. The
        /// comparisons include the time of day, so a day with a time after midnight on the end date
        /// fails the second test; callers pass bare dates, as IsContractNowActive does.
        /// </summary>
        public bool CheckContractDatesForDay(DateTime day)
        {
            if (day >= StartDate && EndDate == null)
                return true;

            if (StartDate <= day && EndDate != null && EndDate.Value >= day)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true only when the two date ranges provably do not overlap; two open-ended
        /// contracts always overlap and give false. The comparisons are strict, so touching ranges
        /// count as overlapping: this 1 Jan to 31 Mar against another from 1 Apr gives true, but
        /// against one from 31 Mar gives false. A null argument throws on the first property
        /// access.
        /// </summary>
        public bool IsContractDisjunctive(DriverContract contractToCheckWith)
        {
            // The other contract never ends, so this one is clear only if it ends before the other
            // begins.
            if (contractToCheckWith.EndDate == null && EndDate != null && contractToCheckWith.StartDate > EndDate)
                return true;

            // Both bounded: this one is clear when it lies wholly before or wholly after the
            // other.
            if (contractToCheckWith.EndDate != null && EndDate != null)
            {
                if (StartDate < contractToCheckWith.StartDate && EndDate < contractToCheckWith.StartDate)
                    return true;

                if (StartDate > contractToCheckWith.EndDate && EndDate > contractToCheckWith.EndDate)
                    return true;
            }

            // This contract never ends, so it is clear only when it starts after the other has
            // ended.
            if (EndDate == null && contractToCheckWith.EndDate != null && StartDate > contractToCheckWith.EndDate)
                return true;

            return false;
        }

        /// <summary>
        /// True when the contract overlaps the inclusive period at any point; annexes are not
        /// consulted, unlike the single-day overload. Example: contract 1 Mar to 31 May against May
        /// gives true, against June gives false because 1 Jun is after 31 May.
        /// </summary>
        public bool IsContractActive(DateTime periodStartDate, DateTime periodEndDate)
        {
            // Open-ended contracts need the period to end strictly after the start here, but a
            // period ending exactly on the start day still returns true through the next test.
            if (periodEndDate > StartDate && EndDate == null)
                return true;

            // With a null EndDate the lifted comparison periodStartDate > EndDate is false, so the
            // negation is true and this test alone also covers open-ended contracts whenever the
            // period ends on or after StartDate.
            if (periodEndDate >= StartDate && !(periodStartDate > EndDate))
                return true;

            return false;
        }

        /// <summary>
        /// Copies dates, rate, type, settlement, weekly hours, every country qualification and the
        /// tax residence flag into a separate DriverContractSnapshot; tax, insurance, leave and
        /// option settings and the Parent and Annexes links are not carried over.
        /// </summary>
        public DriverContractSnapshot CreateSnapshot()
        {
            var snapshot = new DriverContractSnapshot
            {
                StartDate = StartDate,
                EndDate = EndDate,
                IsAnnex = IsAnnex,
                ContractRate = ContractRate,
                Type = Type,
                Settlement = Settlement,
                WeekWorkTimeHours = WeekWorkTimeHours,
                DriverQualifications = DriverQualifications,
                DriverQualificationsAustria = DriverQualificationsAustria,
                DriverQualificationsBelgium = DriverQualificationsBelgium,
                DriverQualificationsItaly = DriverQualificationsItaly,
                DriverQualificationsLuxembourg = DriverQualificationsLuxembourg,
                DriverQualificationsFinland = DriverQualificationsFinland,
                DriverQualificationsDenmark = DriverQualificationsDenmark,
                HomelandTaxResidence = HomelandTaxResidence
            };

            // Nested rate objects are cloned rather than shared, so later edits to this contract
            // leave the snapshot unchanged.
            if (WorkTime != null)
            {
                snapshot.WorkTime = (WorkTimeFraction)WorkTime.Clone();
            }

            if (AdditionalRates != null)
            {
                snapshot.AdditionalRates = (DriverAdditionalRates)AdditionalRates.Clone();
            }

            if (LumpSumRates != null)
            {
                snapshot.LumpSumRates = (DriverLumpSumRates)LumpSumRates.Clone();
            }

            return snapshot;
        }  

        /// <summary>
        /// MemberwiseClone copies every field, so value fields match the source and the top-level
        /// clone keeps the source's Parent reference; the reference fields handled below are then
        /// replaced with copies.
        /// </summary>
        public DriverContract Clone()
        {
            var clonedInstance = (DriverContract)MemberwiseClone();

            // Each annex is cloned recursively, which also clones any annexes it holds, and the
            // new list goes through the setter so the clone raises an Annexes notification.
            clonedInstance.Annexes = Annexes.Select(x => x.Clone()).ToList();
            // Without reparenting, the cloned annexes would still point at the source contract, so
            // their main contract dates and RefreshAnnexEndDate would read the source instead of
            // the clone.
            clonedInstance.Annexes.ForEach(x => x.Parent = clonedInstance);

            // Each nested object is cloned when present so edits made through the clone do not
            // reach the source contract; a null stays null because MemberwiseClone already copied
            // it.
            if (WorkTime != null)
            {
                clonedInstance.WorkTime = (WorkTimeFraction)WorkTime.Clone();
            }

            if (LeaveConfiguration != null)
            {
                clonedInstance.LeaveConfiguration = (DriverContractLeaveConfiguration)LeaveConfiguration.Clone();
            }

            if (AdditionalRates != null)
            {
                clonedInstance.AdditionalRates = (DriverAdditionalRates)AdditionalRates.Clone();
            }

            if (AdditionalRatesOptions != null)
            {
                clonedInstance.AdditionalRatesOptions = (DriverAdditionalRatesOptions)AdditionalRatesOptions.Clone();
            }

            if (LumpSumRates != null)
            {
                clonedInstance.LumpSumRates = (DriverLumpSumRates)LumpSumRates.Clone();
            }

            if (LumpSumOptions != null)
            {
                clonedInstance.LumpSumOptions = (DriverLumpSumOptions)LumpSumOptions.Clone();
            }

            return clonedInstance;
        }

        #endregion

        /// <summary>
        /// Sets the starting values of a new contract through the property setters, so each one
        /// raises a notification, though nothing can be subscribed yet while the constructor runs.
        /// </summary>
        public DriverContract()
        {
            // Each country qualification starts at -1 instead of the enum's zero member, and
            // CreateSnapshot passes these values through as they are.
            DriverQualifications = (FranceDriverQualificationsType)(-1);
            DriverQualificationsAustria = (AustriaDriverQualificationsType)(-1);
            DriverQualificationsItaly = (ItalyDriverQualificationsType)(-1);
            DriverQualificationsLuxembourg = (LuxembourgDriverQualificationsType)(-1);
            DriverQualificationsBelgium = (BelgiumDriverQualificationsType)(-1);
            DriverQualificationsFinland = (FinlandDriverQualificationsType)(-1);
            DriverQualificationsDenmark = (DenmarkDriverQualificationsType)(-1);

            // Starting PPK rates; a contract that never sets them keeps 1.5 for the employer and
            // 2.0 for the employee.
            PpkEmployer = 1.5m;
            PpkEmployee = 2.0m;
            // These three flags start true, while every other bool flag on the contract starts
            // false.
            IncludeSocialInsurance = true;
            HomelandTaxResidence = true;
            IncludePit = true;
        }
    }
}
