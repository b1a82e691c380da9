/*
 * Decides which pay components count toward leave pay, the leave pay base and sick-leave pay, and
 * works out each component's value from timesheet amounts. TimesheetLeavesConfiguration builds one
 * TimesheetLeavesConfigurationItem per component type from hard-coded defaults. It then overlays
 * the three flags from items loaded through TimesheetLeavesConfigurationItemStorage and caches the
 * merged list until Refresh is called. Each item maps its leave component type to a set of
 * TimesheetAmountComponentType values and sums the matching components over a list of
 * TimesheetAmounts. The base amount, the lump-sum settlement rates and the four rewards are
 * handled separately, the rewards through MonthPayroll.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Payroll;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// One row of the leave configuration: a component type, three inclusion flags, and the logic
    /// that turns a month's timesheet amounts into this component's value. It derives from
    /// Caliburn.Micro's PropertyChangedBase, so each flag setter raises a change notification that
    /// bound views can react to.
    /// </summary>
    public class TimesheetLeavesConfigurationItem : PropertyChangedBase
    {
        /// <summary>
        /// Backing fields for the notifying properties below; they start as the enum default and
        /// false until set by an initializer or by the overlay in
        /// TimesheetLeavesConfiguration.Configuration.
        /// </summary>
        private TimesheetLeavesComponentType _componentType;
        private bool _isLeaveComponent;
        private bool _isLeaveBaseComponent;
        private bool _isSickLeaveComponent;

        public TimesheetLeavesComponentType ComponentType
        {
            get { return _componentType; }
            // Stores the new type and notifies even if the value is unchanged; the type drives
            // Name, CalculateValue and GetMatchingAmountComponents, which all read it on each
            // call.
            set
            {
                _componentType = value;
                NotifyOfPropertyChange(() => ComponentType);
            }
        }

        /// <summary>
        /// Polish display label for the current ComponentType, recomputed on every read from the
        /// switch below rather than stored.
        /// </summary>
        public string Name
        {
            get
            {
                switch (ComponentType)
                {
                    case TimesheetLeavesComponentType.BaseAmount:
                        return "Zasadnicza";
                    case TimesheetLeavesComponentType.LumpSumAllRates:
                        return "Ryczałt za wszystkie składniki";
                    case TimesheetLeavesComponentType.LumpSumDuty:
                        return "Ryczałt za dyżur";
                    case TimesheetLeavesComponentType.LumpSumNightWork:
                        return "Ryczałt za nocne";
                    case TimesheetLeavesComponentType.LumpSumOvertime:
                        return "Ryczałt za nadgodziny";
                    case TimesheetLeavesComponentType.EuWork:
                        return "Ryczałt za UE";
                    case TimesheetLeavesComponentType.AllRatesLumpSumSettlementComponent:
                        return "Rozliczenie ryczałtów za wszystkie składniki";
                    case TimesheetLeavesComponentType.DutyLumpSumSettlementComponent:
                        return "Rozliczenie ryczałtów za dyżur";
                    case TimesheetLeavesComponentType.NightWorkLumpSumSettlementComponent:
                        return "Rozliczenie ryczałtów za nocne";
                    case TimesheetLeavesComponentType.OvertimeLumpSumSettlementComponent:
                        return "Rozliczenie ryczałtów za nadgodziny";
                    case TimesheetLeavesComponentType.DutyAmount:
                        return "Dyżur";
                    case TimesheetLeavesComponentType.NightWorkAmount:
                        return "Praca w porze nocnej";
                    case TimesheetLeavesComponentType.OvertimeAmount:
                        return "Nadgodziny";
                    case TimesheetLeavesComponentType.EuWorkToPay:
                        return "Rozliczenie ryczałtów za UE";
                    case TimesheetLeavesComponentType.Bonus:
                        return "Premia";
                    case TimesheetLeavesComponentType.RewardA:
                        return "Nagroda A";
                    case TimesheetLeavesComponentType.RewardB:
                        return "Nagroda B";
                    case TimesheetLeavesComponentType.RewardC:
                        return "Nagroda C";
                    case TimesheetLeavesComponentType.RewardD:
                        return "Nagroda D";
                    case TimesheetLeavesComponentType.Leaves:
                        return "Wynagrodzenie urlopowe";
                    case TimesheetLeavesComponentType.FixToMinimal:
                        return "Wyrównanie do wynagrodzenia minimalnego";
                }
                // Any component type not listed in the switch gets an empty label instead of an
                // exception.
                return "";
            }
        }

        /// <summary>
        /// Flag copied from storage by Configuration; in the defaults it is true for the lump sums,
        /// settlements, amounts, Bonus, RewardA and FixToMinimal, and false for RewardB, RewardC,
        /// RewardD and Leaves.
        /// </summary>
        public bool IsLeaveComponent
        {
            get { return _isLeaveComponent; }
            set
            {
                _isLeaveComponent = value;
                NotifyOfPropertyChange(() => IsLeaveComponent);
            }
        }

        /// <summary>
        /// Flag copied from storage by Configuration; in the defaults only BaseAmount, the four
        /// lump sums and EuWork start with it set.
        /// </summary>
        public bool IsLeaveBaseComponent
        {
            get { return _isLeaveBaseComponent; }
            set
            {
                _isLeaveBaseComponent = value;
                NotifyOfPropertyChange(() => IsLeaveBaseComponent);
            }
        }

        /// <summary>
        /// Flag copied from storage by Configuration; in the defaults it is false only for RewardB,
        /// RewardD and Leaves.
        /// </summary>
        public bool IsSickLeaveComponent
        {
            get { return _isSickLeaveComponent; }
            set
            {
                _isSickLeaveComponent = value;
                NotifyOfPropertyChange(() => IsSickLeaveComponent);
            }
        }
        /// <summary>
        /// Returns this component's total over all parts. BaseAmount sums BasicPayment directly.
        /// Every other type first keeps the AllComponentsToPay entries whose AmountComponentType is
        /// in GetMatchingAmountComponents. The three rate-based settlements sum RateValue of one
        /// rate class, the rewards pass the summed Amount to MonthPayroll, and the rest return that
        /// sum. An empty partAmounts list yields 0 on the plain sum paths, because Sum over nothing
        /// is 0.
        /// </summary>
        public decimal CalculateValue(List<TimesheetAmounts> partAmounts, MonthPayroll monthPayroll)
        {
            // The base amount ignores the component mapping entirely and adds up each part's
            // BasicPayment, so GetMatchingAmountComponents has no entry for BaseAmount.
            if (ComponentType == TimesheetLeavesComponentType.BaseAmount)
            {
                return partAmounts.Sum(x => x.BasicPayment);
            }

            // Flattens the matching pay components of every part into one list. A type with no
            // mapping gets an empty match list, so nothing is kept and the later sums give 0.
            var allComponentsToPay = partAmounts.SelectMany(x => x.AllComponentsToPay.Where(y => 
            GetMatchingAmountComponents().Any(z => z == y.AmountComponentType))).ToList();
            

            // AllRatesLumpSumSettlementComponent, NightWork and Overtime settlements all match the
            // same LumpSumSettlementComponent entries. These branches tell them apart by summing
            // only the RateValue of rates of one class, not the components' Amount.
            if (ComponentType == TimesheetLeavesComponentType.AllRatesLumpSumSettlementComponent)
            {
                return
                    allComponentsToPay.SelectMany(x => x.Rates.Where(y => y is TimesheetAllRatesRate))
                        .Sum(x => x.RateValue);
            }

            // Same pattern as above, restricted to TimesheetOvertimeRate instances.
            if (ComponentType == TimesheetLeavesComponentType.OvertimeLumpSumSettlementComponent)
            {
                return
                    allComponentsToPay.SelectMany(x => x.Rates.Where(y => y is TimesheetOvertimeRate))
                        .Sum(x => x.RateValue);
            }

            // Same pattern, restricted to TimesheetNightWorkRate instances;
            // DutyLumpSumSettlementComponent has no branch here and falls through to the Amount
            // sum below.
            if (ComponentType == TimesheetLeavesComponentType.NightWorkLumpSumSettlementComponent)
            {
                return
                    allComponentsToPay.SelectMany(x => x.Rates.Where(y => y is TimesheetNightWorkRate))
                        .Sum(x => x.RateValue);
            }

            // Plain sum of the matched components. For example, with OvertimeAmount and parts
            // holding OvertimeA 100, OvertimeSunday 50 and NightWork 30, only the first two match,
            // giving 150.
            var amount = allComponentsToPay.Sum(x => x.Amount);
            // All four rewards match the same Reward components, so they share this summed amount.
            // Each variant is passed to its own MonthPayroll method with false as the second
            // argument, and that method's result is returned.
            if (ComponentType == TimesheetLeavesComponentType.RewardA)
            {
                return monthPayroll.GetRewardA(amount, false);
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardB)
            {
                return monthPayroll.GetRewardB(amount, false);
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardC)
            {
                return monthPayroll.GetRewardC(amount, false);
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardD)
            {
                return monthPayroll.GetRewardD(amount, false);
            }
            // Reached by the lump sums, EuWork, Duty settlement, the amount types, EuWorkToPay,
            // Bonus, Leaves and FixToMinimal, whose value is the matched Amount total.
            return amount;
        }

        /// <summary>
        /// Maps the leave component type to the timesheet amount component types it collects. A
        /// fresh list is built on every call, and CalculateValue calls it once per inspected
        /// component. Types with no branch, including BaseAmount, get an empty list.
        /// </summary>
        public List<TimesheetAmountComponentType> GetMatchingAmountComponents()
        {
            if (ComponentType == TimesheetLeavesComponentType.LumpSumAllRates)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.LumpSumAllRates };
            }
            if (ComponentType == TimesheetLeavesComponentType.LumpSumDuty)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.LumpSumDuty };
            }
            if (ComponentType == TimesheetLeavesComponentType.LumpSumNightWork)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.LumpSumNightWork };
            }
            if (ComponentType == TimesheetLeavesComponentType.LumpSumOvertime)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.LumpSumOvertime };
            }
            if (ComponentType == TimesheetLeavesComponentType.EuWork)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.EuWork };
            }
            // This settlement shares LumpSumSettlementComponent with the NightWork and Overtime
            // settlements below; CalculateValue separates them by rate class.
            if (ComponentType == TimesheetLeavesComponentType.AllRatesLumpSumSettlementComponent)
            {
                return new List<TimesheetAmountComponentType>()
                {
                    TimesheetAmountComponentType.LumpSumSettlementComponent
                };
            }
            // Unlike the other three settlements, Duty has its own amount component type, and
            // CalculateValue sums its Amount rather than rates.
            if (ComponentType == TimesheetLeavesComponentType.DutyLumpSumSettlementComponent)
            {
                return new List<TimesheetAmountComponentType>()
                {
                    TimesheetAmountComponentType.DutyLumpSumSettlementComponent
                };
            }
            if (ComponentType == TimesheetLeavesComponentType.NightWorkLumpSumSettlementComponent)
            {
                return new List<TimesheetAmountComponentType>()
                {
                    TimesheetAmountComponentType.LumpSumSettlementComponent
                };
            }
            if (ComponentType == TimesheetLeavesComponentType.OvertimeLumpSumSettlementComponent)
            {
                return new List<TimesheetAmountComponentType>()
                {
                    TimesheetAmountComponentType.LumpSumSettlementComponent
                };
            }
            // Duty gathers both duty variants, so Duty50 and Duty100 amounts are added together.
            if (ComponentType == TimesheetLeavesComponentType.DutyAmount)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Duty50, TimesheetAmountComponentType.Duty100 };
            }
            if (ComponentType == TimesheetLeavesComponentType.NightWorkAmount)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.NightWork };
            }
            // Every overtime variant, including Sunday, holiday and their night-work forms, is
            // gathered into the single OvertimeAmount value.
            if (ComponentType == TimesheetLeavesComponentType.OvertimeAmount)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.OvertimeA, 
                    TimesheetAmountComponentType.OvertimeB,
                    TimesheetAmountComponentType.OvertimeHoliday,
                    TimesheetAmountComponentType.OvertimeHolidayNightWork,
                    TimesheetAmountComponentType.OvertimeSunday,
                    TimesheetAmountComponentType.OvertimeSundayAndHoliday,
                    TimesheetAmountComponentType.OvertimeSundayNightWork,
                    TimesheetAmountComponentType.OvertimeSundayAndHolidayNightWork };
            }
            if (ComponentType == TimesheetLeavesComponentType.EuWorkToPay)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.EuWorkToPay };
            }
            if (ComponentType == TimesheetLeavesComponentType.Bonus)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Bonus };
            }
            // RewardA to RewardD all read the same Reward components and differ only in the
            // MonthPayroll method CalculateValue applies afterward.
            if (ComponentType == TimesheetLeavesComponentType.RewardA)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Reward };
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardB)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Reward };
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardC)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Reward };
            }
            if (ComponentType == TimesheetLeavesComponentType.RewardD)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.Reward };
            }
            if (ComponentType == TimesheetLeavesComponentType.Leaves)
            {
                return new List<TimesheetAmountComponentType>() { TimesheetAmountComponentType.AdditionForLeaveComponent };
            }
            if (ComponentType == TimesheetLeavesComponentType.FixToMinimal)
            {
                return new List<TimesheetAmountComponentType>() {TimesheetAmountComponentType.FixToMinimal };
            }
            // Fallback for types not mapped above, which makes CalculateValue return 0 for them,
            // except BaseAmount, which is handled before this is consulted.
            return new List<TimesheetAmountComponentType>();
        }
    }

    /// <summary>
    /// Holds the merged leave configuration: defaults overlaid with stored flags, loaded on first
    /// use and kept until Refresh.
    /// </summary>
    public class TimesheetLeavesConfiguration
    {
        /// <summary>
        /// Source of the database unit of work used each time GetItems loads the stored items.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Cached merged list; null means not yet built or cleared by Refresh, which triggers a
        /// rebuild on the next Configuration read.
        /// </summary>
        private List<TimesheetLeavesConfigurationItem> _configuration;

        public TimesheetLeavesConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Returns a new list of the 21 supported component types on each read. It is in the same
        /// order as GetDefaultConfiguration, which has exactly one item for each of these types.
        /// </summary>
        public List<TimesheetLeavesComponentType> AvailableComponentTypes
        {
            get
            {
                return new List<TimesheetLeavesComponentType>()
                {
                    TimesheetLeavesComponentType.BaseAmount,
                    TimesheetLeavesComponentType.LumpSumAllRates,
                        TimesheetLeavesComponentType.LumpSumDuty,
                        TimesheetLeavesComponentType.LumpSumOvertime,
                        TimesheetLeavesComponentType.LumpSumNightWork,
                        TimesheetLeavesComponentType.EuWork,
                        TimesheetLeavesComponentType.AllRatesLumpSumSettlementComponent,
                        TimesheetLeavesComponentType.DutyLumpSumSettlementComponent,
                        TimesheetLeavesComponentType.NightWorkLumpSumSettlementComponent,
                        TimesheetLeavesComponentType.OvertimeLumpSumSettlementComponent,
                        TimesheetLeavesComponentType.DutyAmount,
                        TimesheetLeavesComponentType.NightWorkAmount,
                        TimesheetLeavesComponentType.OvertimeAmount,
                        TimesheetLeavesComponentType.EuWorkToPay,
                        TimesheetLeavesComponentType.Bonus,
                        TimesheetLeavesComponentType.RewardA,
                        TimesheetLeavesComponentType.RewardB,
                        TimesheetLeavesComponentType.RewardC,
                        TimesheetLeavesComponentType.RewardD,
                        TimesheetLeavesComponentType.Leaves,
                        TimesheetLeavesComponentType.FixToMinimal
                };
            }
        }

        /// <summary>
        /// Lazily builds the configuration: takes the defaults, then copies the three flags from
        /// each stored item onto the default item with the same ComponentType. The same list
        /// instance is returned until Refresh clears it, so changes made to its items are seen by
        /// every caller.
        /// </summary>
        public List<TimesheetLeavesConfigurationItem> Configuration
        {
            get
            {
                if (_configuration == null)
                {
                    _configuration = GetDefaultConfiguration();
                    // The defaults are created before storage is read, so every supported type is
                    // present even when nothing is stored, and stored flags replace the defaults
                    // only for types that exist there.
                    foreach (var item in GetItems())
                    {
                        // A stored item whose type has no default item is skipped. If storage
                        // holds several items of one type, each overwrites the flags in turn, so
                        // the last one loaded wins.
                        var existing = _configuration.FirstOrDefault(x => x.ComponentType == item.ComponentType);
                        if (existing != null)
                        {
                            // Only the flags are copied; the default item and its ComponentType
                            // stay in place.
                            existing.IsLeaveBaseComponent = item.IsLeaveBaseComponent;
                            existing.IsLeaveComponent = item.IsLeaveComponent;
                            existing.IsSickLeaveComponent = item.IsSickLeaveComponent;
                        }
                    }

                }
                return _configuration;
            }
        }

        /// <summary>
        /// Builds a new list of default items on each call, one per type in AvailableComponentTypes
        /// and in the same order. Callers therefore can change the returned items without affecting
        /// later defaults.
        /// </summary>
        public List<TimesheetLeavesConfigurationItem> GetDefaultConfiguration()
        {
            return new List<TimesheetLeavesConfigurationItem>()
            {
                 new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.BaseAmount,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                 new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.LumpSumAllRates,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.LumpSumDuty,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.LumpSumOvertime,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.LumpSumNightWork,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                new TimesheetLeavesConfigurationItem()                                                      {
                                                         ComponentType = TimesheetLeavesComponentType.EuWork,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = true,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.AllRatesLumpSumSettlementComponent,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.DutyLumpSumSettlementComponent,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.NightWorkLumpSumSettlementComponent,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.OvertimeLumpSumSettlementComponent,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.DutyAmount,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.NightWorkAmount,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.OvertimeAmount,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.EuWorkToPay,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.Bonus,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.RewardA,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.RewardB,
                                                         IsLeaveComponent = false,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = false
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.RewardC,
                                                         IsLeaveComponent = false,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.RewardD,
                                                         IsLeaveComponent = false,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = false
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.Leaves,
                                                         IsLeaveComponent = false,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = false
                                                     },
                                                     new TimesheetLeavesConfigurationItem()
                                                     {
                                                         ComponentType = TimesheetLeavesComponentType.FixToMinimal,
                                                         IsLeaveComponent = true,
                                                         IsLeaveBaseComponent = false,
                                                         IsSickLeaveComponent = true
                                                     }
            };
        }

        /// <summary>
        /// Drops the cached list; the next Configuration read rebuilds the defaults and reloads
        /// stored flags from the database.
        /// </summary>
        public void Refresh()
        {
            _configuration = null;
        }

        /// <summary>
        /// Loads every stored configuration item through a unit obtained for the current thread and
        /// disposed when the using block ends.
        /// </summary>
        private List<TimesheetLeavesConfigurationItem> GetItems()
        {
            using (var unit = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TimesheetLeavesConfigurationItemStorage(unit);
                return storage.LoadAll();

            }
        }
    }
}
