/*
 * Maps a timesheet's computed amounts between the stored entity graph and the in-memory
 * TimesheetAmounts model, in both directions. Loading builds the model from the period header
 * first, then routes stored hour rates and month rates by their rate type, and finally dispatches
 * each stored component row by its AmountComponentType into the matching model container. Saving
 * goes the other way: every container is flattened into one Components list, and the hour and
 * month rates into their own lists. Inside every component, the rate objects go through a pair of
 * converters for the ITimesheetRate implementations, keyed by TimesheetRateType. The contract
 * snapshot must be on the model before month rates and components are loaded, because those steps
 * read its Settlement and Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization;
using TimesheetRateType = ObvoRa.DataAccess.Entities.TimesheetRateType;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Every member is an extension method, and most share the names ConvertToModel or
    /// ConvertToEntity, so the compile-time type of the receiver decides which overload runs.
    /// Changing a parameter type can silently rebind a call to another overload.
    /// </summary>
    public static class TimesheetAmountsExtension
    {
        /// <summary>
        /// Several null cases are handled inside the callees. A null contract snapshot becomes an
        /// empty snapshot, and null minimal amounts become null. Null HourRates or MonthRates lists
        /// are skipped. Components has no guard, so the entity must carry a non-null list or
        /// ForEach throws.
        /// </summary>
        public static TimesheetAmounts ConvertToModel(this TimesheetAmountsEntity entity)
        {
            // Stored durations are long tick counts, turned back into TimeSpan values. For
            // example, 288,000,000,000 ticks gives 8 hours. Contract is set here, in the
            // initializer, so that the month-rate and component steps below can already read
            // Contract.Settlement and Contract.Type.
            var timesheetAmount = new TimesheetAmounts(entity.PeriodStartDate, entity.PeriodEndDate)
            {
                Contract = entity.DriverContractSnapshotEntity.ConvertToModel(),
                MinimalPeriodRate = entity.MinimalAmount?.ConvertToModel(),
                MinimalAmountForWorkingHours = entity.MinimalAmountForWorkingHours.ConvertToModel(),
                PeriodWorkingHoursFromContract = new TimeSpan(entity.PeriodWorkingHoursFromContract),
                PlannedPeriodHoursFromWorkingDays = new TimeSpan(entity.PeriodHoursFromWorkingDays),
                DriverWorkYears = entity.DriverWorkYears,
                IsEndContractPart = entity.IsEndContractPart
            };
            // For each hour-rate type the model has one slot. If two rows share a type, the later
            // row overwrites the earlier one, and rows of any type not listed in the switch are
            // dropped without error.
            entity.HourRates?.ConvertToModel(timesheetAmount);
            // This must run after Contract is assigned: the Basic month rate takes its settlement
            // type from the contract snapshot, not from the rate row.
            entity.MonthRates?.ConvertToModel(timesheetAmount);

            // Components are applied in list order. Slot-type components such as BaseAmount and
            // SickLeaveFix keep the last row seen, while container types accumulate every row. One
            // row with an unhandled type throws and aborts the whole load.
            entity.Components.ForEach(x =>
            {
                // The type is passed as a separate argument, and the dispatch switch reads only
                // that argument, not the component's own property.
                x.ConvertToModel(timesheetAmount, x.AmountComponentType);
            });

            return timesheetAmount;
        }

        /// <summary>
        /// The three child lists are created empty here because the helpers called at the end only
        /// Add to them. AmountBasis, the two deduction containers, AllAdditionalAmounts,
        /// LumpSumAmounts, AllUnsettledAmountsFromPreviousMonths, Contract, PeriodHourRate and
        /// PeriodRate are dereferenced without checks, so they must be non-null. SickLeaveFix,
        /// AdditionalBonuses and AdditionForLeaves are optional.
        /// </summary>
        public static TimesheetAmountsEntity ConvertToEntity(this TimesheetAmounts model,
            TimesheetPartEntity timesheetPart)
        {
            var amountsEntity = new TimesheetAmountsEntity()
            {
                PeriodStartDate = model.PeriodStartDate,
                PeriodEndDate = model.PeriodEndDate,
                DriverWorkYears = model.DriverWorkYears,
                IsEndContractPart = model.IsEndContractPart,
                PeriodWorkingHoursFromContract = model.PeriodWorkingHoursFromContract.Ticks,
                PeriodHoursFromWorkingDays = model.PlannedPeriodHoursFromWorkingDays.Ticks,
                TimesheetPartEntityId = timesheetPart.TimesheetPartEntityId,
                HourRates = new List<TimesheetHourRateEntity>(),
                MonthRates = new List<TimesheetMonthPaymentRateEntity>(),
                Components = new List<TimesheetAmountComponentEntity>()
            };
            // The snapshot copies TimesheetAmountsEntityId from the entity being built. That
            // property is never assigned in the initializer above, so it holds whatever value a
            // new TimesheetAmountsEntity starts with. Loading turns a missing snapshot into an
            // empty one, but saving needs Contract to be set, because its fields are read
            // directly.
            amountsEntity.DriverContractSnapshotEntity = model.Contract.ConvertToEntity(amountsEntity);
            // Null-safe in both directions: a null minimal period rate is stored as null, and a
            // null entity loads back as null.
            amountsEntity.MinimalAmount = model.MinimalPeriodRate.ConvertToEntity();
            amountsEntity.MinimalAmountForWorkingHours = model.MinimalAmountForWorkingHours.ConvertToEntity();
            // The amount basis becomes the first row of the shared Components list. On load, a row
            // of the BaseAmount component type is routed back into the AmountBasis slot.
            amountsEntity.Components.Add(model.AmountBasis.ConvertToEntity(amountsEntity));
            // Deductions use ConvertDeductionToEntity rather than the general component converter,
            // because only that method also stores the day type, day count and work-time duration.
            // ToList materializes the container's sequence so List.ConvertAll can map it.
            amountsEntity.Components.AddRange(model.Deductions.GetAllDecutions()
                .ToList()
                .ConvertAll(x => x.ConvertDeductionToEntity(amountsEntity)));
            // Rows from both deduction containers end up in the same Components list. On load, the
            // container a row returns to depends on its AmountComponentType and day type, not on
            // which container it was saved from.
            amountsEntity.Components.AddRange(model.DeductionsForNotPaidDays.GetAllDecutions()
                .ToList()
                .ConvertAll(x => x.ConvertDeductionToEntity(amountsEntity)));
            // Each event amount is converted by the ConvertToEntity overload that matches the
            // element's static type. Only the dated overload writes ComponentMonth.
            amountsEntity.Components.AddRange(model.AllAdditionalAmounts.GetAllEventAmounts()
                .ToList()
                .ConvertAll(x => x.ConvertToEntity(amountsEntity)));
            amountsEntity.Components.AddRange(model.LumpSumAmounts.GetAllEventAmounts()
                .ToList()
                .ConvertAll(x => x.ConvertToEntity(amountsEntity)));
            // Rows that load back as not-returned overtime components read ComponentMonth.Value.
            // They therefore need a month written by the dated ConvertToEntity overload, otherwise
            // loading throws InvalidOperationException.
            amountsEntity.Components.AddRange(model.AllUnsettledAmountsFromPreviousMonths.GetAllEventAmounts()
                .ToList()
                .ConvertAll(x => x.ConvertToEntity(amountsEntity)));

            // The sick-leave fix is stored only when present. Without such a row, loading leaves
            // SickLeaveFix at whatever the TimesheetAmounts constructor sets.
            if (model.SickLeaveFix != null)
                amountsEntity.Components.Add(model.SickLeaveFix.ConvertToEntity(amountsEntity));

            // Each bonus keeps its subtype in ComponentType through GetComponentSubType. The load
            // path casts that value back to TimesheetAdditionalBonusType.
            if (model.AdditionalBonuses != null)
                amountsEntity.Components.AddRange(model.AdditionalBonuses.GetAllAdditonalBonuses()
                    .ToList()
                    .ConvertAll(x => x.ConvertToEntity(amountsEntity)));

            // As with bonuses, the leave day type travels in ComponentType and is cast back to
            // DriverDayType on load.
            if (model.AdditionForLeaves != null)
                amountsEntity.Components.AddRange(model.AdditionForLeaves.GetAllAdiitionForLeaves()
                    .ToList()
                    .ConvertAll(x => x.ConvertToEntity(amountsEntity)));

            // Hour and month rates are written last, into their own lists, not into Components.
            model.ConvertToHourRatesEntity(amountsEntity);
            model.ConvertToMonthRatesEntity(amountsEntity);

            return amountsEntity;
        }

        #region Driver contract snapshot converters

        /// <summary>
        /// A missing snapshot yields a default DriverContractSnapshot rather than null. This way
        /// Contract is set after loading, and the Settlement and Type read later come out as their
        /// default values.
        /// </summary>
        public static DriverContractSnapshot ConvertToModel(this DriverContractSnapshotEntity snapshot)
        {
            if (snapshot == null)
                return new DriverContractSnapshot();

            // Every scalar is copied one to one. The work-time fraction is rebuilt from the two
            // stored integer parts, which the write side takes back out of WorkTime.
            var contractSnapshot = new DriverContractSnapshot()
            {
                StartDate = snapshot.StartDate,
                EndDate = snapshot.EndDate,
                IsAnnex = snapshot.IsAnnex,
                ContractRate = snapshot.ContractRate,
                IsMinimalContractRate = snapshot.IsMinimalContractRate,
                HomelandTaxResidence = snapshot.HomelandTaxResidence,
                WeekWorkTimeHours = snapshot.WeekWorkTimeHours,
                Settlement = snapshot.Settlement,
                Type = snapshot.Type,
                DriverQualifications = snapshot.DriverQualifications,
                DriverQualificationsAustria = snapshot.DriverQualificationsAustria,
                DriverQualificationsBelgium = snapshot.DriverQualificationsBelgium,
                DriverQualificationsItaly = snapshot.DriverQualificationsItaly,
                DriverQualificationsLuxembourg = snapshot.DriverQualificationsLuxembourg,
                DriverQualificationsFinland = snapshot.DriverQualificationsFinland,
                DriverQualificationsDenmark = snapshot.DriverQualificationsDenmark,
                WorkTime = new WorkTimeFraction()
                {
                    NumeratorPart = snapshot.WorkTimeNumeratorPart,
                    DenominatorPart = snapshot.WorkTimeDenominatorPart
                }
            };

            // Each stored rate is first mapped through its ConvertToEntity extension. The
            // resulting list then goes through ConvertToBusinessObject, so the snapshot reuses the
            // contract-rate converters instead of mapping fields itself. A null collection leaves
            // the property at its constructor value.
            if (snapshot.AdditionalRates != null)
                contractSnapshot.AdditionalRates =
                    Enumerable.Select(snapshot.AdditionalRates, x => x.ConvertToEntity()).ToList()
                        .ConvertToBusinessObject();

            // Lump-sum rates follow the same two-step path as the additional rates above.
            if (snapshot.LumpSumRates != null)
                contractSnapshot.LumpSumRates =
                    Enumerable.Select(snapshot.LumpSumRates, x => x.ConvertToEntity()).ToList().ConvertToBusinessObject();

            return contractSnapshot;
        }

        /// <summary>
        /// This mirrors the snapshot loader field by field. WorkTime is dereferenced, so the
        /// snapshot must carry a fraction. The link to the parent is taken from amountsEntity, not
        /// from the snapshot.
        /// </summary>
        public static DriverContractSnapshotEntity ConvertToEntity(this DriverContractSnapshot snapshot,
            TimesheetAmountsEntity amountsEntity)
        {
            DriverContractSnapshotEntity driverContractSnapshotEntity = new DriverContractSnapshotEntity()
            {
                StartDate = snapshot.StartDate,
                EndDate = snapshot.EndDate,
                IsAnnex = snapshot.IsAnnex,
                WeekWorkTimeHours = snapshot.WeekWorkTimeHours,
                Settlement = snapshot.Settlement,
                Type = snapshot.Type,
                DriverQualifications = snapshot.DriverQualifications,
                DriverQualificationsAustria = snapshot.DriverQualificationsAustria,
                DriverQualificationsBelgium = snapshot.DriverQualificationsBelgium,
                DriverQualificationsItaly = snapshot.DriverQualificationsItaly,
                DriverQualificationsLuxembourg = snapshot.DriverQualificationsLuxembourg,
                DriverQualificationsFinland = snapshot.DriverQualificationsFinland,
                DriverQualificationsDenmark = snapshot.DriverQualificationsDenmark,
                WorkTimeNumeratorPart = snapshot.WorkTime.NumeratorPart,
                WorkTimeDenominatorPart = snapshot.WorkTime.DenominatorPart,
                TimesheetAmountsEntityId = amountsEntity.TimesheetAmountsEntityId,
                ContractRate = snapshot.ContractRate,
                IsMinimalContractRate = snapshot.IsMinimalContractRate,
                HomelandTaxResidence = snapshot.HomelandTaxResidence
            };

            // Rate collections are written only when present, and both use ConvertToSnapshotEntity
            // overloads from DriverContractExtension, chosen by collection type.
            if (snapshot.AdditionalRates != null)
                driverContractSnapshotEntity.AdditionalRates =
                    DriverContractExtension.ConvertToSnapshotEntity(snapshot.AdditionalRates);

            if (snapshot.LumpSumRates != null)
                driverContractSnapshotEntity.LumpSumRates =
                    DriverContractExtension.ConvertToSnapshotEntity(snapshot.LumpSumRates);

            return driverContractSnapshotEntity;
        }

        #endregion

        #region Timesheet minimal amount converters

        /// <summary>
        /// The stored RateType picks the constructor. Month rows rebuild the month-based amount
        /// from the rate, month working days, period working days and sick days. Any other value,
        /// including Hour, falls through to the hour-based form, whose Duration is restored from
        /// ticks.
        /// </summary>
        public static TimesheetMinimalAmount ConvertToModel(this TimesheetMinimalAmountEntity entity)
        {
            if (entity == null)
                return null;

            if (entity.RateType == TimesheetMinimalAmountEntity.TimesheetMinimalAmountType.Month)
                return new TimesheetMinimalAmount(entity.MonthRate,
                    entity.MonthWorkingDays,
                    entity.PeriodWorkingDays,
                    entity.SickDays);

            // For the hour-based form only the hour rate and duration are read, so any month
            // fields stored on the row are ignored.
            return new TimesheetMinimalAmount(entity.HourRate)
            {
                Duration = TimeSpan.FromTicks(entity.DurationTicks)
            };
        }

        /// <summary>
        /// Two shapes share one row type. Hour-rate rows are rebuilt from the rate and working
        /// hours only, and PeriodHoursTicks is ignored even though the write side always stores it.
        /// Other rows also pass the period hours to the three-argument constructor.
        /// </summary>
        public static TimesheetMinimalAmountForWorkingHours ConvertToModel(
            this TimesheetMinimalAmountForWorkingHoursEntity entity)
        {
            if (entity == null)
                return null;

            if (entity.IsHourRate)
            {
                return new TimesheetMinimalAmountForWorkingHours(entity.Rate,
                    TimeSpan.FromTicks(entity.WorkingHoursTicks));
            }

            return new TimesheetMinimalAmountForWorkingHours(entity.Rate, TimeSpan.FromTicks(entity.PeriodHoursTicks),
                TimeSpan.FromTicks(entity.WorkingHoursTicks));
        }

        /// <summary>
        /// Saving checks Rate.IsHourRate first. For example, an hour-based rate of 30.00 with a
        /// 160-hour duration is stored as HourRate 30.00, DurationTicks 5,760,000,000,000 and type
        /// Hour.
        /// </summary>
        public static TimesheetMinimalAmountEntity ConvertToEntity(this TimesheetMinimalAmount model)
        {
            if (model == null)
                return null;

            if (model.Rate.IsHourRate)
                return new TimesheetMinimalAmountEntity
                {
                    HourRate = model.Rate.RateValue,
                    DurationTicks = model.Duration.Ticks,
                    RateType = TimesheetMinimalAmountEntity.TimesheetMinimalAmountType.Hour
                };


            // A rate that is neither hour-based nor a TimesheetMinimalAmountMonthRate yields null.
            // The entity then has no minimal amount, and loading gives null back.
            if (!(model.Rate is TimesheetMinimalAmountMonthRate monthRate))
                return null;

            // The month rate's BaseRate is stored in the MonthRate column, and the loader passes
            // it back as the first constructor argument.
            return new TimesheetMinimalAmountEntity
            {
                MonthRate = monthRate.BaseRate,
                MonthWorkingDays = monthRate.MonthWorkingDays,
                PeriodWorkingDays = monthRate.PeriodWorkingDays,
                SickDays = monthRate.SickDays,
                RateType = TimesheetMinimalAmountEntity.TimesheetMinimalAmountType.Month
            };
        }

        /// <summary>
        /// All four fields are written whatever IsHourRate says. The loader decides from IsHourRate
        /// which of them it uses.
        /// </summary>
        public static TimesheetMinimalAmountForWorkingHoursEntity ConvertToEntity(
            this TimesheetMinimalAmountForWorkingHours model)
        {
            if (model == null)
                return null;

            return new TimesheetMinimalAmountForWorkingHoursEntity
            {
                IsHourRate = model.IsHourRate,
                Rate = model.Rate,
                PeriodHoursTicks = model.PeriodHours.Ticks,
                WorkingHoursTicks = model.WorkingHours.Ticks
            };
        }

        #endregion

        #region TimesheetAmounts hour rates converters

        /// <summary>
        /// Each stored row fills the model slot named by its type through the single-row converter.
        /// The switch has no default branch, so a row of an unknown type is skipped instead of
        /// failing the load.
        /// </summary>
        public static void ConvertToModel(this List<TimesheetHourRateEntity> hourRates, TimesheetAmounts timesheetAmounts)
        {
            foreach (var hourRate in hourRates)
                switch (hourRate.RateType)
                {
                    case TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromPeriodWorkingDaysForPlannedHours:
                        timesheetAmounts.PlannedHoursMinimalHourRate = hourRate.ConvertToModel();
                        break;
                    case TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromContractWorkingHours:
                        timesheetAmounts.WorkingHoursMinimalHourRate = hourRate.ConvertToModel();
                        break;
                    case TimesheetHourRateEntity.TimesheetHourRateType.ConstantRate:
                        timesheetAmounts.PeriodHourRate = hourRate.ConvertToModel();
                        break;
                    case TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromMonthWorkingHours:
                        timesheetAmounts.MonthWorkingDaysHourRate = hourRate.ConvertToModel();
                        break;
                }
        }


        /// <summary>
        /// The three minimal hour rates are optional and written only when set, while the constant
        /// period rate is always written. Loading a timesheet therefore finds at least one
        /// hour-rate row, provided the entity came from this method.
        /// </summary>
        public static void ConvertToHourRatesEntity(this TimesheetAmounts amounts, TimesheetAmountsEntity amountsEntity)
        {
            if (amounts.PlannedHoursMinimalHourRate != null)
                amountsEntity.HourRates.Add(new TimesheetHourRateEntity
                {
                    RateType = TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromPeriodWorkingDaysForPlannedHours,
                    Amount = amounts.PlannedHoursMinimalHourRate.Amount,
                    HourRate = amounts.PlannedHoursMinimalHourRate.HourRate,
                    Hours = amounts.PlannedHoursMinimalHourRate.Hours.Ticks
                });
            // Same shape as the planned-hours row: the amount, hourly rate and hours are stored as
            // ticks under their own type tag, so the loader can put them back in the right slot.
            if (amounts.WorkingHoursMinimalHourRate != null)
                amountsEntity.HourRates.Add(new TimesheetHourRateEntity
                {
                    RateType = TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromContractWorkingHours,
                    Amount = amounts.WorkingHoursMinimalHourRate.Amount,
                    HourRate = amounts.WorkingHoursMinimalHourRate.HourRate,
                    Hours = amounts.WorkingHoursMinimalHourRate.Hours.Ticks
                });
            // This is the last optional row. The type tag is the only thing that tells it apart
            // from the other minimal hour rates on load.
            if (amounts.MonthWorkingDaysHourRate != null)
                amountsEntity.HourRates.Add(new TimesheetHourRateEntity
                {
                    RateType = TimesheetHourRateEntity.TimesheetHourRateType.MinimalRateFromMonthWorkingHours,
                    Amount = amounts.MonthWorkingDaysHourRate.Amount,
                    HourRate = amounts.MonthWorkingDaysHourRate.HourRate,
                    Hours = amounts.MonthWorkingDaysHourRate.Hours.Ticks
                });
            // PeriodHourRate is dereferenced without a null check, so it must be set before
            // saving.
            amountsEntity.HourRates.Add(new TimesheetHourRateEntity
            {
                RateType = TimesheetHourRateEntity.TimesheetHourRateType.ConstantRate,
                Amount = amounts.PeriodHourRate.Amount,
                HourRate = amounts.PeriodHourRate.HourRate,
                Hours = amounts.PeriodHourRate.Hours.Ticks
            });
        }

        #endregion

        #region TimesheetHourRate converters

        /// <summary>
        /// Hours are stored as ticks. For example, 36,000,000,000 ticks loads back as exactly one
        /// hour, and the amount and hourly rate pass through unchanged.
        /// </summary>
        public static TimesheetHourRate ConvertToModel(this TimesheetHourRateEntity hourRate)
        {
            return new TimesheetHourRate(hourRate.Amount, hourRate.HourRate, new TimeSpan(hourRate.Hours));
        }

        #endregion

        #region Month rates converters

        /// <summary>
        /// Only Basic rows are recognized. Their settlement type is not stored on the row and comes
        /// from the contract snapshot already placed on timesheetAmounts, so Contract must be
        /// assigned before this runs.
        /// </summary>
        public static void ConvertToModel(this List<TimesheetMonthPaymentRateEntity> monthRates,
            TimesheetAmounts timesheetAmounts)
        {
            foreach (var monthRate in monthRates)
                switch (monthRate.RateType)
                {
                    case TimesheetMonthPaymentRateEntity.TimesheetMonthPaymentRateType.Basic:
                        timesheetAmounts.PeriodRate =
                            monthRate.ConvertToModel(timesheetAmounts.Contract.Settlement);
                        break;
                }
        }


        /// <summary>
        /// Exactly one Basic row is written per save, from PeriodRate, which must be non-null. The
        /// settlement type is left out because loading takes it from the contract snapshot.
        /// </summary>
        public static void ConvertToMonthRatesEntity(this TimesheetAmounts amounts,
            TimesheetAmountsEntity amountsEntity)
        {
            amountsEntity.MonthRates.Add(new TimesheetMonthPaymentRateEntity
            {
                RateType = TimesheetMonthPaymentRateEntity.TimesheetMonthPaymentRateType.Basic,
                MonthRate = amounts.PeriodRate.BaseRate,
                MonthWorkingDays = amounts.PeriodRate.MonthWorkingDays,
                PeriodWorkingDays = amounts.PeriodRate.PeriodWorkingDays
            });
        }

        #endregion

        #region TimesheetMonthPaymentRate converters

        /// <summary>
        /// The settlement type is supplied by the caller, so a row loaded against a different
        /// contract snapshot gets that snapshot's settlement.
        /// </summary>
        public static TimesheetMonthPaymentRate ConvertToModel(this TimesheetMonthPaymentRateEntity monthRate,
            DriverContractEntity.SettlementType settlement)
        {
            return new TimesheetMonthPaymentRate(monthRate.MonthRate, monthRate.MonthWorkingDays,
                monthRate.PeriodWorkingDays, settlement);
        }

        #endregion

        #region Timesheet amount components converters

        /// <summary>
        /// Each case rebuilds the component's rates through the single-rate converter and restores
        /// Duration from ticks. Rates must therefore be a non-null List, since List.ConvertAll is
        /// called on it. Depending on the type, the result either fills a single slot on
        /// timesheetAmounts or is added to one of its containers.
        /// </summary>
        public static void ConvertToModel(this TimesheetAmountComponentEntity component,
            TimesheetAmounts timesheetAmounts,
            TimesheetAmountComponentType componentType)
        {
            switch (componentType)
            {
                case TimesheetAmountComponentType.Deductions:
                    // Missing values fall back to zero: a null day type casts 0 to DriverDayType,
                    // null Days becomes 0, and a null work-time duration becomes TimeSpan.Zero.
                    timesheetAmounts.Deductions.AddDeduction(new TimesheetAmountsDeduction((DriverDayType)(component.DriverDayType ?? 0),
                        component.Rates.ConvertAll(x => x.ConvertToModel()),
                        component.CalculationUnit,
                        new TimeSpan(component.Duration),
                        component.Days ?? 0,
                        new TimeSpan(component.WorkTimeDuration ?? 0)));
                    break;
                // Braces scope the local container variable to this case.
                case TimesheetAmountComponentType.DeductionForNotPaidLeave:
                {
                    // The target container depends on the day type. For example, a row of this
                    // type whose day type passes IsNotPaidSickDayType goes to
                    // DeductionsForNotPaidDays, while one that passes neither check is added to
                    // the regular Deductions. Rows typed Deductions never reach the not-paid
                    // container.
                    var deductionsContainer =
                        ((DriverDayType)(component.DriverDayType ?? 0)).IsNotPaidLeaveDayType() ||
                        ((DriverDayType)(component.DriverDayType ?? 0)).IsNotPaidSickDayType()
                            ? timesheetAmounts.DeductionsForNotPaidDays
                            : timesheetAmounts.Deductions;

                    deductionsContainer.AddDeduction(new TimesheetAmountsDeduction((DriverDayType)(component.DriverDayType ?? 0),
                        component.Rates.ConvertAll(x => x.ConvertToModel()),
                        component.CalculationUnit,
                        new TimeSpan(component.Duration),
                        component.Days ?? 0,
                        new TimeSpan(component.WorkTimeDuration ?? 0)));
                    break;
                }
                case TimesheetAmountComponentType.BaseAmount:
                    // The basis also takes the contract type, which is why the contract snapshot
                    // has to be loaded before components. If more than one such row exists, the
                    // last one replaces the earlier ones.
                    timesheetAmounts.AmountBasis = new TimesheetAmountBasis(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration), timesheetAmounts.Contract.Type);
                    break;
                case TimesheetAmountComponentType.SickLeaveFix:
                    // A single slot: a later SickLeaveFix row overwrites an earlier one.
                    timesheetAmounts.SickLeaveFix = new TimesheetAmountSickLeaveFixComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    break;
                // From here on, most cases follow one pattern: build the matching event component
                // from its rates, calculation unit and duration, then add it to
                // AllAdditionalAmounts. The save path reads the rows back out of that container
                // through GetAllEventAmounts.
                case TimesheetAmountComponentType.NightWork:
                    var nightWorkAmountComponent = new TimesheetNightHoursWorkAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(nightWorkAmountComponent);
                    break;
                // The Duty50 and Duty100 types map to two separate component classes, so the type
                // tag alone preserves which one was stored.
                case TimesheetAmountComponentType.Duty50:
                    var duty50Component = new TimesheetDuty50AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(duty50Component);
                    break;
                case TimesheetAmountComponentType.Duty100:
                    var duty100Component = new TimesheetDuty100AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(duty100Component);
                    break;
                case TimesheetAmountComponentType.Bonus:
                    var bonusAmountComponent = new TimesheetBonusAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(bonusAmountComponent);
                    break;
                case TimesheetAmountComponentType.Reward:
                    var rewardAmountComponent = new TimesheetRewardAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(rewardAmountComponent);
                    break;
                // Over-plan payments go into the same additional-amounts container as night work
                // and duty, not into a slot of their own.
                case TimesheetAmountComponentType.OverPlanPayment:
                    var overPlanAmountComponent = new TimesheetOverPlanAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(overPlanAmountComponent);
                    break;
                // The WithAddition overtime variants are different component classes from the
                // plain Overtime50 and Overtime100 types handled further down, even though both go
                // into the same container.
                case TimesheetAmountComponentType.Overtime50WithAddition:
                    var overtime50AmountComponent = new TimesheetOvertime50WithAdditionAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(overtime50AmountComponent);
                    break;
                case TimesheetAmountComponentType.Overtime100WithAddition:
                    var overtime100AmountComponent = new TimesheetOvertime100WithAdditionAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(overtime100AmountComponent);
                    break;
                // EuWork and EuWorkToPay are separate types stored side by side in the
                // additional-amounts container.
                case TimesheetAmountComponentType.EuWork:
                    var euWorkAmountComponent = new TimesheetEuWorkAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(euWorkAmountComponent);
                    break;
                case TimesheetAmountComponentType.EuWorkToPay:
                    var euWorkToPayAmountComponent = new TimesheetEuWorkToPayAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(euWorkToPayAmountComponent);
                    break;
                // Unlike the other cases, this component also receives the aggregate being loaded.
                // At this point only the header, the hour and month rates, and the components
                // earlier in the list have been applied to it.
                case TimesheetAmountComponentType.FixToMinimal:
                    var fixToMinimalAmountComponent = new TimesheetFixToMinimalAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration), timesheetAmounts);
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(fixToMinimalAmountComponent);
                    break;
                // Week overtime follows the shared pattern, with its own component class and the
                // additional-amounts container.
                case TimesheetAmountComponentType.WeekOvertime:
                    var weekOvertimeAmountComponent = new TimesheetWeekOvertimeAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(weekOvertimeAmountComponent);
                    break;
                // Sunday and holiday work also follows the shared pattern.
                case TimesheetAmountComponentType.SundayOrHolidayWork:
                    var holidayAmountComponent = new TimesheetSundayOrHolidayWorkAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(holidayAmountComponent);
                    break;
                // The lump-sum types below go into LumpSumAmounts instead of AllAdditionalAmounts.
                // The save path writes that container's rows from its own GetAllEventAmounts call.
                case TimesheetAmountComponentType.LumpSumAllRates:
                    var lumpSumAccumulateAmountComponent = new TimesheetLumpSumAllRatesAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumAccumulateAmountComponent);
                    break;
                case TimesheetAmountComponentType.LumpSumNightWork:
                    var lumpSumNightWorkAmountComponent = new TimesheetLumpSumNightWorkAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumNightWorkAmountComponent);
                    break;
                // The lump-sum overtime types come in three separate variants: a 50 variant, a 100
                // variant, and a general one handled further down.
                case TimesheetAmountComponentType.LumpSumOvertime50:
                    var lumpSumOvertime50AmountComponent = new TimesheetLumpSumOvertime50AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumOvertime50AmountComponent);
                    break;
                case TimesheetAmountComponentType.LumpSumOvertime100:
                    var lumpSumOvertime100AmountComponent = new TimesheetLumpSumOvertime100AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumOvertime100AmountComponent);
                    break;
                // Lump-sum duty likewise has a general variant plus separate 50 and 100 variants,
                // each with its own component class.
                case TimesheetAmountComponentType.LumpSumDuty:
                    var lumpSumDutyAmountComponent = new TimesheetLumpSumDutyAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumDutyAmountComponent);
                    break;
                case TimesheetAmountComponentType.LumpSumDuty50:
                    var lumpSumDuty50AmountComponent = new TimesheetLumpSumDuty50AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumDuty50AmountComponent);
                    break;
                case TimesheetAmountComponentType.LumpSumDuty100:
                    var lumpSumDuty100AmountComponent = new TimesheetLumpSumDuty100AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumDuty100AmountComponent);
                    break;
                case TimesheetAmountComponentType.LumpSumOvertime:
                    var lumpSumOvertimeAmountComponent = new TimesheetLumpSumOvertimeRateAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.LumpSumAmounts.AddAmountsForEvent(lumpSumOvertimeAmountComponent);
                    break;
                // The plain overtime types share AllAdditionalAmounts with their WithAddition
                // counterparts but are rebuilt as different classes.
                case TimesheetAmountComponentType.Overtime50:
                    var overtimeRate50AmountComponent = new TimesheetOvertime50AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(overtimeRate50AmountComponent);
                    break;
                case TimesheetAmountComponentType.Overtime100:
                    var overtimeRate100AmountComponent = new TimesheetOvertime100AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(overtimeRate100AmountComponent);
                    break;
                // The additions for overtime are yet another pair of distinct classes, sent to the
                // same additional-amounts container.
                case TimesheetAmountComponentType.AdditionForOvertime50:
                    var additionOvertimeWork50AmountComponent = new TimesheetAdditionForOvertime50AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(additionOvertimeWork50AmountComponent);
                    break;
                case TimesheetAmountComponentType.AdditionForOvertime100:
                    var additionOvertimeWork100AmountComponent = new TimesheetAdditionForOvertime100AmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(additionOvertimeWork100AmountComponent);
                    break;
                // Only these two not-returned overtime cases read ComponentMonth, and they call
                // Value without a check, so a row without a month throws
                // InvalidOperationException. The result goes into
                // AllUnsettledAmountsFromPreviousMonths.
                case TimesheetAmountComponentType
                    .AdditionForNotReturnedOvertime50:
                    var notReturnedOvertimeFromPreviousMonthWorkingWithOvertimeAddition50AmountComponent =
                        new TimesheetAdditionForNotReturnedOvertime50AmountComponent(
                            component.ComponentMonth.Value,
                            component.Rates.ConvertAll(x => x.ConvertToModel()),
                            component.CalculationUnit,
                            new TimeSpan(component.Duration));
                    timesheetAmounts.AllUnsettledAmountsFromPreviousMonths.AddAmountsForEvent(
                        notReturnedOvertimeFromPreviousMonthWorkingWithOvertimeAddition50AmountComponent);
                    break;
                case TimesheetAmountComponentType
                    .AdditionForNotReturnedOvertime100:
                    var notReturnedOvertimeFromPreviousMonthAmountComponent =
                        new TimesheetAdditionForNotReturnedOvertime100AmountComponent(
                            component.ComponentMonth.Value,
                            component.Rates.ConvertAll(x => x.ConvertToModel()),
                            component.CalculationUnit,
                            new TimeSpan(component.Duration));
                    timesheetAmounts.AllUnsettledAmountsFromPreviousMonths.AddAmountsForEvent(
                        notReturnedOvertimeFromPreviousMonthAmountComponent);
                    break;
                // The bonus subtype comes from the stored ComponentType, which GetComponentSubType
                // wrote on save. The component is added to AdditionalBonuses, which must be
                // non-null on a freshly built model.
                case TimesheetAmountComponentType.AdditionalBounsAmountComponent:
                    var additonalBonusComponent = new TimesheetAdditionalBounsAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration)) {BonusType = (TimesheetAdditionalBonusType)component.ComponentType};
                    timesheetAmounts.AdditionalBonuses.AddAdditionalBonus(
                        additonalBonusComponent);
                    break;
                // The stored ComponentType is reinterpreted as a DriverDayType, mirroring how the
                // save path encodes the leave's day type through GetComponentSubType.
                case TimesheetAmountComponentType.AdditionForLeaveComponent:
                    var additonForLeaveComponent = new TimesheetAdditionForLeaveComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration)) {DayType = (DriverDayType)component.ComponentType};
                    timesheetAmounts.AdditionForLeaves.AddAdditionForLeave(additonForLeaveComponent);
                    break;
                // Driving-hours rates and trip costs both end up in the general additional-amounts
                // container.
                case TimesheetAmountComponentType.DrivingHoursRatesComponent:
                    var additonForDrivingComponent = new TimesheetAdditionForDrivingAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(additonForDrivingComponent);
                    break;
                case TimesheetAmountComponentType.TripCosts:
                    var tripCostsAmountComponent = new TimesheetTripCostsAmountComponent(
                        component.Rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit,
                        new TimeSpan(component.Duration));
                    timesheetAmounts.AllAdditionalAmounts.AddAmountsForEvent(tripCostsAmountComponent);
                    break;
                // Any component type without a case aborts the whole timesheet load. A new
                // component type needs a case here as well as a way to be written on save.
                default:
                    throw new Exception("Timesheet amount component loading error.");
            }
        }

        /// <summary>
        /// The cast makes the call bind to the general component overload. Without it, overload
        /// resolution on this static type would pick this same method and recurse without end.
        /// After the shared fields are filled in, the month is added on top.
        /// </summary>
        public static TimesheetAmountComponentEntity ConvertToEntity(
            this TimesheetAmountComponentWithDateBase component,
            TimesheetAmountsEntity amountsEntity)
        {
            var entity = ((TimesheetAmountComponentBase)component).ConvertToEntity(amountsEntity);

            entity.ComponentMonth = component.Month;

            return entity;
        }

        /// <summary>
        /// Only the shared component fields and the subtype are written. DriverDayType, Days,
        /// WorkTimeDuration and ComponentMonth keep the values a new entity starts with, and
        /// loading maps nulls among them to zero.
        /// </summary>
        public static TimesheetAmountComponentEntity ConvertToEntity(this TimesheetAmountComponentBase component,
            TimesheetAmountsEntity amountsEntity)
        {
            var entity = new TimesheetAmountComponentEntity
            {
                AmountComponentType = component.AmountComponentType,
                CalculationUnit = component.CalculationUnit,
                Duration = component.Duration.Ticks,
                ComponentType = component.GetComponentSubType(),
                Rates = new List<TimesheetAmountRateEntity>()
            };

            // Each rate becomes its own child row through the rate converter, which throws for
            // implementations it does not recognize.
            foreach (var rate in component.Rates)
                entity.Rates.Add(rate.ConvertToEntity());

            return entity;
        }

        /// <summary>
        /// This sets the deduction-only columns the loader reads back: the day type as an int, the
        /// day count, and the work time in ticks. ComponentType is not set here.
        /// </summary>
        public static TimesheetAmountComponentEntity ConvertDeductionToEntity(this TimesheetAmountsDeduction deduction,
            TimesheetAmountsEntity amountsEntity)
        {
            var entity = new TimesheetAmountComponentEntity
            {
                AmountComponentType = deduction.AmountComponentType,
                CalculationUnit = deduction.CalculationUnit,
                Duration = deduction.Duration.Ticks,
                DriverDayType = (int)deduction.DayType,
                Days = deduction.Days,
                WorkTimeDuration = deduction.WorkTimeDuration.Ticks,
                Rates = new List<TimesheetAmountRateEntity>()
            };

            foreach (var rate in deduction.Rates)
                entity.Rates.Add(rate.ConvertToEntity());

            return entity;
        }

        #endregion

        #region Timesheet amount rate converters

        /// <summary>
        /// Absent optional columns become zero. For example, a PercentFromAmountRate row with
        /// Percent 50, BaseRate 30.00 and RateValue 15.00 loads back with exactly those three
        /// values, while a row with no Percent gets 0 in its place. An unrecognized RateType
        /// throws.
        /// </summary>
        public static ITimesheetRate ConvertToModel(this TimesheetAmountRateEntity rate)
        {
            switch (rate.RateType)
            {
                case TimesheetRateType.ConstRate:
                    return new TimesheetConstRate(rate.RateValue);
                case TimesheetRateType.FiftyPercentFromAmount:
                    return new TimesheetFiftyPercentFromAmount(rate.BaseRate ?? 0.0m, rate.RateValue);
                case TimesheetRateType.FixedRate:
                    return new TimesheetFixedRate(rate.RateValue);
                case TimesheetRateType.OneHundredPercentFromAmount:
                    return new TimesheetOneHundredPercentFromAmount(rate.RateValue);
                case TimesheetRateType.PercentFromAmountRate:
                    return new TimesheetPercentFromAmountRate(rate.Percent ?? 0.0m, rate.BaseRate ?? 0.0m,
                        rate.RateValue);
                case TimesheetRateType.PercentFromMinimalRate:
                    return new TimesheetPercentFromMinimalRate(rate.Percent ?? 0.0m, rate.BaseRate ?? 0.0m,
                        rate.RateValue);
                case TimesheetRateType.PercentFromAmountAndLumpSumRate:
                    return new TimesheetPercentFromAmountAndLumpSumRate(rate.Percent ?? 0.0m,
                        rate.BaseRate ?? 0.0m, rate.RateValue);
                default:
                    throw new Exception("Wystąpił błąd podczas pobierania raty z bazy danych.");
            }
        }

        /// <summary>
        /// The type checks run in order and the first match wins. If one of the listed classes ever
        /// derived from another listed class, it would be stored under the earlier type. Const,
        /// fixed and one-hundred-percent rates keep only RateValue, and the fifty-percent rate also
        /// keeps BaseRate.
        /// </summary>
        public static TimesheetAmountRateEntity ConvertToEntity(this ITimesheetRate rate)
        {
            if (rate is TimesheetConstRate constRate)
                return new TimesheetAmountRateEntity {RateValue = constRate.RateValue, RateType = TimesheetRateType.ConstRate};
            if (rate is TimesheetFiftyPercentFromAmount amountRate)
                return new TimesheetAmountRateEntity
                    {BaseRate = amountRate.BaseRate, RateValue = amountRate.RateValue, RateType = TimesheetRateType.FiftyPercentFromAmount};
            if (rate is TimesheetFixedRate fixedRate)
                return new TimesheetAmountRateEntity {RateValue = fixedRate.RateValue, RateType = TimesheetRateType.FixedRate};
            if (rate is TimesheetOneHundredPercentFromAmount hundredPercentAmount)
                return new TimesheetAmountRateEntity
                    {RateValue = hundredPercentAmount.RateValue, RateType = TimesheetRateType.OneHundredPercentFromAmount};

            if (rate is TimesheetPercentFromAmountRate percentAmountRate)
                return new TimesheetAmountRateEntity
                {
                    Percent = percentAmountRate.PercentValue,
                    BaseRate = percentAmountRate.BaseRate,
                    RateValue = percentAmountRate.RateValue,
                    RateType = TimesheetRateType.PercentFromAmountRate
                };
            // The minimal rate is stored in the shared BaseRate column. The loader passes BaseRate
            // back as the second constructor argument, which restores it to the same position.
            if (rate is TimesheetPercentFromMinimalRate percentMinimalRate)
                return new TimesheetAmountRateEntity
                {
                    Percent = percentMinimalRate.PercentValue,
                    BaseRate = percentMinimalRate.MinimalRate,
                    RateValue = percentMinimalRate.RateValue,
                    RateType = TimesheetRateType.PercentFromMinimalRate
                };
            if (rate is TimesheetPercentFromAmountAndLumpSumRate percentFromAmountAndLumpSumRate)
                return new TimesheetAmountRateEntity
                {
                    Percent = percentFromAmountAndLumpSumRate.PercentValue,
                    BaseRate = percentFromAmountAndLumpSumRate.BaseRate,
                    RateValue = percentFromAmountAndLumpSumRate.RateValue,
                    RateType = TimesheetRateType.PercentFromAmountAndLumpSumRate
                };

            // Any other ITimesheetRate implementation stops the save, so a new rate class needs a
            // branch here, a matching TimesheetRateType, and a case in the loader.
            throw new Exception("Timesheet amount rate writing error.");
        }

        #endregion
    }
}
