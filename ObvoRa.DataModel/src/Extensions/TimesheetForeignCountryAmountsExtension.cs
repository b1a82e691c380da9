/*
 * Converts a timesheet's foreign-country amounts between the domain model and its persistence
 * entities, in both directions. ConvertToEntity copies the scalar fields, converts each
 * accommodation and allowance part, and flattens every rate component from the grouped amount
 * containers and the additional lists into one component collection tagged by AmountComponentType.
 * ConvertToModel builds the model from the country, currency, homeland and exchange rate, creates
 * the accommodation and allowance containers when needed, then lets each part and component entity
 * convert itself. Those per-item ConvertToModel overloads return nothing; they add into the shared
 * model passed in, so its containers must exist before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Each conversion has a mirror here; a field or component type added on one side needs the
    /// matching change on the other to survive a save and reload.
    /// </summary>
    public static class TimesheetForeignCountryAmountsExtension
    {
        /// <summary>
        /// The model's Country and Homeland are dereferenced for their ids, so both must be set;
        /// CountryCurrency may be null and then stores a null currency id. timesheetPart only
        /// supplies the owning part's foreign key.
        /// </summary>
        public static TimesheetForeignCountryAmountsEntity ConvertToEntity(this TimesheetForeignCountryAmounts model,
            TimesheetPartEntity timesheetPart)
        {
            // Note the differing names: the model's AmountInHomelandCurrencyToPay is stored in the
            // entity's AmountToPayInHomelandCurrency.
            var entity = new TimesheetForeignCountryAmountsEntity
            {
                PeriodStartDate = model.PeriodStartDate,
                PeriodEndDate = model.PeriodEndDate,
                DriverWorkYears = model.DriverWorkYears,
                CountryDictionaryEntityId = model.Country.Id,
                CurrencyDictionaryEntityId = model.CountryCurrency?.Id,
                HomelandCountryEntityId = model.Homeland.Id,
                CountryCurrencyExchangeRate = model.CountryCurrencyExchangeRate,
                TimesheetPartEntityId = timesheetPart.TimesheetPartEntityId,
                AmountToPay = model.AmountToPay,
                AmountToPayInHomelandCurrency = model.AmountInHomelandCurrencyToPay

            };
            // The accommodation container is optional on the model; without it neither the
            // accommodation parts nor the minimum accommodation level are set on the entity here.
            if (model.AmountsForForeignCountryAccomodation != null)
            {
                entity.TimesheetAmountsForeignCountryAccomodationParts = model.AmountsForForeignCountryAccomodation.AccomodationParts
                    .ConvertAll(x => x.ConvertToEntity());

                // The minimum level is stored as a separate value and currency id; the rate's
                // currency is read unconditionally, so it must be present whenever the rate is.
                if (model.AmountsForForeignCountryAccomodation.MinimumLevelRateForAccomodationInCountryCurrency != null)
                {
                    entity.MinimumLevelRateForAccomodationInCountryCurrency = model.AmountsForForeignCountryAccomodation
                        .MinimumLevelRateForAccomodationInCountryCurrency.RateValue;
                    entity.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId =
                        model.AmountsForForeignCountryAccomodation.MinimumLevelRateForAccomodationInCountryCurrency
                            .RateCurrency.Id;
                }
            }
            // Like accommodation, allowance parts are written only when the model has an allowance
            // container.
            if (model.AmountsForForeignCountryAllowance != null)
            {
                entity.TimesheetAmountsForeignCountryAllowanceParts = model.AmountsForForeignCountryAllowance.
                    AllowanceParts.ConvertAll(x => x.ConvertToEntity());
            }

            // All remaining components go into one flat list, so the concrete container or list
            // each came from is kept only through its AmountComponentType, which the
            // ConvertToModel switch below uses to route it back. Unlike accommodation and
            // allowance, none of these containers or lists is null-checked, so each must exist on
            // the model.
            var listOfForeignCountryComponents = new List<TimesheetAmountsForeignCountryBaseComponent>();
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryMinimalPayment.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryMinimalPaymentFromContract.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryPaymentFromContract.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryOverhoursMinimalPayment.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryAdditionForOverhours50.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryAdditionForOverhours100.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryWorkOnHoliday.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryDuty50.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryDuty100.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryNightWork.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryExtraAddtion.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryWeekOverhours.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForForeignCountryNightWorkMinimalPayment.GetAllComponents());
            listOfForeignCountryComponents.AddRange(
                model.AmountsForeignCountryAdditionForWorkOnHoliday.GetAllComponents());
            // The additional amounts are already plain lists of components, so they are added
            // directly rather than through GetAllComponents.
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForEuWork);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForBonus);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForReward);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForAllRatesLumpSum);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForDutyLumpSum);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForNightWorkLumpSum);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForOvertimeLumpSum);
            listOfForeignCountryComponents.AddRange(model.AdditionalAmountsForLumpSumSettlements);

            // Each component is converted by the base-component overload below, regardless of its
            // concrete type.
            entity.TimesheetAmountsForeignCountryComponents = listOfForeignCountryComponents.ConvertAll(x =>
                x.ConvertToEntity());

            return entity;
        }

        /// <summary>
        /// The allowance factor is stored as its numerator and denominator, and AllowanceDuration
        /// as TimeSpan ticks (100 ns units, so 2 hours is 72,000,000,000), which the
        /// entity-to-model overload turns back into a TimeSpan. The home-currency amount and rate,
        /// and their currencies, are required.
        /// </summary>
        public static TimesheetAmountsForeignCountryAllowancePartEntity ConvertToEntity(
            this TimesheetAmountsForeignCountryAllowancePart model)
        {
            var entity = new TimesheetAmountsForeignCountryAllowancePartEntity()
            {
                FactorNumeratorPart = model.AllowanceSize.FactorNumeratorPart,
                FactorDenominatorPart = model.AllowanceSize.FactorDenominatorPart,
                CountryCurrencyExchangeRate = model.CountryCurrencyExchangeRate,
                PeriodRatio = model.PeriodRatio,
                AllowanceDuration = model.AllowanceDuration.Ticks,
                AmountInHomeCurrency = model.AmountInHomeCurrency.RateValue,
                AmountInHomeCurrencyCurrencyId = model.AmountInHomeCurrency.RateCurrency.Id,
                RateInHomeCurrency = model.RateInHomeCurrency.RateValue,
                RateInHomeCurrencyCurrencyId = model.RateInHomeCurrency.RateCurrency.Id
            };

            // Both minimal levels are optional and are written only when the rate and its currency
            // exist; otherwise the entity fields stay unset, and reading back treats the level as
            // absent.
            if (model.MinimalLevel != null && model.MinimalLevel.RateCurrency != null)
            {
                entity.MinimalLevelInCountryCurrency = model.MinimalLevel.RateValue;
                entity.MinimalLevelInCountryCurrencyCurrencyId = model.MinimalLevel.RateCurrency.Id;
            }

            if (model.MinimalLevelRate != null && model.MinimalLevelRate.RateCurrency != null)
            {
                entity.MinimalLevelRateInCountryCurrency = model.MinimalLevelRate.RateValue;
                entity.MinimalLevelRateInCountryCurrencyCurrencyId = model.MinimalLevelRate.RateCurrency.Id;
            }

            return entity;
        }

        /// <summary>
        /// Country is optional and yields a null CountryId; the rate and amount in home currency,
        /// with their currencies, must be present.
        /// </summary>
        public static TimesheetAmountsForeignCountryAccomodationPartEntity ConvertToEntity(
            this TimesheetAmountsForeignCountryAccomodationPart model)
        {
            return new TimesheetAmountsForeignCountryAccomodationPartEntity()
            {
                CountryId = model.Country?.Id,
                CountryCurrencyExchangeRate = model.CountryCurrencyExchangeRate,
                AccomodationCounter = model.AccomodationCounter,
                RateInHomeCurrency = model.RateInHomeCurrency.RateValue,
                RateInHomeCurrencyCurrencyId = model.RateInHomeCurrency.RateCurrency.Id,
                AmountInHomeCurrency = model.AmountInHomeCurrency.RateValue,
                AmountInHomeCurrencyCurrencyId = model.AmountInHomeCurrency.RateCurrency.Id,
            };
        }

        /// <summary>
        /// Duration is stored as ticks and the rate as value, precision and currency id; the
        /// precision is passed back into the rate constructor when reloading. ComponentType is the
        /// discriminator that decides where the component lands on reload.
        /// </summary>
        public static TimesheetAmountsForeignCountryComponentEntity ConvertToEntity(
            this TimesheetAmountsForeignCountryBaseComponent model)
        {
            return new TimesheetAmountsForeignCountryComponentEntity()
            {
                ComponentType = model.AmountComponentType,
                UnitType = model.CalculationUnit,
                Duration = model.Duration.Ticks,
                RateValue = model.Rate.RateValue,
                RatePrecision = model.Rate.Precision,
                RateCurrencyId = model.Rate.RateCurrency.Id
            };
        }

        /// <summary>
        /// Country, homeland and currency are read from the related entities rather than from their
        /// ids, so those related entities have to be loaded on the entity passed in.
        /// </summary>
        public static TimesheetForeignCountryAmounts ConvertToModel(this TimesheetForeignCountryAmountsEntity entity)
        {
            var foreignCountryAmounts = new TimesheetForeignCountryAmounts(
                CountryDictionaryExtension.ConvertToCountryObject(entity.CountryDictionaryEntity),
                entity.CurrencyDictionaryEntity?.ConvertToCurrencyObject(),
                homeland: CountryDictionaryExtension.ConvertToCountryObject(entity.HomelandCountryEntity),
                countryCurrencyExchangeRate: entity.CountryCurrencyExchangeRate)
            {
                PeriodStartDate = entity.PeriodStartDate,
                PeriodEndDate = entity.PeriodEndDate,
                DriverWorkYears = entity.DriverWorkYears
            };

            // The accommodation and allowance containers are created when the period starts before
            // MobilityPackageFirstChanges, or when any allowance or accommodation parts were
            // stored. Otherwise this method creates neither container, and the stored minimum
            // accommodation level, read only inside this branch, is not restored.
            if (entity.PeriodStartDate < TimesheetForeignCountryAmounts.MobilityPackageFirstChanges ||
                entity.TimesheetAmountsForeignCountryAllowanceParts?.Any() == true ||
                entity.TimesheetAmountsForeignCountryAccomodationParts?.Any() == true)
            {
                // The container must exist before the parts are converted, because each
                // accommodation part adds itself to this container's AccomodationParts.
                foreignCountryAmounts.AmountsForForeignCountryAccomodation =
                    new TimesheetAmountsForeignCountryAccomodationComponent(foreignCountryAmounts.Country);

                // The minimum level is restored only when both the value and its currency entity
                // are present, matching how ConvertToEntity wrote it.
                if (entity.MinimumLevelRateForAccomodationInCountryCurrency != null &&
                    entity.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity != null)
                    foreignCountryAmounts.AmountsForForeignCountryAccomodation
                            .MinimumLevelRateForAccomodationInCountryCurrency =
                        new TimesheetForeignCurrencyRate(
                            entity.MinimumLevelRateForAccomodationInCountryCurrency.Value,
                            entity.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity
                                .ConvertToCurrencyObject());

                // Each stored part appends itself, so the model's parts follow the order of the
                // entity collection.
                entity.TimesheetAmountsForeignCountryAccomodationParts?.ForEach(
                    x => x.ConvertToModel(foreignCountryAmounts));


                // The allowance container is created whenever this branch runs, even with no
                // stored allowance parts, and before the parts that add into it are converted.
                foreignCountryAmounts.AmountsForForeignCountryAllowance =
                    new TimesheetAmountsForeignCountryAllowanceComponent(foreignCountryAmounts.Country);
                entity.TimesheetAmountsForeignCountryAllowanceParts?.ForEach(x => x.ConvertToModel(foreignCountryAmounts));
            }

            // The component collection is not null-checked, so it must be loaded; each component
            // is routed into its model container by its ComponentType.
            entity.TimesheetAmountsForeignCountryComponents.ForEach(x => x.ConvertToModel(foreignCountryAmounts));

            return foreignCountryAmounts;
        }

        /// <summary>
        /// Appends the rebuilt part to the model's allowance container, which must already exist.
        /// The part's country currency is taken from the model's country, not from the part entity.
        /// </summary>
        public static void ConvertToModel(this TimesheetAmountsForeignCountryAllowancePartEntity entity,
            TimesheetForeignCountryAmounts foreignAmounts)
        {
            var part = new TimesheetAmountsForeignCountryAllowancePart(foreignAmounts.Country)
            {
                AllowanceSize = new TripFactor()
                {
                    FactorNumeratorPart = entity.FactorNumeratorPart,
                    FactorDenominatorPart = entity.FactorDenominatorPart

                },
                AllowanceDuration = new TimeSpan(entity.AllowanceDuration),
                PeriodRatio = entity.PeriodRatio,
                CountryCurrencyExchangeRate = entity.CountryCurrencyExchangeRate,
                CountryCurrency = foreignAmounts.Country.Currency,
                AmountInHomeCurrency = new TimesheetForeignCurrencyRate(entity.AmountInHomeCurrency,
                    entity.AmountInHomeCurrencyCurrencyEntity.ConvertToCurrencyObject()),
                RateInHomeCurrency = new TimesheetForeignCurrencyRate(entity.RateInHomeCurrency,
                    entity.RateInHomeCurrencyCurrencyEntity.ConvertToCurrencyObject())
            };
            // Mirrors the save side: a minimal level is rebuilt only when both the value and its
            // currency entity were stored.
            if (entity.MinimalLevelInCountryCurrency != null && entity.MinimalLevelInCountryCurrencyCurrencyEntity != null)
            {
                part.MinimalLevel = new TimesheetForeignCurrencyRate(entity.MinimalLevelInCountryCurrency.Value,
                    entity.MinimalLevelInCountryCurrencyCurrencyEntity.ConvertToCurrencyObject());
            }

            if (entity.MinimalLevelRateInCountryCurrency != null && entity.MinimalLevelRateInCountryCurrencyCurrencyEntity != null)
            {
                part.MinimalLevelRate = new TimesheetForeignCurrencyRate(
                    entity.MinimalLevelRateInCountryCurrency.Value,
                    entity.MinimalLevelRateInCountryCurrencyCurrencyEntity.ConvertToCurrencyObject());
            }
            foreignAmounts.AmountsForForeignCountryAllowance.AllowanceParts.Add(part);
        }

        /// <summary>
        /// Appends the rebuilt part to the model's accommodation container, which must already
        /// exist; the country currency comes from the model's country.
        /// </summary>
        public static void ConvertToModel(this TimesheetAmountsForeignCountryAccomodationPartEntity entity,
            TimesheetForeignCountryAmounts foreignAmounts)
        {
            // Reading the container first means a missing accommodation container fails here,
            // before any part is built.
            var parts = foreignAmounts.AmountsForForeignCountryAccomodation.AccomodationParts;
            var accomodationPart =new TimesheetAmountsForeignCountryAccomodationPart()
            {
                AccomodationCounter = entity.AccomodationCounter,
                CountryCurrencyExchangeRate = entity.CountryCurrencyExchangeRate,
                CountryCurrency = foreignAmounts.Country.Currency,
                RateInHomeCurrency = new TimesheetForeignCurrencyRate(entity.RateInHomeCurrency,
                    entity.RateInHomeCurrencyCurrencyEntity.ConvertToCurrencyObject()),
                AmountInHomeCurrency = new TimesheetForeignCurrencyRate(entity.AmountInHomeCurrency,
                    entity.AmountInHomeCurrencyCurrencyEntity.ConvertToCurrencyObject()),

            };
            // The part's country is optional; with no stored country entity it stays null,
            // matching a null CountryId on save.
            accomodationPart.Country = entity.CountryEntity?.ConvertToCountryObject();
            parts.Add(accomodationPart);
        }

        /// <summary>
        /// The rate is built once, with its stored precision, and shared by whichever case matches.
        /// A ComponentType with no case here adds nothing, so a new component type needs both a
        /// case here and a source list in ConvertToEntity to make the round trip.
        /// </summary>
        public static void ConvertToModel(this TimesheetAmountsForeignCountryComponentEntity entity,
            TimesheetForeignCountryAmounts foreignAmounts)
        {
            var rate = new TimesheetForeignCurrencyRate(entity.RateValue, entity.RateCurrencyEntity.ConvertToCurrencyObject(), entity.RatePrecision);
            switch (entity.ComponentType)
            {
                // Lump-sum, EU-work, bonus and reward types go to plain lists with Add; the other
                // types go into their grouped container through AddComponent.
                case TimesheetAmountComponentType.ForeignCountryDutyLumpSum:
                    foreignAmounts.AdditionalAmountsForDutyLumpSum.Add(new TimesheetAmountsForeignCountryDutyLumpSumComponent(foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.ForeignCountryOvertimeLumpSum:
                    foreignAmounts.AdditionalAmountsForOvertimeLumpSum.Add(new TimesheetAmountsForeignCountryOvertimeLumpSumComponent(foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.LumpSumNightWork:
                    foreignAmounts.AdditionalAmountsForNightWorkLumpSum.Add(new TimesheetAmountsForeignCountryNightWorkLumpSumComponent(foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.LumpSumAllRates:
                    foreignAmounts.AdditionalAmountsForAllRatesLumpSum.Add(new TimesheetAmountsForeignCountryLumpSumComponent(foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.ForeignCountryLumpSumSettlement:
                    foreignAmounts.AdditionalAmountsForLumpSumSettlements.Add(new TimesheetAmountsForeignCountryLumpSumSettlementComponent(foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.ForeignCountryEuWork:
                    foreignAmounts.AdditionalAmountsForEuWork.Add(new TimesheetAmountsForeignCountryEuWorkComponent(foreignAmounts.Country, rate, entity.UnitType)
                    {
                        Duration = new TimeSpan(entity.Duration)
                    });
                    break;
                // From here, components go into grouped containers, whose GetAllComponents is what
                // ConvertToEntity reads back on the next save.
                case TimesheetAmountComponentType.ForeignCountryMinimalPayment:
                    foreignAmounts.AmountsForForeignCountryMinimalPayment.AddComponent(
                        new TimesheetAmountsForeignCountryMinimalPaymentComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Minimal payment from contract and payment from contract are kept in two separate
                // containers.
                case TimesheetAmountComponentType.ForeignCountryMinimalPaymentFromContract:
                    foreignAmounts.AmountsForForeignCountryMinimalPaymentFromContract.AddComponent(
                        new TimesheetAmountsForeignCountryMinimalPaymentFromContractComponent(
                            foreignAmounts.Country, rate, entity.UnitType) { Duration = new TimeSpan(entity.Duration) });
                    break;

                case TimesheetAmountComponentType.ForeignCountryPaymentFromContract:
                    foreignAmounts.AmountsForForeignCountryPaymentFromContract.AddComponent(
                        new TimesheetAmountsForeignCountryPaymentFromContractComponent(
                            foreignAmounts.Country, rate, entity.UnitType) { Duration = new TimeSpan(entity.Duration) });
                    break;
                // The first-level, second-level and plain overhours minimal payment types all go
                // into the same AmountsForForeignCountryOverhoursMinimalPayment container, so on
                // save they are written out together from that one container.
                case TimesheetAmountComponentType.ForeignCountryOverhoursFirstLevelMinimalPayment:
                    foreignAmounts.AmountsForForeignCountryOverhoursMinimalPayment.AddComponent(
                        new TimesheetAmountsForeignCountryOverhoursFirstLevelMinimalPaymentComponent(
                            foreignAmounts.Country, rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Second-level overhours minimal payment shares the container used for first
                // level.
                case TimesheetAmountComponentType.ForeignCountryOverhoursSecondLevelMinimalPayment:
                    foreignAmounts.AmountsForForeignCountryOverhoursMinimalPayment.AddComponent(
                        new TimesheetAmountsForeignCountryOverhoursSecondLevelMinimalPaymentComponent(
                            foreignAmounts.Country, rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;

                // The 50 and 100 overtime additions each have their own container, as do Duty50
                // and Duty100 below.
                case TimesheetAmountComponentType.AdditionForOvertime50:
                    foreignAmounts.AmountsForForeignCountryAdditionForOverhours50.AddComponent(
                        new TimesheetAmountsForeignCountryAdditionForOvertime50Component(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.AdditionForOvertime100:
                    foreignAmounts.AmountsForForeignCountryAdditionForOverhours100.AddComponent(
                        new TimesheetAmountsForeignCountryAdditionForOvertime100Component(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Sunday or holiday work is stored under AmountsForForeignCountryWorkOnHoliday,
                // distinct from the holiday work addition at the end of the switch.
                case TimesheetAmountComponentType.ForeignCountrySundayOrHolidayWork:
                    foreignAmounts.AmountsForForeignCountryWorkOnHoliday.AddComponent(
                        new TimesheetAmountsForeignCountryWorkOnHolidayComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.Duty50:
                    foreignAmounts.AmountsForForeignCountryDuty50.AddComponent(
                        new TimesheetAmountsForeignCountryDuty50Component(foreignAmounts.Country, rate,
                            entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.Duty100:
                    foreignAmounts.AmountsForForeignCountryDuty100.AddComponent(
                        new TimesheetAmountsForeignCountryDuty100Component(foreignAmounts.Country, rate,
                            entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Night work and night work minimal payment use separate containers; the lump-sum
                // night work type goes to a plain list instead.
                case TimesheetAmountComponentType.NightWork:
                    foreignAmounts.AmountsForForeignCountryNightWork.AddComponent(
                        new TimesheetAmountsForeignCountryNightWorkComponent(foreignAmounts.Country, rate,
                            entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Bonus and reward components go to plain lists, which ConvertToEntity adds
                // directly.
                case TimesheetAmountComponentType.Bonus:
                    foreignAmounts.AdditionalAmountsForBonus.Add(new TimesheetAmountsForeignCountryBonusComponent(
                        foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.Reward:
                    foreignAmounts.AdditionalAmountsForReward.Add(new TimesheetAmountsForeignCountryRewardComponent(
                        foreignAmounts.Country, rate, entity.UnitType)
                    { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Stored under the property spelled AmountsForForeignCountryExtraAddtion, the same
                // one ConvertToEntity reads.
                case TimesheetAmountComponentType.ForeignCountryExtraAdditionComponent:
                    foreignAmounts.AmountsForForeignCountryExtraAddtion.AddComponent(
                        new TimesheetAmountsForeignCountryExtraAdditionComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // Week overtime has its own container, separate from the overhours minimal
                // payments.
                case TimesheetAmountComponentType.WeekOvertime:
                    foreignAmounts.AmountsForForeignCountryWeekOverhours.AddComponent(
                        new TimesheetAmountsForeignCountryWeekOvertimeComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // This plain overhours minimal payment type shares its container with the first
                // and second level types.
                case TimesheetAmountComponentType.ForeignCountryOverhoursMinimalPayment:
                    foreignAmounts.AmountsForForeignCountryOverhoursMinimalPayment.AddComponent(
                        new TimesheetAmountsForeignCountryOverhoursMinimalPaymentComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                case TimesheetAmountComponentType.ForeignCountryNightWorkMinimalPayment:
                    foreignAmounts.AmountsForForeignCountryNightWorkMinimalPayment.AddComponent(
                        new TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
                // The holiday work addition is kept in
                // AmountsForeignCountryAdditionForWorkOnHoliday, separate from the Sunday or
                // holiday work container.
                case TimesheetAmountComponentType.ForeignCountryAdditionForHolidayWork:
                    foreignAmounts.AmountsForeignCountryAdditionForWorkOnHoliday.AddComponent(
                        new TimesheetAmountsForeignCountryAdditionForHolidayWorkComponent(foreignAmounts.Country,
                            rate, entity.UnitType)
                        { Duration = new TimeSpan(entity.Duration) });
                    break;
            }

        }
    }
}
