/*
 * Holds one part of a monthly timesheet: its events, its contract-period amounts, netto figures
 * and lump sum settlement state. The constructor takes events from a locator into three lists:
 * printable, visible and all. Clearing and confirming walk the full list. SettleLumpSum adds
 * settlement components to part amounts and spreads additions over foreign country amounts. That
 * ends in RefreshEuWorkToPayAmountComponent, which runs ReloadRates before and after rebuilding
 * the EU to-pay components. ReloadRates either reloads every additional amount with a zero bonus
 * rate, or repeats payroll calculation until reward A stops changing. Copy deep-copies the amount
 * collections but shares the event lists.
 */
using Caliburn.Micro;
using Newtonsoft.Json;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetPartModel : PropertyChangedBase
    {
        /// <summary>
        /// Builds the event lists once; nothing adds to or removes from them later, so their
        /// contents are fixed for the object's lifetime.
        /// </summary>
        public TimesheetPartModel()
        {
            _eventsLocator = new TimesheetEventsLocator();

            _printableEvents = new List<ITimesheetEvent>();
            UnityContainerHelper.ResolveType<IApplicationInfo>();
            _foreignCountryAmountsContainer = new TimesheetForeignCountryAmountsContainer();
            PartAmounts = new List<TimesheetAmounts>();
            TimesheetPartDays = new List<TimesheetExtendedDaySettings>();
            UserModifiedRates = new List<UserModifiedAdditionalRates>();

            //printable events
            _printableEvents.Add(_eventsLocator.GetEvent<AttributeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<ActualScheduledWorkTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<StartTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<EndTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<WorkTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<ForeignCountryContainerTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<Duty50TimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<Duty100TimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<ReturnedDuty100TimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<UnauthorizedBreaksTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<PersonalScheduleTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<NightWorkTimeEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<HolildayWorkTimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<OvertimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<ReturnedOvertimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<FreeTimeForOvertimeTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<FreeTimeForDutyTimesheetEvent>());
            _printableEvents.Add(_eventsLocator.GetEvent<WorkOverPlanTimesheetEvent>());

            // The visible list is a separate List built from the printable events, so both start
            // with the same events in the same order.
            _visibleEvents = new List<ITimesheetEvent>(_printableEvents);

            // The full list starts with every visible event and then gets the extra events below,
            // which are never printed or shown.
            _allEvents = new List<ITimesheetEvent>(_visibleEvents);
            _allEvents.Add(_eventsLocator.GetEvent<StatusTimesheetEvent>());
            _allEvents.Add(_eventsLocator.GetEvent<ActualScheduledWorkTimeTimesheetEvent>());
            _allEvents.Add(_eventsLocator.GetEvent<RestsTimesheetEvent>());
            _allEvents.Add(_eventsLocator.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>());
            _allEvents.Add(_eventsLocator.GetEvent<HolidayWeekOverhoursTimesheetEvent>());
            _allEvents.Add(_eventsLocator.GetEvent<ReturnedWeekOverhoursTimesheetEvent>());
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller that changes it also changes what
        /// ClearEvents, ClearEventsCurrentValues and ConfirmTimesheet walk.
        /// </summary>
        public List<ITimesheetEvent> AllEvents => _allEvents;

        #region properties

        public int TimesheetPartId { get; set; }

        public DateTime MonthFirstDay { get; set; }

        public DateTime? PartStartTime { get; set; }

        public DateTime? PartEndTime { get; set; }

        public DateTime? Modified { get; set; }

        public byte[] RowVersion { get; set; }

        public TimesheetPartModificationEnum ModificationType { get; set; }

        public string ModifiedBy { get; set; }

        private bool _isPrepared;
        /// <summary>
        /// Raises a change notification on every set. ClearEvents resets it to false, and
        /// GetOtherPreparedParts filters sibling parts on it.
        /// </summary>
        public bool IsPrepared
        {
            get { return _isPrepared; }
            set
            {
                _isPrepared = value;
                NotifyOfPropertyChange(() => IsPrepared);
            }
        }

        private bool _isCorrection;
        public bool IsCorrection
        {
            get { return _isCorrection; }
            set
            {
                _isCorrection = value;
                NotifyOfPropertyChange(() => IsCorrection);
            }
        }

        private DateTime _calculationDate;
        public DateTime CalculationDate
        {
            get { return _calculationDate; }
            set
            {
                _calculationDate = value;
                NotifyOfPropertyChange(() => CalculationDate);
            }
        }

        private string _applicationVersion;
        public string ApplicationVersion
        {
            get { return _applicationVersion; }
            set
            {
                _applicationVersion = value;
                NotifyOfPropertyChange(() => ApplicationVersion);
            }
        }

        private decimal? _amountToPay;
        public decimal? AmountToPay
        {
            get { return _amountToPay; }
            set
            {
                _amountToPay = value;
                NotifyOfPropertyChange(() => AmountToPay);
            }
        }

        private decimal? _calculatedBonus;
        public decimal? CalculatedBonus
        {
            get { return _calculatedBonus; }
            set
            {
                _calculatedBonus = value;
                NotifyOfPropertyChange(() => CalculatedBonus);
            }
        }

        private decimal? _expectedNettoAmount;
        public decimal? ExpectedNettoAmount
        {
            get { return _expectedNettoAmount; }
            set
            {
                _expectedNettoAmount = value;
                NotifyOfPropertyChange(() => ExpectedNettoAmount);
            }
        }

        private bool _isNettoAmountModifiedByUser;
        public bool IsNettoAmountModifiedByUser
        {
            get { return _isNettoAmountModifiedByUser; }
            set
            {
                _isNettoAmountModifiedByUser = value;
                NotifyOfPropertyChange(() => IsNettoAmountModifiedByUser);
            }
        }

        private decimal? _finalNettoAmount;
        public decimal? FinalNettoAmount
        {
            get { return _finalNettoAmount; }
            set
            {
                _finalNettoAmount = value;
                NotifyOfPropertyChange(() => FinalNettoAmount);
            }
        }

        /// <summary>
        /// Adds netto, addition, deduction and bailiff deduction, with a missing value or component
        /// counted as zero. It then adds the sick-leave and leave netto when those apply and clamps
        /// a negative result to zero. Example: netto 3000 + addition 200 - deduction 100 - bailiff
        /// 500 = 2600. With the sick-leave flags set and a sick-leave netto of 400, the result is
        /// 3000.
        /// </summary>
        public void RefreshFinalNettoAmount()
        {
            FinalNettoAmount = (NettoAmountComponent?.NettoAmount ?? 0) +
                               (AdditionAmount ?? 0) -
                               (DeductionAmount ?? 0) -
                               (BailiffDeductionAmount ?? 0);

            // The sick-leave netto is added only when both the user-modified flag and the force
            // flag are true. Either flag alone leaves it out.
            if (IsSickLeaveAmountModifiedByUser && ForceSickLeavesNettoValue)
            {
                FinalNettoAmount = (FinalNettoAmount) + (SickLeaveNettoAmount ?? 0);
            }

            if (IsLeaveAmountModifiedByUser && ForceLeavesNettoValue)
            {
                FinalNettoAmount = (FinalNettoAmount) + (LeaveNettoAmount ?? 0);
            }

            // Clamps overdrafts, e.g. netto 100 with a deduction of 300 gives -200, which is
            // stored as 0.
            if (FinalNettoAmount < 0.0M && FinalNettoAmount != null)
            {
                FinalNettoAmount = 0.0M;
            }
        }

        private decimal? _polishTripsAmount;
        public decimal? PolishTripsAmount
        {
            get { return _polishTripsAmount; }
            set
            {
                _polishTripsAmount = value;
                NotifyOfPropertyChange(() => PolishTripsAmount);
            }
        }

        private bool _isPolishTripsAmountSubstracted;
        public bool IsPolishTripsAmountSubstracted
        {
            get { return _isPolishTripsAmountSubstracted; }
            set
            {
                _isPolishTripsAmountSubstracted = value;
                NotifyOfPropertyChange(() => IsPolishTripsAmountSubstracted);
            }
        }

        private decimal? _foreignTripsAmount;
        public decimal? ForeignTripsAmount
        {
            get { return _foreignTripsAmount; }
            set
            {
                _foreignTripsAmount = value;
                NotifyOfPropertyChange(() => ForeignTripsAmount);
            }
        }

        /// <summary>
        /// Starts at -1 rather than 0 until a value is set. ReloadRates passes it unchanged to the
        /// payroll calculator.
        /// </summary>
        private decimal _tripCosts = -1.0M;
        public decimal TripCosts
        {
            get { return _tripCosts; }
            set
            {
                _tripCosts = value;
                NotifyOfPropertyChange(() => TripCosts);
            }
        }

        private bool _isTripCostsModified;
        public bool IsTripCostsModified
        {
            get { return _isTripCostsModified; }
            set
            {
                _isTripCostsModified = value;
                NotifyOfPropertyChange(() => IsTripCostsModified);
            }
        }

        private decimal? _europePartsSum;
        public decimal? EuropePartsSum
        {
            get { return _europePartsSum; }
            set
            {
                _europePartsSum = value;
                NotifyOfPropertyChange(() => EuropePartsSum);
            }
        }

        private decimal? _europePartsPitSum;
        public decimal? EuropePartsPitSum
        {
            get { return _europePartsPitSum; }
            set
            {
                _europePartsPitSum = value;
                NotifyOfPropertyChange(() => EuropePartsPitSum);
            }
        }

        private decimal? _sickLeaveGrossAmount;
        public decimal? SickLeaveGrossAmount
        {
            get { return _sickLeaveGrossAmount; }
            set
            {
                _sickLeaveGrossAmount = value;
                NotifyOfPropertyChange(() => SickLeaveGrossAmount);
            }
        }

        private decimal? _sickLeaveNettoAmount;
        public decimal? SickLeaveNettoAmount
        {
            get { return _sickLeaveNettoAmount; }
            set
            {
                _sickLeaveNettoAmount = value;
                NotifyOfPropertyChange(() => SickLeaveNettoAmount);
            }
        }

        private decimal? _leaveGrossAmount;
        public decimal? LeaveGrossAmount
        {
            get { return _leaveGrossAmount; }
            set
            {
                _leaveGrossAmount = value;
                NotifyOfPropertyChange(() => LeaveGrossAmount);
            }
        }

        private decimal? _bailiffDeductionAmount;
        public decimal? BailiffDeductionAmount
        {
            get { return _bailiffDeductionAmount; }
            set
            {
                _bailiffDeductionAmount = value;
                NotifyOfPropertyChange(() => BailiffDeductionAmount);
            }
        }

        private decimal? _deductionAmount;
        public decimal? DeductionAmount
        {
            get { return _deductionAmount; }
            set
            {
                _deductionAmount = value;
                NotifyOfPropertyChange(() => DeductionAmount);
            }
        }

        private decimal? _additionAmount;
        public decimal? AdditionAmount
        {
            get { return _additionAmount; }
            set
            {
                _additionAmount = value;
                NotifyOfPropertyChange(() => AdditionAmount);
            }
        }

        private decimal? _leaveNettoAmount;
        public decimal? LeaveNettoAmount
        {
            get { return _leaveNettoAmount; }
            set
            {
                _leaveNettoAmount = value;
                NotifyOfPropertyChange(() => LeaveNettoAmount);
            }
        }

        /// <summary>
        /// These flags are plain properties with no change notification, unlike the field-backed
        /// properties above. RefreshFinalNettoAmount reads the modified and force pairs together.
        /// </summary>
        public bool IsSickLeaveAmountModifiedByUser { get; set; }
        public bool IsLeaveAmountModifiedByUser { get; set; }

        public bool ForceLeavesNettoValue { get; set; }
        public bool ForceSickLeavesNettoValue { get; set; }

        public bool IsOutOfDate { get; set; }

        public bool IsLumpSumSetteled { get; set; }

        public bool AddRewardAToBonus { get; set; }

        public TimesheetNettoAmountComponent NettoAmountComponent { get; set; }

        public TimesheetModel Timesheet { get; set; }

        public List<TimesheetExtendedDaySettings> TimesheetPartDays { get; set; }

        public List<DutyPeriod> DutyPeriods { get; set; }

        public List<TimesheetAmounts> PartAmounts { get; set; }

        /// <summary>
        /// Builds a new filtered list on every access, keeping only part amounts whose contract
        /// type is neither a civil law agreement nor self-employment. Adding to the result does not
        /// change PartAmounts.
        /// </summary>
        public List<TimesheetAmounts> NoCivilLawePartAmounts => PartAmounts.Where(x => !x.Contract.Type.IsCivilLawAgreementOrSelfEmployment()).ToList();

        public List<UserModifiedAdditionalRates> UserModifiedRates { get; set; }

        public List<TimesheetAdditionalBonus> AdditionalBounses { get; set; }

        #endregion

        /// <summary>
        /// MemberwiseClone copies references only, so each collection below is replaced with
        /// per-element copies. Timesheet, the events locator and the three event lists stay shared
        /// with the original. Clearing or confirming events on the copy affects the original's
        /// events too.
        /// </summary>
        public TimesheetPartModel Copy()
        {
            var result = (TimesheetPartModel)MemberwiseClone();

            result.NettoAmountComponent = NettoAmountComponent?.Clone();
            result.AdditionalBounses = AdditionalBounses?.Select(x => x.Clone()).ToList();
            result.UserModifiedRates = UserModifiedRates?.Select(x => x.Copy()).ToList();
            result.PartAmounts = PartAmounts?.Select(x => x.Copy()).ToList();
            // Assigns the backing field, because ForeignCountryAmountsContainer has no setter.
            result._foreignCountryAmountsContainer = ForeignCountryAmountsContainer?.Copy();
            result.DutyPeriods = DutyPeriods?.Select(x => x.Copy()).ToList();
            result.TimesheetPartDays = TimesheetPartDays?.Select(x => x.Copy()).ToList();

            return result;
        }

        /// <summary>
        /// Returns the first part amount whose period contains the day, with both ends inclusive.
        /// When none does, it falls back to the last part. Example: with periods covering days 1–15
        /// and 16–31, day 20 gives the second. An empty PartAmounts makes Last() throw
        /// InvalidOperationException.
        /// </summary>
        public TimesheetAmounts GetPartAmountForDate(DateTime day)
        {
            foreach (var amount in PartAmounts)
            {
                if (amount.PeriodStartDate <= day && amount.PeriodEndDate >= day)
                    return amount;
            }

            return PartAmounts.Last();
        }

        /// <summary>
        /// Compares parts by reference to exclude this one. It requires Timesheet to be set.
        /// </summary>
        public List<TimesheetPartModel> GetOtherPreparedParts() => Timesheet.TimesheetParts.Where(x => x.IsPrepared && x != this).ToList();

        #region events and other parts locator

        public TimesheetForeignCountryAmountsContainer ForeignCountryAmountsContainer => _foreignCountryAmountsContainer;

        public T GetEvent<T>()
        {
            return _eventsLocator.GetEvent<T>();
        }

        public ITimesheetEvent GetEvent(Type eventType)
        {
            return _eventsLocator.GetEvent(eventType);
        }

        /// <summary>
        /// Builds a new list on each read. Events without values are skipped, and each event with
        /// values adds all of its related events, in the order of the visible list.
        /// </summary>
        public IList<ITimesheetEvent> TimesheetPartVisibleEvents
        {
            get
            {
                var result = new List<ITimesheetEvent>();
                foreach (var visibleEvent in _visibleEvents.Where(x => x.HasValues))
                {
                    result.AddRange(visibleEvent.GetAllRelatedEvents());
                }

                return result;
            }
        }

        /// <summary>
        /// Same expansion as the visible events but over the printable list. Both lists hold the
        /// same events, so the results match.
        /// </summary>
        public IList<ITimesheetEvent> TimesheetPartPrintableEvents
        {
            get
            {
                var result = new List<ITimesheetEvent>();
                foreach (var printableEvent in _printableEvents.Where(x => x.HasValues))
                {
                    result.AddRange(printableEvent.GetAllRelatedEvents());
                }

                return result;
            }
        }

        /// <summary>
        /// Left out of JSON serialization. All() is true for an empty PartAmounts, so a part with
        /// no amounts counts as civil law.
        /// </summary>
        [JsonIgnore]
        public bool IsCivilLawPart => PartAmounts.All(x => x.Contract.Type.IsCivilLawAgreementOrSelfEmployment());

        #endregion

        #region methods

        /// <summary>
        /// Resets only the current values of every event and leaves IsPrepared untouched, unlike
        /// ClearEvents.
        /// </summary>
        public void ClearEventsCurrentValues()
        {
            foreach (var currentEvent in _allEvents)
            {
                currentEvent.ClearCurrentValues();
            }
        }

        /// <summary>
        /// Clears every event and marks the part as not prepared, so GetOtherPreparedParts on
        /// sibling parts no longer returns it.
        /// </summary>
        public void ClearEvents()
        {
            foreach (var timesheetEvent in _allEvents)
            {
                timesheetEvent.ClearEvent();
            }

            IsPrepared = false;
        }

        public void ConfirmTimesheet()
        {
            foreach (var timesheetEvent in _allEvents)
            {
                timesheetEvent.ConfirmEvent();
            }
        }

        /// <summary>
        /// Returns at once if the part is already settled, has no part amounts or gets an empty
        /// summary table. The flag is set before the loop, so a second call does nothing until
        /// ClearLumpSumSettlement resets it.
        /// </summary>
        public void SettleLumpSum(Driver driver, LumpSumSettlementModel lumpSumModel, bool splitAdditionalPaymentProportionally, TimesheetConfiguration timesheetConfiguration)
        {
            if (IsLumpSumSetteled || !PartAmounts.Any() || !lumpSumModel.SummaryTable.Any())
            {
                return;
            }

            IsLumpSumSetteled = true;
            foreach (var settlementLumpSum in lumpSumModel.SummaryTable)
            {
                // Matches each summary row to the part amount with the same period end date. When
                // no period matches, the row goes to the last part amount.
                var partAmount =
                    PartAmounts.FirstOrDefault(x => x.PeriodEndDate == settlementLumpSum.PeriodEndDate) ?? PartAmounts.Last();

                // A positive all-rates difference becomes one settlement component holding the
                // whole difference, with zero overtime and night-work parts. Only that amount is
                // then spread over foreign components, with zero as the duty amount.
                if (settlementLumpSum.LumpSumAllRatesDifferenceAmount.GetPositiveValue() > 0.0M)
                {
                    partAmount.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetLumpSumSettlementAmountComponent>(() => new TimesheetLumpSumSettlementAmountComponent(settlementLumpSum.PeriodStartDate,
                                    settlementLumpSum.PeriodEndDate,
                                    settlementLumpSum.LumpSumAllRatesDifferenceAmount.GetPositiveValue(),
                                    0.0M,
                                    0.0M));

                    // Reads the amount back from the part's stored component rather than from the
                    // summary row, and passes it as the overtime amount.
                    CreateAndFillLumpSumSettlementForForeignComponent(driver, 0.0M, partAmount.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetLumpSumSettlementAmountComponent>()?.Amount ?? 0.0M, splitAdditionalPaymentProportionally, lumpSumModel, timesheetConfiguration);
                }
                else
                {
                    // A nullable difference that is null compares as not greater than zero, so no
                    // duty component is created for it.
                    if (settlementLumpSum.PositiveDutyDifferenceAmountSummary > 0.0M)
                    {
                        partAmount.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetDutyLumpSumSettlementAmountComponent>(() => new TimesheetDutyLumpSumSettlementAmountComponent(settlementLumpSum.PeriodStartDate,
                            settlementLumpSum.PeriodEndDate,
                            settlementLumpSum.PositiveDutyDifferenceAmountSummary ?? 0.0M));

                        // Refreshes the minimal rate after a duty component is added.
                        // ClearLumpSumSettlement does the same after removing one.
                        partAmount.RefreshMinimalRate();
                    }

                    // One settlement component holds both the overtime and night-work differences.
                    // It is created when either is positive, with a null value stored as zero.
                    if (settlementLumpSum.PositiveOvertimeDifferenceAmountSummary > 0.0M ||
                        settlementLumpSum.PositiveNightWorkDifferenceAmountSummary > 0.0M)
                    {
                        partAmount.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetLumpSumSettlementAmountComponent>(() => new TimesheetLumpSumSettlementAmountComponent(settlementLumpSum.PeriodStartDate,
                                settlementLumpSum.PeriodEndDate,
                                0.0M,
                                settlementLumpSum.PositiveOvertimeDifferenceAmountSummary ?? 0.0M,
                                settlementLumpSum.PositiveNightWorkDifferenceAmountSummary ?? 0.0M));
                    }

                    // Passes whatever duty and overtime components the part amount now holds, with
                    // a missing one as zero. Both are spread over the foreign components.
                    CreateAndFillLumpSumSettlementForForeignComponent(driver, partAmount.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDutyLumpSumSettlementAmountComponent>()?.Amount ?? 0.0M, partAmount.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetLumpSumSettlementAmountComponent>()?.Amount  ?? 0.0M, splitAdditionalPaymentProportionally, lumpSumModel, timesheetConfiguration);
                }
            }
        }

        /// <summary>
        /// Resets the settled flag so SettleLumpSum can run again. It then removes both lump sum
        /// components from every part amount and clears the foreign lump sum additions.
        /// </summary>
        public void ClearLumpSumSettlement(Driver driver, LumpSumSettlementModel settlementModel, TimesheetConfiguration timesheetConfiguration)
        {
            IsLumpSumSetteled = false;

            //remove from all parts lump sum component
            foreach (var partAmount in PartAmounts)
            {
                // Only part amounts that held a duty settlement component get their minimal rate
                // refreshed.
                if (partAmount.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDutyLumpSumSettlementAmountComponent>() != null)
                {
                    partAmount.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetDutyLumpSumSettlementAmountComponent>();
                    partAmount.RefreshMinimalRate();
                }

                partAmount.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetLumpSumSettlementAmountComponent>();

                // Runs once per part amount. Each run clears the foreign additions and rebuilds
                // the EU to-pay components, which reloads rates twice.
                RemoveAdditionFromForeignComponent(driver, settlementModel, timesheetConfiguration);
            }

            ReloadRates(driver, settlementModel, timesheetConfiguration); //for reset potential current values

        }

        /// <summary>
        /// Two modes. Without AddRewardAToBonus, each additional amount is reloaded with a zero
        /// bonus hour rate. With it, reward A from the payroll model is turned into an hourly
        /// bonus, and this repeats until the reward stops changing.
        /// </summary>
        public void ReloadRates(Driver driver, LumpSumSettlementModel settlementModel, TimesheetConfiguration configuration)
        {
            if (!AddRewardAToBonus)         //calculations for no 39 of foreign parts
            {
                foreach (var partAmount in PartAmounts)
                {
                    foreach (var amount in partAmount.AllAdditionalAmounts)
                    {
                        amount.ReloadRate(partAmount, 0.0M, configuration);
                    }
                }

                return;
            }

            // Reads the pay-December-in-January setting and passes it to each payroll calculation
            // below.
            var configurationModel = UnityContainerHelper.ResolveType<IModelCreator>().Create<PayDecemberTimesheetInJanuaryConfiguration>(); 
            var reloadConfigurationValue = configurationModel.Value;
            var monthPayrollCalculator = new MonthPayrollCalculator(UnityContainerHelper.ResolveType<IModelCreator>(), configuration, settlementModel);
            // Adds up the hours of each part amount, using the month working-days rate when
            // present and the period rate otherwise. Example: 80 h and 88 h give 168 h.
            var sumWork = TimeSpan.FromTicks(PartAmounts.Sum(x => (x.MonthWorkingDaysHourRate ?? x.PeriodHourRate).Hours.Ticks));
            // Totals the existing reward components across all part amounts. A part amount without
            // one adds zero.
            var sumAdditionalBonus = PartAmounts.Sum(x => x.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetRewardAmountComponent>()?.Amount ?? 0.0M);

            //calculations for yes 39 and other of foreign parts
            var payroll = monthPayrollCalculator.GetModelForPart(driver, this, reloadConfigurationValue, ForeignTripsAmount ?? 0.0M, EuropePartsSum ?? 0.0M, EuropePartsPitSum ?? 0.0M, PolishTripsAmount ?? 0.0M, TripCosts);
            // Starting at -1 makes the loop run at least once, unless the first reward is itself
            // -1.
            var step = -1.0M;
            var reward = payroll.GetRewardA(sumAdditionalBonus, false);
            while (step != reward)
            {
                // Spreads the reward over the worked hours, e.g. a reward of 840 over 168 h gives
                // 5 per hour. Zero hours gives a rate of zero instead of dividing by zero.
                var hourRateAdditionalBonus = sumWork.TotalHours > 0 ? reward / (decimal)sumWork.TotalHours : 0.0M;
                foreach (var partAmount in PartAmounts)
                {
                    // Every additional amount is reloaded once, against the part it belongs to.
                    foreach (var amount in partAmount.AllAdditionalAmounts)
                    {
                        amount.ReloadRate(partAmount, hourRateAdditionalBonus, configuration);
                    }
                }

                // The loop stops normally when a recalculated reward equals the one the rates were
                // just reloaded with.
                var previousStep = step;
                step = reward;
                payroll = monthPayrollCalculator.GetModelForPart(driver, this, reloadConfigurationValue, ForeignTripsAmount ?? 0.0M, EuropePartsSum ?? 0.0M, EuropePartsPitSum ?? 0.0M, PolishTripsAmount ?? 0.0M, TripCosts);
                reward = payroll.GetRewardA(sumAdditionalBonus, false);
                // Stops when the reward swings back to the value from two passes ago and is above
                // the current step. Example: rewards 480, 500, 480 continue, then 500 returns. The
                // rates stay reloaded from the 480-based hourly rate.
                if (previousStep != -1 && previousStep == reward && reward > step)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// We use this method only to remove addition to Foreign component while removing lump sum
        /// We don't want to recalculate the EU PIT, we want to restore to the previous state
        /// </summary>
        private void RemoveAdditionFromForeignComponent(Driver driver, LumpSumSettlementModel settlementModel, TimesheetConfiguration timesheetConfiguration)
        {
            // Passes every foreign amount in the container, so all of them lose their lump sum
            // additions.
            RemoveAdditionFromForeignComponent(driver, ForeignCountryAmountsContainer.ToList(), settlementModel, timesheetConfiguration);
        }

        /// <summary>
        /// We use this method only to remove addition to Foreign component while removing lump sum
        /// We don't want to recalculate the EU PIT, we want to restore to the previous state
        /// </summary>
        private void RemoveAdditionFromForeignComponent(Driver driver, List<TimesheetForeignCountryAmounts> supportedForeignAmounts, LumpSumSettlementModel settlementModel, TimesheetConfiguration timesheetConfiguration)
        {
            // Clears the lump sum additions without recalculating them, then rebuilds the EU
            // to-pay components from the remaining foreign amounts.
            foreach (var supportedForeignAmount in supportedForeignAmounts)
            {
                supportedForeignAmount.AdditionalAmountsForLumpSumSettlements.Clear();
            }

            RefreshEuWorkToPayAmountComponent(driver, settlementModel, timesheetConfiguration);
        }

        /// <summary>
        /// Chooses the foreign amounts whose country allows a duty addition, and separately those
        /// that allow an overtime or night-work addition. A country can be in both lists. Its
        /// second addition then builds on the rate from the first, because
        /// AddAdditionForForeignComponent adds to the existing rate.
        /// </summary>
        public void CreateAndFillLumpSumSettlementForForeignComponent(Driver driver,
            decimal lumpSumDutySettlementAmount,
            decimal lumpSumOvertimeSettlementAmount,
            bool splitAdditionalPaymentProportionally, LumpSumSettlementModel settlementModel, TimesheetConfiguration timesheetConfiguration)
        {
            // Resolves the configuration cache on each call. The cache decides per country which
            // additions apply.
            var foreignAmountsConfigurationCache = UnityContainerHelper.ResolveType<IModelCreator>().Create<ForeignAmountsConfigurationCache>();
            var supportedForAdditionDutyForeignAmounts = ForeignCountryAmountsContainer.Where(x => foreignAmountsConfigurationCache.IsIncludeDutyAdditionSet(x.Country)).ToList();
            var supportedForAdditionOvertimeForeignAmounts = ForeignCountryAmountsContainer.Where(x => foreignAmountsConfigurationCache.IsIncludeOvertimeAdditionSet(x.Country) || foreignAmountsConfigurationCache.IsIncludeNightWorkAdditionSet(x.Country)).ToList();
           
            // Each of these calls that adds an amount ends with a full EU refresh, so one call
            // here can reload rates up to four times.
            AddAdditionForForeignComponent(driver, lumpSumDutySettlementAmount, splitAdditionalPaymentProportionally, supportedForAdditionDutyForeignAmounts, settlementModel, timesheetConfiguration);
            AddAdditionForForeignComponent(driver, lumpSumOvertimeSettlementAmount, splitAdditionalPaymentProportionally, supportedForAdditionOvertimeForeignAmounts, settlementModel, timesheetConfiguration);
        }

        private void AddAdditionForForeignComponent(Driver driver,
            decimal amountToAdd,
            bool splitAdditionalPaymentProportionally, 
            List<TimesheetForeignCountryAmounts> supportedForeignAmounts,
            LumpSumSettlementModel settlementModel, 
            TimesheetConfiguration timesheetConfiguration)
        {
            // A zero or negative amount changes nothing and skips the refresh.
            if (amountToAdd <= decimal.Zero)
            {
                return;
            }

            // The homeland-currency total is used for proportional shares. The count is the
            // fallback when that total is zero.
            var sum = supportedForeignAmounts.Sum(x => x.AmountInHomelandCurrencyToPay);
            var count = supportedForeignAmounts.Count();

            foreach (var supportedForeignAmount in supportedForeignAmounts)
            {
                // Without proportional splitting, each supported foreign amount gets the whole
                // amount to add.
                var percentValue = 1.0M;
                if (splitAdditionalPaymentProportionally)
                {
                    // Shares follow the amount to pay, e.g. 300 over amounts of 1000 and 2000
                    // gives 100 and 200. When their sum is zero, each gets an equal share. The
                    // count cannot be zero here because the loop body runs.
                    percentValue = sum > 0 ? supportedForeignAmount.AmountInHomelandCurrencyToPay / sum : 1.0M / count;
                }

                // Converts the share into the country currency, rounded to two decimals away from
                // zero. For example, 100 at an exchange rate of 4 gives 25.00. A non-positive
                // exchange rate gives zero.
                var exchangeValue = supportedForeignAmount.CountryCurrencyExchangeRate > 0.0M
                    ? Math.Round(amountToAdd * percentValue / supportedForeignAmount.CountryCurrencyExchangeRate, 2, MidpointRounding.AwayFromZero)
                    : 0.0M;

                // Adds the rate of the first existing lump sum component, so repeated additions
                // accumulate into one rate.
                var foreignCurrencyRate =
                    new TimesheetForeignCurrencyRate(exchangeValue +
                     (supportedForeignAmount.AdditionalAmountsForLumpSumSettlements.FirstOrDefault()?.Rate.RateValue ?? 0.0M),
                     supportedForeignAmount.CountryCurrency, 2);

                // Replaces the existing components with the single combined one, so each foreign
                // amount ends with exactly one lump sum component after this loop.
                supportedForeignAmount.AdditionalAmountsForLumpSumSettlements.Clear();
                supportedForeignAmount.AdditionalAmountsForLumpSumSettlements.Add(new TimesheetAmountsForeignCountryLumpSumSettlementComponent(supportedForeignAmount.Country, foreignCurrencyRate, TimesheetAmountCalculationUnitType.Days));
            }

            RefreshEuWorkToPayAmountComponent(driver, settlementModel, timesheetConfiguration);
        }

        /// <summary>
        /// Returns early with no part amounts. Otherwise it drops old EU to-pay components and
        /// reloads rates. It then adds one component per chosen part, holding the foreign
        /// homeland-currency amounts to pay that fall to that part, and reloads rates again.
        /// </summary>
        public void RefreshEuWorkToPayAmountComponent(Driver driver, LumpSumSettlementModel settlementModel, TimesheetConfiguration timesheetConfiguration)
        {
            if (!PartAmounts.Any())
            {
                return;
            }

            //add WorkToPay component to last month part of each contract
            foreach (var timesheetAmountse in PartAmounts)
            {
                timesheetAmountse.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetEuWorkToPayAmountComponent>();
            }

            // The first reload runs without the to-pay components, so the foreign amounts read
            // below do not include them.
            ReloadRates(driver, settlementModel, timesheetConfiguration);

            // Targets parts that end a contract, plus the last part unless one of them already
            // ends on its end date. An empty list also gets the last part, because All() is true
            // on an empty list.
            var lastMonthParts = PartAmounts.Where(x => x.IsEndContractPart).ToList();
            if (lastMonthParts.All(x => x.PeriodEndDate != PartAmounts.Last().PeriodEndDate))
            {
                lastMonthParts.Add(PartAmounts.Last());
            }

            // Only foreign components with a positive amount to pay take part.
            var foreignAmounts = ForeignCountryAmountsContainer.GetAllComponents().Where(x => x.AmountInHomelandCurrencyToPay > 0.0M)
                                                                                  .ToList();
            foreach (var partToRefresh in lastMonthParts)
            {
                // Each foreign component goes to the first chosen part, in list order, whose end
                // date is on or after the component's start. It is then removed from the pool.
                // Example: with parts ending on days 15 and 31, a component starting on day 10
                // goes to the first and one starting on day 20 to the second.
                var partToRefreshForeignAmounts = foreignAmounts.Where(x => x.PeriodStartDate <= partToRefresh.PeriodEndDate).ToList();
                foreignAmounts = foreignAmounts.Where(x => x.PeriodStartDate > partToRefresh.PeriodEndDate).ToList();
                var amountToPaySum = partToRefreshForeignAmounts.Sum(x => x.AmountInHomelandCurrencyToPay);
                // When a part has nothing to pay, or printing of the foreign amount is off, the
                // part is skipped. Later parts and the final rate reload still run.
                if (amountToPaySum <= 0.0M || !timesheetConfiguration.PrintForeignTimesheetToPayAmount)
                {
                    continue;
                }

                // The new component holds the summed amount, and the part's minimal rate is
                // refreshed to take it into account.
                partToRefresh.AllAdditionalAmounts.GetOrCreateAmountsForEvent<TimesheetEuWorkToPayAmountComponent>(() => new TimesheetEuWorkToPayAmountComponent(amountToPaySum));
                partToRefresh.RefreshMinimalRate();
            }

            // The second reload runs with the new to-pay components in place.
            ReloadRates(driver, settlementModel, timesheetConfiguration);
        }

        /// <summary>
        /// Both bounds are first days of months. Without the flag, the period runs from January to
        /// December of the part's year. With it, the period runs from December of the previous year
        /// to November. A December part moves to the next year, so December of year Y gives
        /// December Y to November Y+1. March of Y gives December Y-1 to November Y.
        /// </summary>
        public YearPeriod GetYearPeriod(bool payDecemberInJanuary)
        {
            if(!payDecemberInJanuary)
            {
                return new YearPeriod 
                { 
                    YearStartDate = new DateTime(MonthFirstDay.Year, 1, 1),
                    YearEndDate = new DateTime(MonthFirstDay.Year, 12, 1)
                };
            }

            int year = (MonthFirstDay.Month == 12) ? (MonthFirstDay.Year + 1) : MonthFirstDay.Year;
            return new YearPeriod
            {
                YearStartDate = new DateTime(year - 1, 12, 1),
                YearEndDate = new DateTime(year, 11, 1)
            };
        }
        #endregion

        /// <summary>
        /// The locator supplies every event object. GetEvent forwards to it, so the events returned
        /// are the same objects the lists hold.
        /// </summary>
        private readonly ITimesheetEventsLocator _eventsLocator;
        private readonly List<ITimesheetEvent> _visibleEvents;
        private readonly List<ITimesheetEvent> _printableEvents;
        private readonly List<ITimesheetEvent> _allEvents;
        /// <summary>
        /// Not readonly because Copy assigns the clone's own container copy.
        /// </summary>
        private TimesheetForeignCountryAmountsContainer _foreignCountryAmountsContainer;

        /// <summary>
        /// The start and end of a yearly period, each stored as the first day of a month.
        /// </summary>
        public class YearPeriod
        {
            public DateTime YearStartDate { get; set; }
            public DateTime YearEndDate { get; set; }
        }
    }
}
