/*
 * Assembles a driver's pay for one timesheet period: a basic payment (the basis amount minus
 * deductions, plus an optional sick-leave fix) and several groupings of additional amounts, each
 * taken from a source container by a set of component types. Each grouping is built on first read,
 * kept in a field, and reset by ContainerChanged when one of the three subscribed source
 * containers raises its change event. When IncludeLumpSum is true, a lump-sum mapper receives each
 * type set before the containers are cloned with it. AmountToPay adds the basic payment to the
 * grouped sums and bonuses. Copy gives a new instance with its own cloned containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.Timesheet.Amounts {
    public class TimesheetAmounts {
        /// <summary>
        /// Of the two deduction containers, only this one feeds BasicPayment and the absence-day
        /// views in this class; the not-paid-days container is only exposed and copied.
        /// </summary>
        private TimesheetAmountsDeductionsContainer _deductions;
        private TimesheetAmountsDeductionsContainer _deductionsForNotPaidDays;        
        private TimesheetAmountComponentsContainer _allAdditionalAmounts;
        private TimesheetLumpSumComponentsContainer _lumpSumAmounts;
        private TimesheetAmountComponentsWithDateContainer _allUnsettledAmountsFromPreviousMonths;
        private TimesheetAdditionalBounsContainer _additionalBounsContainer;
        private TimesheetAdditionForLeavesContainer _additionForLeavesContainer;
        /// <summary>
        /// This and the fields below marked as caches hold lazily built groupings; null means not
        /// built yet or reset by ContainerChanged, so the matching property rebuilds it on its next
        /// read.
        /// </summary>
        private IEnumerable<TimesheetAmountComponentBase> _additionalAmounts;
        private TimesheetAmountComponentsContainer _additionalAmountsNotIncludedInMinimalPayment;
        private TimesheetAmountComponentsContainer _additionalAmountsForSettlementPeriod;
        private TimesheetAmountComponentsWithDateContainer _unsettledAmountsFromPreviousMonths;        
        private IEnumerable<TimesheetAmountComponentBase> _additionalAmountsCoveredByLumpSum;

        /// <summary>
        /// Lump sums are included by default; set IncludeLumpSum to false before reading any
        /// grouping so that GetLumpSumEventsMapper returns null and the mapper step is skipped.
        /// </summary>
        public TimesheetAmounts(DateTime periodStartDate, DateTime periodEndDate) {
            IncludeLumpSum = true;
            PeriodStartDate = periodStartDate;
            PeriodEndDate = periodEndDate;
            Init();
        }

        /// <summary>
        /// Replaces every container with a new, empty one. Copy relies on this after
        /// MemberwiseClone so that the copy stops sharing containers with its source.
        /// </summary>
        private void Init() {
            _deductions = new TimesheetAmountsDeductionsContainer();
            _deductionsForNotPaidDays = new TimesheetAmountsDeductionsContainer();            
            _allAdditionalAmounts = new TimesheetAmountComponentsContainer();
            // The handler is bound to this instance, so a copy's containers reset the copy's
            // caches and not the source's.
            _allAdditionalAmounts.ContainerChanged += ContainerChanged;
            _lumpSumAmounts = new TimesheetLumpSumComponentsContainer();
            _lumpSumAmounts.ContainerChanged += ContainerChanged;
            _allUnsettledAmountsFromPreviousMonths = new TimesheetAmountComponentsWithDateContainer();
            _allUnsettledAmountsFromPreviousMonths.ContainerChanged += ContainerChanged;            
            _additionalBounsContainer = new TimesheetAdditionalBounsContainer();
            _additionForLeavesContainer = new TimesheetAdditionForLeavesContainer();
        }


        public int DriverWorkYears { get; set; }

        public DriverContractSnapshot Contract { get; set; }

        public bool IsEndContractPart { get; set; }

        public DateTime PeriodStartDate { get; }

        public DateTime PeriodEndDate { get; }

        public TimesheetMonthPaymentRate PeriodRate { get; set; }

        public TimesheetHourRate PeriodHourRate { get; set; }

        public TimesheetHourRate MonthWorkingDaysHourRate { get; set; }

        public TimesheetMinimalAmount MinimalPeriodRate { get; set; }

        public TimesheetMinimalAmountForWorkingHours MinimalAmountForWorkingHours { get; set; }

        public TimesheetHourRate PlannedHoursMinimalHourRate { get; set; }

        public TimesheetHourRate WorkingHoursMinimalHourRate { get; set; }

        public TimeSpan PeriodWorkingHoursFromContract { get; set; }

        public TimeSpan PlannedPeriodHoursFromWorkingDays { get; set; }

        public TimesheetAmountBasis AmountBasis { get; set; }

        public TimesheetAmountSickLeaveFixComponent SickLeaveFix { get; set; }

        public bool IncludeLumpSum { get; set; }

        public TimesheetAmountsDeductionsContainer Deductions => _deductions;

        public TimesheetAmountsDeductionsContainer DeductionsForNotPaidDays => _deductionsForNotPaidDays;

        public TimesheetAdditionalBounsContainer AdditionalBonuses => _additionalBounsContainer;

        public TimesheetAdditionForLeavesContainer AdditionForLeaves => _additionForLeavesContainer;

        /// <summary>
        /// Leave additions count only when their amount is above zero. AdditionalAmounts and
        /// DeductionsForAbsenceDays both use this filter.
        /// </summary>
        public IEnumerable<TimesheetAdditionForLeaveComponent> AdditionForLeavesWithAmount => _additionForLeavesContainer.Where(x => x.Amount > 0.0M);

        public IEnumerable<TimesheetAmountsDeduction> DeductionsForAbsenceDays {
            get {
                // Keeps an absence-day deduction only if no positive leave addition has an equal
                // day type. A day type that carries a paid leave addition therefore drops out of
                // this list.
                return AdditionForLeavesForAbsenceDays.Where(x => AdditionForLeavesWithAmount.All(y => !y.IsDayTypeEquals(x.DayType)));
            }
        }

        public IEnumerable<TimesheetAmountsDeduction> AdditionForLeavesForAbsenceDays {
            get {
                // && binds tighter than ||, so a deduction qualifies either as a free day type
                // that is neither unpaid leave nor unpaid sick, or as Np on its own without the
                // other checks.
                return _deductions.Where(x => x.DayType.IsFreeDayType() && !x.DayType.IsNotPaidLeaveDayType() && !x.DayType.IsNotPaidSickDayType() || x.DayType == DriverDayType.Np);
            }
        }

        public IEnumerable<TimesheetAmountsDeduction> DeductionsWithAmounts => _deductions.Where(x => x.Amount > 0.0M);

        public TimesheetAmountComponentsContainer AllAdditionalAmounts => _allAdditionalAmounts;

        public TimesheetAmountComponentsWithDateContainer AllUnsettledAmountsFromPreviousMonths => _allUnsettledAmountsFromPreviousMonths;

        public IEnumerable<TimesheetAmountComponentBase> AdditionalAmounts {
            get {
                // Each cached property follows this pattern: return the stored value if present,
                // otherwise build it once and store it until the next ContainerChanged.
                if (_additionalAmounts != null) return _additionalAmounts;
                _additionalAmounts = GetAdditionalAmounts();                
                return _additionalAmounts;
            }
        }

        public TimesheetAmountComponentsContainer AdditionalAmountsNotIncludedInMinimalPayment {
            get {
                if (_additionalAmountsNotIncludedInMinimalPayment != null) return _additionalAmountsNotIncludedInMinimalPayment;
                _additionalAmountsNotIncludedInMinimalPayment = GetAdditionalAmountsNotIncludedInMinimal();
                return _additionalAmountsNotIncludedInMinimalPayment;
            }
        }

        public TimesheetAmountComponentsContainer AdditionalAmountsForSettlementPeriod {
            get {
                if (_additionalAmountsForSettlementPeriod != null) return _additionalAmountsForSettlementPeriod;
                _additionalAmountsForSettlementPeriod = GetAdditionalAmountsForSettlementPeriod();
                return _additionalAmountsForSettlementPeriod;
            }
        }

        public TimesheetAmountComponentsWithDateContainer UnsettledAmountsFromPreviousMonths {
            get {
                if (_unsettledAmountsFromPreviousMonths != null) return _unsettledAmountsFromPreviousMonths;
                _unsettledAmountsFromPreviousMonths = GetUnsettledAmountsFromPreviousMonths();
                return _unsettledAmountsFromPreviousMonths;
            }
        }

        public IEnumerable<TimesheetAmountComponentBase> AdditionalAmountsCoveredByLumpSum {
            get {
                if (_additionalAmountsCoveredByLumpSum != null) return _additionalAmountsCoveredByLumpSum;
                _additionalAmountsCoveredByLumpSum = GetAllAdditonalAmountsCoveredByLumpSum();
                return _additionalAmountsCoveredByLumpSum;
            }
        }

        public TimesheetLumpSumComponentsContainer LumpSumAmounts => _lumpSumAmounts;

        public decimal BasicPayment {
            get {
                if (AmountBasis == null) return 0.0M;
                // Subtracts every deduction from the basis. For example, a basis of 3000 with
                // deductions of 3500 gives -500, which the next line raises to 0.
                var value = AmountBasis.Amount - Deductions.GetAllDecutions().Sum(x => x.Amount);
                // The floor at zero is applied before the sick-leave fix is added. In the example
                // above, a fix of 200 yields 200 and not -300.
                if (value < 0) value = 0.0M;
                if (SickLeaveFix != null) {
                    value += SickLeaveFix.Amount;
                }
                return value;
            }
        }

        public decimal AdditionalAmountsSum => AdditionalAmounts.Sum(x => x.Amount);

        public decimal AdditionalAmountsNotInMinimalAmountsSum => AdditionalAmountsNotIncludedInMinimalPayment.GetAllEventAmounts().Sum(x => x.Amount);

        public decimal AdditionalSettlementPeriodPaymentsSum => AdditionalAmountsForSettlementPeriod.GetAllEventAmounts().Sum(x => x.Amount);

        public decimal UnsettledAmountsFromPreviousMonthsSum => UnsettledAmountsFromPreviousMonths.GetAllEventAmounts().Sum(x => x.Amount);

        public decimal AdditionalBonusesSum => AdditionalBonuses.GetAllAdditonalBonuses().Sum(x => x.Amount);

        public decimal AdditionForLeavesSum => AdditionForLeaves.GetAllAdiitionForLeaves().Sum(x => x.Amount);

        /// <summary>
        /// AdditionForLeavesSum is not added here because positive leave additions already reach
        /// AdditionalAmounts through AdditionForLeavesWithAmount. Adding it would count them twice.
        /// </summary>
        public decimal AmountToPay => BasicPayment + AdditionalAmountsSum + AdditionalBonusesSum + AdditionalAmountsNotInMinimalAmountsSum + AdditionalSettlementPeriodPaymentsSum + UnsettledAmountsFromPreviousMonthsSum;

        /// <summary>
        /// Follows the order of the AmountToPay terms but leaves out the basic payment. Each call
        /// builds a new list from the cached groupings.
        /// </summary>
        public List<TimesheetAmountComponentBase> AllComponentsToPay {
            get {
                var returnValue = new List<TimesheetAmountComponentBase>();
                returnValue.AddRange(AdditionalAmounts);
                returnValue.AddRange(AdditionalBonuses);
                returnValue.AddRange(AdditionalAmountsNotIncludedInMinimalPayment.GetAllEventAmounts());
                returnValue.AddRange(AdditionalAmountsForSettlementPeriod.GetAllEventAmounts());
                returnValue.AddRange(UnsettledAmountsFromPreviousMonths.GetAllEventAmounts());
                return returnValue;
            }
        }

        /// <summary>
        /// Decides from the period boundaries and the next contract snapshot whether nextAmounts
        /// starts a new contract. Both nextAmounts and its Contract are dereferenced, so neither
        /// may be null.
        /// </summary>
        public bool IsAmountFromNewContract(TimesheetAmounts nextAmounts) {
            // A gap of at least one day is a new contract. For example, this period ends on day 15
            // and the next starts on day 17; day 16 is earlier than day 17, so the result is true.
            if (PeriodEndDate.AddDays(1) < nextAmounts.PeriodStartDate) return true;
            if (PeriodEndDate.AddDays(1) == nextAmounts.PeriodStartDate) {
                // The periods are adjacent here. With no start date on the next contract and a
                // contract equal to this one, it is treated as a continuation.
                if (!nextAmounts.Contract.StartDate.HasValue && Contract.Equals(nextAmounts.Contract)) return false;
                if (nextAmounts.Contract.StartDate.HasValue) {
                    if (PeriodEndDate < nextAmounts.Contract.StartDate.Value) return true;
                }
                // With no start date, a period that ends before the last day of its month followed
                // by a contract marked as not an annex counts as new. An unset IsAnnex falls
                // through to false.
                if (!nextAmounts.Contract.StartDate.HasValue && PeriodEndDate < PeriodEndDate.ToMonthLastDay()) {
                    if (nextAmounts.Contract.IsAnnex.HasValue) {
                        if (!nextAmounts.Contract.IsAnnex.Value) return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns null when lump sums are excluded; callers use ?. or a null check, so the mapper
        /// step is skipped.
        /// </summary>
        private TimesheetLumpSumToEventsMapping GetLumpSumEventsMapper() {
            if (!IncludeLumpSum) return null;
            return new TimesheetLumpSumToEventsMapping();
        }

        public void Refresh() {
            ContainerChanged();
        }

        /// <summary>
        /// Rebuilds the single top-up that raises pay to the minimal amount for working hours.
        /// </summary>
        public void RefreshMinimalRate() {
            // Removes the previous top-up first, so a stale one disappears even when the method
            // returns early on the next line.
            AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetFixToMinimalAmountComponent>();
            // Both minimal values must be set, though only MinimalAmountForWorkingHours enters the
            // calculation below.
            if (MinimalPeriodRate == null || MinimalAmountForWorkingHours == null) return;
            // Example: minimal 4000, basic payment 3000, additional amounts 500 and bonuses 200
            // leave 300 missing, so a top-up of 300 is created. A result of zero or less adds
            // nothing.
            var missingAmount = MinimalAmountForWorkingHours.Amount - BasicPayment;
            foreach (var additionalAmount in AdditionalAmounts) {
                missingAmount -= additionalAmount.Amount;
            }
            foreach (var additionalBonus in AdditionalBonuses) {
                missingAmount -= additionalBonus.Amount;
            }
            if (missingAmount > 0.0M) {
                AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetFixToMinimalAmountComponent(missingAmount, this));
            }
        }

        /// <summary>
        /// Only the all-additional, lump-sum and unsettled containers are subscribed here. Changes
        /// made through Deductions, AdditionalBonuses or AdditionForLeaves clear no cache, so call
        /// Refresh after them.
        /// </summary>
        private void ContainerChanged() {
            _additionalAmounts = null;
            _additionalAmountsNotIncludedInMinimalPayment = null;
            _additionalAmountsForSettlementPeriod = null;            
            _unsettledAmountsFromPreviousMonths = null;
            _additionalAmountsCoveredByLumpSum = null;
        }

        /// <summary>
        /// Builds the main list of additional amounts: both the additional and lump-sum containers
        /// are cloned with one type set, merged, given the positive leave additions, and sorted by
        /// OrderIndex and then EventName.
        /// </summary>
        private IEnumerable<TimesheetAmountComponentBase> GetAdditionalAmounts() {
            var exceptions = new HashSet<Type>() {
                typeof(TimesheetDuty50AmountComponent), 
                typeof(TimesheetDuty100AmountComponent), 
                typeof(TimesheetBonusAmountComponent), 
                typeof(TimesheetRewardAmountComponent), 
                typeof(TimesheetAdditionForDrivingAmountComponent), 
                typeof(TimesheetEuWorkAmountComponent), 
                typeof(TimesheetEuWorkToPayAmountComponent), 
                typeof(TimesheetDutyLumpSumSettlementAmountComponent),
                typeof(TimesheetFixToMinimalAmountComponent)
            };
            // Night-hours work joins this set only for periods starting before the cutoff, while
            // GetAdditionalAmountsNotIncludedInMinimal adds it only from the cutoff on. For any
            // period, exactly one of the two sets contains it.
            if (PeriodStartDate < new DateTime(2017, 1, 1)) {
                exceptions.Add(typeof(TimesheetNightHoursWorkAmountComponent));
            }
            // The mapper receives the set before either container is cloned with it, so this call
            // must stay ahead of the Clone calls.
            GetLumpSumEventsMapper()?.ReplaceWthLumpSum(exceptions,_lumpSumAmounts, false);
            var returnContainer = _allAdditionalAmounts.Clone(exceptions);                     
            var lumpSum = _lumpSumAmounts.Clone(exceptions);
            returnContainer.Merge(lumpSum);
            var returnValue = returnContainer.ToList();
            // Leave additions are appended after the merge, so they are not filtered by the type
            // set.
            returnValue.AddRange(AdditionForLeavesWithAmount);
            return returnValue.OrderBy(x => x.OrderIndex).ThenBy(x => x.EventName);
        }

        private TimesheetAmountComponentsContainer GetAdditionalAmountsNotIncludedInMinimal() {
            var exceptions = new HashSet<Type>() { 
                typeof(TimesheetOverPlanAmountComponent), 
                typeof(TimesheetOvertime50WithAdditionAmountComponent), 
                typeof(TimesheetOvertime100WithAdditionAmountComponent), 
                typeof(TimesheetOvertime50AmountComponent), 
                typeof(TimesheetOvertime100AmountComponent), 
                typeof(TimesheetAdditionForOvertime50AmountComponent), 
                typeof(TimesheetAdditionForOvertime100AmountComponent), 
                typeof(TimesheetLumpSumSettlementAmountComponent), 
                typeof(TimesheetTripCostsAmountComponent)
            };
            // This is the other side of the cutoff check in GetAdditionalAmounts.
            if (PeriodStartDate >= new DateTime(2017, 1, 1)) {
                exceptions.Add(typeof(TimesheetNightHoursWorkAmountComponent));
            }
            GetLumpSumEventsMapper()?.ReplaceWthLumpSum(exceptions, _lumpSumAmounts, true);
            var returnContainer = _allAdditionalAmounts.Clone(exceptions);
            var lumpSum = _lumpSumAmounts.Clone(exceptions);
            returnContainer.Merge(lumpSum);
            return returnContainer;
        }

        private TimesheetAmountComponentsContainer GetAdditionalAmountsForSettlementPeriod() {
            // Only the additional-amounts container is cloned here; lump-sum amounts are not
            // merged into this grouping.
            var exceptions = new HashSet<Type>() { typeof(TimesheetWeekOvertimeAmountComponent), typeof(TimesheetSundayOrHolidayWorkAmountComponent) };
            GetLumpSumEventsMapper()?.ReplaceWthLumpSum(exceptions, _lumpSumAmounts, false);
            var returnContainer = _allAdditionalAmounts.Clone(exceptions);      
            return returnContainer;
        }

        private TimesheetAmountComponentsWithDateContainer GetUnsettledAmountsFromPreviousMonths() {
            var exceptions = new HashSet<Type>() {
                typeof(TimesheetAdditionForNotReturnedOvertime100AmountComponent),
                typeof(TimesheetAdditionForNotReturnedOvertime50AmountComponent)
            };
            // Unsettled amounts use RemoveCoveredWithLumpSum instead of ReplaceWthLumpSum and are
            // cloned from the container of unsettled amounts from previous months.
            GetLumpSumEventsMapper()?.RemoveCoveredWithLumpSum(exceptions, _lumpSumAmounts);
            var returnContainer = _allUnsettledAmountsFromPreviousMonths.Clone(exceptions);
            return returnContainer;
        }

        /// <summary>
        /// Builds one type list from the mapper's correspondences for every lump-sum amount and
        /// clones both the additional and unsettled containers with it. It then adds summary
        /// components for the duty, night-work, EU-to-pay and overtime groups that are present, and
        /// returns everything sorted.
        /// </summary>
        private IEnumerable<TimesheetAmountComponentBase> GetAllAdditonalAmountsCoveredByLumpSum() {
            var lumpSumMapper = GetLumpSumEventsMapper();
            // The list stays empty when the mapper is null, and both clones then receive an empty
            // type list.
            var exceptions = new List<Type>();
            if (lumpSumMapper != null) {
                foreach (var lumpSumAmount in _lumpSumAmounts) {
                    exceptions.AddRange(lumpSumMapper.GetCorrespondenceAmountComponentsForLumpSum(lumpSumAmount));
                }
            }
            var weekOvertimeContainer = _allUnsettledAmountsFromPreviousMonths.Clone(exceptions);
            var container = _allAdditionalAmounts.Clone(exceptions);
            // GetOrCreateAmountsForEvent is used for each summary, so a summary component already
            // in the clone is not added a second time.
            if (container.GetExistingAmountsForEvent<TimesheetDuty100AmountComponent>() != null || container.GetExistingAmountsForEvent<TimesheetDuty50AmountComponent>() != null) {
                container.GetOrCreateAmountsForEvent(() => new DutySummaryAmountComponent(this));
            }
            if (container.GetExistingAmountsForEvent<TimesheetNightHoursWorkAmountComponent>() != null) {
                container.GetOrCreateAmountsForEvent(() => new NightWorkSummaryAmountComponent(this));
            }
            if (container.GetExistingAmountsForEvent<TimesheetEuWorkToPayAmountComponent>() != null) {
                container.GetOrCreateAmountsForEvent(() => new EuToPaySummaryAmountComponent(this));
            }
            if (container.GetExistingAmountsForEvent<TimesheetOverPlanAmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetOvertime100WithAdditionAmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetOvertime50WithAdditionAmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetOvertime50AmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetOvertime100AmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetAdditionForOvertime50AmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetAdditionForOvertime100AmountComponent>() != null ||
                weekOvertimeContainer.ExistEventForAnyDate<TimesheetAdditionForNotReturnedOvertime50AmountComponent>() ||
                weekOvertimeContainer.ExistEventForAnyDate<TimesheetAdditionForNotReturnedOvertime100AmountComponent>() ||
                container.GetExistingAmountsForEvent<TimesheetWeekOvertimeAmountComponent>() != null ||
                container.GetExistingAmountsForEvent<TimesheetSundayOrHolidayWorkAmountComponent>() != null) 
            {
                container.GetOrCreateAmountsForEvent(() => new OvertimeSummaryAmountComponent(this));
            }

            // The cloned unsettled amounts are appended after the clone's own amounts, and the
            // combined list is sorted by the same keys as AdditionalAmounts.
            var returnValue = container.GetAllEventAmounts().ToList();
            returnValue.AddRange(weekOvertimeContainer.GetAllEventAmounts());
            return returnValue.OrderBy(x => x.OrderIndex).ThenBy(x => x.EventName);
        }

        /// <summary>
        /// Returns an instance whose containers hold clones of this instance's components.
        /// Reference-typed settings such as Contract, AmountBasis and SickLeaveFix are still shared
        /// with this instance.
        /// </summary>
        public TimesheetAmounts Copy() {
            // MemberwiseClone copies the cache fields and container references as they are; the
            // Init call and the resets below replace them so the copy rebuilds everything from its
            // own containers.
            var copy = (TimesheetAmounts) MemberwiseClone();
            // Init must run before the loops below, since they add to the copy's new containers
            // through its properties.
            copy.Init();
            copy._additionalAmounts = null;
            copy._additionalAmountsNotIncludedInMinimalPayment = null;
            copy._additionalAmountsForSettlementPeriod = null;
            copy._unsettledAmountsFromPreviousMonths = null;
            copy._additionalAmountsCoveredByLumpSum = null;
            foreach (var deduction in Deductions) {                
                copy.Deductions.AddDeduction((TimesheetAmountsDeduction)deduction.Clone());
            }
            foreach (var deductionForNotPaidDays in DeductionsForNotPaidDays) {
                copy.DeductionsForNotPaidDays.AddDeduction((TimesheetAmountsDeduction)deductionForNotPaidDays.Clone());
            }
            foreach (var bonus in AdditionalBonuses) {
                copy.AdditionalBonuses.AddAdditionalBonus((TimesheetAdditionalBounsAmountComponent)bonus.Clone());
            }
            foreach (var leave in AdditionForLeaves) {
                copy.AdditionForLeaves.AddAdditionForLeave((TimesheetAdditionForLeaveComponent) leave.Clone());
            }
            foreach (var additionalAmount in AllAdditionalAmounts) {
                copy.AllAdditionalAmounts.AddAmountsForEvent((TimesheetAmountComponentBase) additionalAmount.Clone());
            }
            foreach (var unsettled in AllUnsettledAmountsFromPreviousMonths) {
                copy.AllUnsettledAmountsFromPreviousMonths.AddAmountsForEvent((TimesheetAmountComponentWithDateBase)unsettled.Clone());
            }
            foreach (var lumpSumAmount in LumpSumAmounts) {
                copy.LumpSumAmounts.AddAmountsForEvent((TimesheetAmountComponentBase) lumpSumAmount.Clone());
            }
            return copy;
        }
    }
}
