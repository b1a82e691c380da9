/*
 * Converts timesheet data between stored entities and in-memory models, in both directions.
 * Loading starts from a TimesheetEntity: a TimesheetModel is built for the driver, its parts are
 * converted in month order, and each part brings in its days, events, amounts, rates, bonuses,
 * foreign amounts, netto component and duty periods. Each part model's Timesheet points back at
 * the model being built. ConfirmTimesheet runs only after all parts are attached. Saving walks the
 * model back into entities, stamping the driver id and each parent id onto the children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// The overloads differ only by receiver type, so C# picks the right ConvertToModel or
    /// ConvertToEntity from the object it is called on.
    /// </summary>
    public static class TimesheetExtension
    {
        /// <summary>
        /// Builds the whole model graph for one driver; unitOfWorkFactory is not used here and is
        /// only passed down to the day conversion.
        /// </summary>
        public static TimesheetModel ConvertToModel(this TimesheetEntity entity, Driver driver,
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            // Keeping TimesheetId lets ConvertToEntity write the model back under the same key.
            var result = new TimesheetModel(driver)
            {
                TimesheetId = entity.TimesheetEntityId
            };

            // The list overload is called in static form with result, so each converted part's
            // Timesheet refers to this new model.
            result.TimesheetParts = ConvertToModel(entity.TimesheetParts, result, unitOfWorkFactory);
            // Runs only after TimesheetParts is assigned, so it works on the complete,
            // month-ordered list.
            result.ConfirmTimesheet();

            return result;
        }

        public static List<TimesheetPartModel> ConvertToModel(this List<TimesheetPartEntity> entities,
            TimesheetModel timesheet, IUnitOfWorkFactory unitOfWorkFactory)
        {
            // Parts are sorted by MonthFirstDay ascending, so entities for March and January come
            // out January, March. OrderBy is stable, so parts with the same MonthFirstDay keep
            // their stored order.
            return entities.OrderBy(x => x.MonthFirstDay).Select(entity => entity.ConvertToModel(timesheet, unitOfWorkFactory)).ToList();
        }

        /// <summary>
        /// Both parameters default to null, so a single part can be converted on its own; its
        /// Timesheet is then null and the days get a null factory.
        /// </summary>
        public static TimesheetPartModel ConvertToModel(this TimesheetPartEntity entity, TimesheetModel timesheet = null, IUnitOfWorkFactory unitOfWorkFactory = null)
        {
            // Scalar fields are copied one to one, and the part ConvertToEntity overload copies
            // the same set back. A new scalar needs adding in both places, or it is lost on save
            // or load.
            var result = new TimesheetPartModel
            {
                TimesheetPartId = entity.TimesheetPartEntityId,
                Timesheet = timesheet,
                IsPrepared = entity.IsPrepared,
                IsCorrection = entity.IsCorrection,
                MonthFirstDay = entity.MonthFirstDay,
                PartStartTime = entity.PartStartTime,
                PartEndTime = entity.PartEndTime,
                IsOutOfDate = entity.IsOutOfDate,
                CalculationDate = entity.CalculationDate,
                ApplicationVersion = entity.ApplicationVersion,
                Modified = entity.Modified,
                ModifiedBy = entity.ModifiedBy,
                ModificationType = entity.ModificationType,
                AmountToPay = entity.AmountToPay,
                ExpectedNettoAmount = entity.ExpectedNettoAmount,
                CalculatedBonus = entity.CalculatedBonus,
                IsNettoAmountModifiedByUser = entity.IsNettoAmountModifiedByUser,
                PolishTripsAmount = entity.PolishTripsAmount,
                ForeignTripsAmount = entity.ForeignTripsAmount,
                EuropePartsSum = entity.EuropePartsSum,
                EuropePartsPitSum = entity.EuropePartsPitSum,
                SickLeaveGrossAmount = entity.SickLeaveGrossAmount,
                LeaveGrossAmount = entity.LeaveGrossAmount,
                SickLeaveNettoAmount = entity.SickLeaveNettoAmount,
                LeaveNettoAmount = entity.LeaveNettoAmount,
                AdditionAmount = entity.AdditionAmount,
                DeductionAmount = entity.DeductionAmount,
                BailiffDeductionAmount = entity.BailiffDeductionAmount,
                IsSickLeaveAmountModifiedByUser = entity.IsSickLeaveAmountModifiedByUser,
                IsLeaveAmountModifiedByUser = entity.IsLeaveAmountModifiedByUser,
                FinalNettoAmount = entity.FinalNettoAmount,
                IsPolishTripsAmountSubstracted = entity.IsPolishTripsAmountSubstracted,
                ForceLeavesNettoValue = entity.ForceLeavesNettoValue,
                ForceSickLeavesNettoValue = entity.ForceSickLeavesNettoValue,
                AddRewardAToBonus = entity.AddRewardAToBonus,
                TripCosts = entity.TripCosts,
                IsTripCostsModified = entity.IsTripCostsModified,
                RowVersion = entity.RowVersion
            };

            // Days are sorted by EventDay before conversion, so the model's day list is in date
            // order whatever order the entity returned. When Days is null, TimesheetPartDays keeps
            // whatever value the model initialises it to.
            if (entity.Days != null)
            {
                result.TimesheetPartDays = entity.Days.OrderBy(x => x.EventDay).ToList().ConvertToModel(unitOfWorkFactory);
            }

            if (entity.Events != null)
            {
                // Sorting descending on a bool puts true first, so parent events are converted
                // into the part before the other events. For example, stored [child, parent,
                // child] is processed as [parent, child, child].
                foreach (var ev in entity.Events.OrderByDescending(x => x.IsParentEvent))
                {
                    // ConvertEventsToModel receives the part model and places the event into it,
                    // so nothing is assigned here.
                    ev.ConvertEventsToModel(result);
                }
            }

            if (entity.PartAmounts != null)
            {
                // ConvertAll builds a new list that replaces the part's existing PartAmounts list.
                result.PartAmounts = entity.PartAmounts.ConvertAll(x => x.ConvertToModel());
            }

            if (entity.UserModifiedAdditionalRates != null)
            {
                result.UserModifiedRates = entity.UserModifiedAdditionalRates.ConvertAll(x => x.ConvertToModel());
            }

            if (entity.AdditionalBonuses != null)
            {
                // The model property is spelled AdditionalBounses; the entity property is
                // AdditionalBonuses.
                result.AdditionalBounses = entity.AdditionalBonuses.ConvertAll(x => x.ConvertToModel());
            }

            if (entity.PartForeignAmounts != null)
            {
                // Foreign amounts are not assigned as a list; they are added one by one to the
                // container the part already owns.
                foreach (var foreignAmount in entity.PartForeignAmounts)
                {
                    result.ForeignCountryAmountsContainer.AddComponent(foreignAmount.ConvertToModel());
                }
            }


            // Only loaded when a component row exists. Each nullable entity field falls back to 0
            // through the ?? operator, so a stored null TaxBase loads as 0. CalculatedNetto is
            // copied without a fallback.
            if (entity.TimesheetNettoAmountComponent != null)
            {
                result.NettoAmountComponent = new TimesheetNettoAmountComponent
                {
                    NettoAmount = entity.TimesheetNettoAmountComponent.CalculatedNetto,
                    TaxBase = entity.TimesheetNettoAmountComponent.TaxBase ?? 0.0M,
                    TaxRelief = entity.TimesheetNettoAmountComponent.TaxRelief ?? 0.0M,
                    IncomeCosts = entity.TimesheetNettoAmountComponent.IncomeCosts ?? 0.0M,
                    DisabilityInsurance = entity.TimesheetNettoAmountComponent.DisabilityInsurance ?? 0.0M,
                    HealthInsurance = entity.TimesheetNettoAmountComponent.HealthInsurance ?? 0.0M,
                    MedicalInsurance = entity.TimesheetNettoAmountComponent.MedicalInsurance ?? 0.0M,
                    PensionInsurance = entity.TimesheetNettoAmountComponent.PensionInsurance ?? 0.0M,
                    PitBase = entity.TimesheetNettoAmountComponent.PitBase ?? 0.0M,
                    ZusBase = entity.TimesheetNettoAmountComponent.ZusBase ?? 0.0M,
                    BaseAmountLeavesReduction = entity.TimesheetNettoAmountComponent.BaseAmountLeavesReduction ?? 0.0M,
                    SickLeaveBaseAmountModifiedByUser =
                        entity.TimesheetNettoAmountComponent.SickLeaveBaseAmountModifiedByUser ?? 0.0M,
                    
                    TaxValue = entity.TimesheetNettoAmountComponent.TaxValue ?? 0.0M,
                    EmployerPpk = entity.TimesheetNettoAmountComponent.EmployerPpk ?? 0.0M,
                    EmployeePpk = entity.TimesheetNettoAmountComponent.EmployeePpk ?? 0.0M
                };
            }

            if (entity.DutyPeriods != null)
            {
                // The stored int Type is cast straight to DutyPeriodType without a range check, so
                // an int with no named member gives an unnamed enum value rather than an error.
                result.DutyPeriods = entity.DutyPeriods.ConvertAll(x => new DutyPeriod
                {
                    DutyStartTime = x.PeriodStartTime,
                    DutyEndTime = x.PeriodEndTime,
                    Type = (DutyPeriodType)x.Type,
                    Crew = x.Crew
                }).ToList();
            }

            return result;
        }

        /// <summary>
        /// Both modification objects are created even when the stored values are null. A null
        /// BonusRateOption becomes RatePerHour. The reward option is always RatePerHour, because
        /// the entity has no column for it and ConvertToEntity writes only RewardRateValue.
        /// </summary>
        public static UserModifiedAdditionalRates ConvertToModel(this UserModifiedAdditionalRateEntity entity)
        {
            var result = new UserModifiedAdditionalRates
            {
                ModificationValidFrom = entity.ModificationValidFrom,
                BonusRateModification = new DriverBonusAdditionalRate
                {
                    Value = entity.BonusRateValue,
                    Option = entity.BonusRateOption ?? DriverAdditionalRateEntity.RatesOptions.RatePerHour,
                },
                RewardRateModification = new DriverRewardAdditionalRate
                {
                    Value = entity.RewardRateValue,
                    Option = DriverAdditionalRateEntity.RatesOptions.RatePerHour,
                }
            };

            return result;
        }

        /// <summary>
        /// BonusName is not read from the entity; it is derived from the bonus type through
        /// TimesheetAdditionalBonusNameConverter each time a bonus is loaded.
        /// </summary>
        public static TimesheetAdditionalBonus ConvertToModel(this TimesheetAdditionalBonusEntity entity)
        {
            var result = new TimesheetAdditionalBonus
            {
                BonusRate = entity.BonusRate,
                BonusType = (TimesheetAdditionalBonusType)entity.BonusType,
                BonusName =  TimesheetAdditionalBonusNameConverter.ConvertTimesheetAdditionalBonusTypeToString(((TimesheetAdditionalBonusType)entity.BonusType)),
                Quantity = entity.Quantity,
            };

            return result;
        }

        /// <summary>
        /// Reads driver.DriverId.Value, so the driver needs an id set before saving. Parts are
        /// converted with this timesheet as their parent.
        /// </summary>
        public static TimesheetEntity ConvertToEntity(this TimesheetModel timesheet, Driver driver)
        {
            return new TimesheetEntity()
            {
                TimesheetEntityId = timesheet.TimesheetId,
                DriverEntityId = driver.DriverId.Value,
                TimesheetParts = timesheet.TimesheetParts.ConvertToEntity(timesheet, driver)
            };
        }

        /// <summary>
        /// The null-conditional reads give null columns when a modification is missing. Only the
        /// bonus option is saved, since the load side fixes the reward option to RatePerHour. The
        /// parent id comes from the part entity being built.
        /// </summary>
        public static UserModifiedAdditionalRateEntity ConvertToEntity(this UserModifiedAdditionalRates model,
            TimesheetPartEntity timesheetPart)
        {
            return new UserModifiedAdditionalRateEntity
            {
                ModificationValidFrom = model.ModificationValidFrom,
                BonusRateValue = model.BonusRateModification?.Value,
                BonusRateOption = model.BonusRateModification?.Option,
                RewardRateValue = model.RewardRateModification?.Value,
                TimesheetPartEntityId = timesheetPart.TimesheetPartEntityId
            };
        }

        /// <summary>
        /// The enum is stored as its int value. BonusName is not saved, because loading rebuilds it
        /// from BonusType.
        /// </summary>
        public static TimesheetAdditionalBonusEntity ConvertToEntity(this TimesheetAdditionalBonus model,
            TimesheetPartEntity timesheetPart)
        {
            return new TimesheetAdditionalBonusEntity
            {
                BonusRate = model.BonusRate,
                BonusType = (int)model.BonusType,
                Quantity = model.Quantity,
                TimesheetPartEntityId = timesheetPart.TimesheetPartEntityId
            };
        }

        /// <summary>
        /// Keeps the model's order; unlike the load path, no sort is applied here.
        /// </summary>
        public static List<TimesheetPartEntity> ConvertToEntity(this List<TimesheetPartModel> timesheetParts,
            TimesheetModel timesheet,
            Driver driver)
        {
            return timesheetParts.Select(model => model.ConvertToEntity(timesheet, driver)).ToList();
        }

        /// <summary>
        /// The part entity is created first and then passed into the child conversions, so each
        /// child can take its parent id from result.TimesheetPartEntityId. A null timesheet writes
        /// TimesheetEntityId as 0.
        /// </summary>
        public static TimesheetPartEntity ConvertToEntity(this TimesheetPartModel timesheetPart,
            TimesheetModel timesheet,
            Driver driver)
        {
            var result = new TimesheetPartEntity
            {
                TimesheetPartEntityId = timesheetPart.TimesheetPartId,
                DriverEntityId = driver.DriverId.Value,
                Days = timesheetPart.TimesheetPartDays.ConvertToEntity(timesheetPart.TimesheetPartId),
                IsPrepared = timesheetPart.IsPrepared,
                IsCorrection = timesheetPart.IsCorrection,
                MonthFirstDay = timesheetPart.MonthFirstDay,
                PartStartTime = timesheetPart.PartStartTime,
                PartEndTime = timesheetPart.PartEndTime,
                IsOutOfDate = timesheetPart.IsOutOfDate,
                CalculationDate = timesheetPart.CalculationDate,
                ApplicationVersion = timesheetPart.ApplicationVersion,
                TimesheetEntityId = timesheet?.TimesheetId ?? 0,
                Modified = timesheetPart.Modified,
                ModifiedBy = timesheetPart.ModifiedBy,
                ModificationType = timesheetPart.ModificationType,
                AmountToPay = timesheetPart.AmountToPay,
                ExpectedNettoAmount = timesheetPart.ExpectedNettoAmount,
                ForeignTripsAmount = timesheetPart.ForeignTripsAmount,
                EuropePartsSum = timesheetPart.EuropePartsSum,
                EuropePartsPitSum = timesheetPart.EuropePartsPitSum,
                CalculatedBonus = timesheetPart.CalculatedBonus,
                IsNettoAmountModifiedByUser = timesheetPart.IsNettoAmountModifiedByUser,
                PolishTripsAmount = timesheetPart.PolishTripsAmount,
                SickLeaveGrossAmount = timesheetPart.SickLeaveGrossAmount,
                LeaveGrossAmount = timesheetPart.LeaveGrossAmount,
                SickLeaveNettoAmount = timesheetPart.SickLeaveNettoAmount,
                LeaveNettoAmount = timesheetPart.LeaveNettoAmount,
                AdditionAmount = timesheetPart.AdditionAmount,
                DeductionAmount = timesheetPart.DeductionAmount,
                BailiffDeductionAmount = timesheetPart.BailiffDeductionAmount,
                IsSickLeaveAmountModifiedByUser = timesheetPart.IsSickLeaveAmountModifiedByUser,
                IsLeaveAmountModifiedByUser = timesheetPart.IsLeaveAmountModifiedByUser,
                FinalNettoAmount = timesheetPart.FinalNettoAmount,
                IsPolishTripsAmountSubstracted = timesheetPart.IsPolishTripsAmountSubstracted,
                ForceLeavesNettoValue = timesheetPart.ForceLeavesNettoValue,
                ForceSickLeavesNettoValue = timesheetPart.ForceSickLeavesNettoValue,
                AddRewardAToBonus = timesheetPart.AddRewardAToBonus,
                TripCosts = timesheetPart.TripCosts,
                IsTripCostsModified = timesheetPart.IsTripCostsModified,
                RowVersion = timesheetPart.RowVersion
            };
            // Child collections are converted after the initializer because each conversion needs
            // result as its parent. AllEvents, PartAmounts, ForeignCountryAmountsContainer and
            // UserModifiedRates are read without null checks, so they must be non-null on the
            // model.
            result.Events = timesheetPart.AllEvents.ConvertToEntity(result);
            result.PartAmounts = timesheetPart.PartAmounts.ConvertAll(x => x.ConvertToEntity(result));
            // The container's components are read into a list first, because ConvertAll is a List
            // method.
            result.PartForeignAmounts = timesheetPart.ForeignCountryAmountsContainer.GetAllComponents().ToList()
                .ConvertAll(x => x.ConvertToEntity(result));
            result.UserModifiedAdditionalRates = timesheetPart.UserModifiedRates.ConvertAll(x => x.ConvertToEntity(result));
            // A null AdditionalBounses leaves AdditionalBonuses at the entity's default instead of
            // failing.
            if (timesheetPart.AdditionalBounses != null)
            {
                result.AdditionalBonuses = timesheetPart.AdditionalBounses.ConvertAll(x => x.ConvertToEntity(result));
            }

            // No component row is created when the model has none. The load side then leaves
            // NettoAmountComponent unset rather than zero-filled.
            if (timesheetPart.NettoAmountComponent != null)
            {
                // NettoAmount is stored as CalculatedNetto, the reverse of the mapping in the part
                // ConvertToModel overload.
                result.TimesheetNettoAmountComponent = new TimesheetNettoAmountComponentEntity
                {
                    TimesheetPartEntityId = result.TimesheetPartEntityId,
                    CalculatedNetto = timesheetPart.NettoAmountComponent.NettoAmount,
                    IncomeCosts = timesheetPart.NettoAmountComponent.IncomeCosts,
                    TaxBase = timesheetPart.NettoAmountComponent.TaxBase,
                    TaxRelief = timesheetPart.NettoAmountComponent.TaxRelief,
                    DisabilityInsurance = timesheetPart.NettoAmountComponent.DisabilityInsurance,
                    HealthInsurance = timesheetPart.NettoAmountComponent.HealthInsurance,
                    MedicalInsurance = timesheetPart.NettoAmountComponent.MedicalInsurance,
                    PensionInsurance = timesheetPart.NettoAmountComponent.PensionInsurance,
                    PitBase = timesheetPart.NettoAmountComponent.PitBase,
                    ZusBase = timesheetPart.NettoAmountComponent.ZusBase,
                    BaseAmountLeavesReduction = timesheetPart.NettoAmountComponent.BaseAmountLeavesReduction,
                    SickLeaveBaseAmountModifiedByUser =
                        timesheetPart.NettoAmountComponent.SickLeaveBaseAmountModifiedByUser,
                    TaxValue = timesheetPart.NettoAmountComponent.TaxValue,
                    EmployerPpk = timesheetPart.NettoAmountComponent.EmployerPpk,
                    EmployeePpk = timesheetPart.NettoAmountComponent.EmployeePpk
                };
            }

            if (timesheetPart.DutyPeriods != null)
            {
                // The parent id comes from timesheetPart.TimesheetPartId, which is the same value
                // given to result.TimesheetPartEntityId above. The enum Type is stored as its int
                // value.
                result.DutyPeriods = timesheetPart.DutyPeriods.ConvertAll(x => new DutyPeriodEntity
                {
                    TimesheetPartEntityId = timesheetPart.TimesheetPartId,
                    PeriodStartTime = x.DutyStartTime,
                    PeriodEndTime = x.DutyEndTime,
                    Type = (int)x.Type,
                    Crew = x.Crew
                }).ToList();
            }

            // The returned entity carries the ids copied from the model, and its children
            // reference its TimesheetPartEntityId.
            return result;
        }
    }
}
