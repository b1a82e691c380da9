/*
 * Turns stored minimal country rate configuration entities into editable configuration models, and
 * turns those models back into new entity graphs for saving. Each reader first builds a typed
 * Values list with notifications off. It then passes the model to the private base helper for the
 * shared flags and child lists, and only then switches change notification on for the model and
 * its children, so callers get a fully built model before any event fires. The readers differ in
 * how they cast a value row's qualification and work-year columns to enums. The ConvertToEntity
 * overloads, chosen by the model's generic shape, reverse those casts through an int unbox. The
 * Polish readers and writers skip the shared helper and map only ids, dated rates and, for the
 * monthly variant, one flag.
 */
using static ObvoRa.DataAccess.Entities.DriverContractEntity;
using ObvoRa.DataModel.Timesheet.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// These are extension methods that map minimal-rate configuration entities to editable models
    /// and back. Each reader pairs with a ConvertToEntity overload chosen by the model's generic
    /// shape.
    /// </summary>
    public static class MinimalCountryRateConfigurationExtension
    {
        /// <summary>
        /// Copies the fields shared by every country variant onto a model whose IsNotifying is
        /// already false. The caller restores notifications after this returns. A null allowance or
        /// accommodation collection becomes an empty list, so callers can iterate them without a
        /// check.
        /// </summary>
        private static void ConvertMinimalBaseToBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity, Timesheet.Configuration.MinimalCountryRateConfigurationBase model)
        {
            // The entity id is carried into ConfigurationId so that saving back writes the same
            // primary key. That way the record updates the existing row rather than adding a new
            // one.
            model.ConfigurationId = entity.MinimalCountryRateConfigurationEntityId;

            // These three calculation settings are copied as they are. Any property that a
            // ConvertToEntity initializer below leaves out is saved with whatever default the new
            // entity object has, not with the loaded value.
            model.CalculateAmountsForCountry = entity.CalculateAmountsForCountry;
            model.CalculationStartDate = entity.CalculationStartDate;
            model.PrintCalculatedHours = entity.PrintCalculatedHours;

            // The allowance and accommodation payment flags come across unchanged. Each one has a
            // matching assignment in the ConvertToEntity overloads further down.
            model.IncludeAllowanceToPayment = entity.IncludeAllowanceToPayment;
            model.CompensateMinimumSubsistenceLevelForFood = entity.CompensateMinimumSubsistenceLevelForFood;
            model.IncludeAccomodationToPayment = entity.IncludeAccomodationToPayment;
            model.CompensateMinimumSubsistenceLevelForAccomodation = entity.CompensateMinimumSubsistenceLevelForAccomodation;

            // These are the contract-derived addition flags plus the accommodation filter option,
            // which is assigned directly with no conversion between entity and model.
            model.IncludeAdditionForDutyFromContract = entity.IncludeAdditionForDutyFromContract;
            model.IncludeAdditionForNightTimeWorkFromContract = entity.IncludeAdditionForNightTimeWorkFromContract;
            model.IncludeAdditionForOvertimeFromContract = entity.IncludeAdditionForOvertimeFromContract;
            model.IncludeAdditionForWorkOnHolidaysFromContract = entity.IncludeAdditionForWorkOnHolidaysFromContract;
            model.IncludeBounsFromContract = entity.IncludeBounsFromContract;
            model.AccommodationFilterOption = entity.AccommodationFilterOption;

            // These two country-level addition flags are plain copies. They don't interact with
            // the CountryAdditions list filled later in this method.
            model.AddExtraAditionForCountry = entity.AddExtraAditionForCountry;
            model.IncludeEuWorkAddition = entity.IncludeEuWorkAddition;

            // These are the remaining addition and rate flags. The assignments run while the
            // model's IsNotifying is false, so none of them raises a property-changed event.
            model.IncludeAdditionForWeekOvertime = entity.IncludeAdditionForWeekOvertime;
            model.IncreaseRateAccordingToWorkYears = entity.IncreaseRateAccordingToWorkYears;
            model.IncludeAdditionForDayOvertime = entity.IncludeAdditionForDayOvertime;
            model.IncludeAdditionForNightTimeWork = entity.IncludeAdditionForNightTimeWork;
            model.IncludeAdditionForHolidayWork = entity.IncludeAdditionForHolidayWork;
            model.IncludeSanitaryAddition = entity.IncludeSanitaryAddition;
            model.IncludeCabotage = entity.IncludeCabotage;
            model.IncludeCrossTrade = entity.IncludeCrossTrade;

            // Each item is created with IsNotifying false so that filling its properties raises no
            // events. ConvertToBusinessObject and the country readers turn notification back on
            // for these items afterwards.
            model.MinimalAllowances = entity.MinimalAllowances != null
                ? entity.MinimalAllowances.Select(x => new Timesheet.Configuration.MinimalCountryRateConfigurationAllowance()
                {
                    IsNotifying = false,
                    ConfigurationAllowanceId = x.MinimalCountryRateConfigurationAllowanceEntityId,
                    DateFrom = x.DateFrom,
                    AllowanceType = x.AllowanceType,
                    AllowanceValue = x.AllowanceValue,
                    AllowanceCurrency = x.AllowanceCurrency != null ? x.AllowanceCurrency.ConvertToCurrencyObject() : null,
                }).ToList()
                : new List<Timesheet.Configuration.MinimalCountryRateConfigurationAllowance>();
            // This follows the same pattern as the allowance list. Each row's id, date, type,
            // value and optional currency are copied, and a missing currency stays null on the
            // item rather than being replaced.
            model.MinimalAccomodations = entity.MinimalAccomodations != null
                ? entity.MinimalAccomodations.Select(x => new Timesheet.Configuration.MinimalCountryRateConfigurationAccomodation()
                {
                    IsNotifying = false,
                    ConfigurationAccomodationId = x.MinimalCountryRateConfigurationAccomodationEntityId,
                    DateFrom = x.DateFrom,
                    AccomodationType = x.AccomodationType,
                    AccomodationValue = x.AccomodationValue,
                    AccomodationCurrency = x.AccomodationCurrency != null ? x.AccomodationCurrency.ConvertToCurrencyObject() : null,
                }).ToList()
                : new List<Timesheet.Configuration.MinimalCountryRateConfigurationAccomodation>();

            // When the entity has no country additions, model.CountryAdditions keeps whatever the
            // model's constructor set, unlike the allowance and accommodation lists above. These
            // items also never get IsNotifying set by the callers.
            if (entity.CountryAdditions != null)
            {
                // Each entity addition becomes a new model item with its id, date, value and
                // optional currency. ToList materialises the list at once, so later changes to the
                // entity collection don't show up in the model.
                model.CountryAdditions = entity.CountryAdditions.Select(x => new Timesheet.Configuration.MinimalCountryRateConfigurationCountryAddition()
                {
                    ConfigurationAdditionId = x.MinimalCountryRateConfigurationCountryAdditionEntityId,
                    DateFrom = x.DateFrom,
                    AdditionCurrency = x.AdditionCurrency != null ? x.AdditionCurrency.ConvertToCurrencyObject() : null,
                    AdditionValue = x.AdditionValue
                }).ToList();
            }

            // A missing country leaves Country null. Saving later writes CountryId 0 for it.
            model.Country = entity.Country != null ? entity.Country.ConvertToCountryObject() : null;
        }

        /// <summary>
        /// This is the variant without qualifications or work years. Here, unlike the country
        /// readers, a null Values collection becomes an empty list.
        /// </summary>
        public static MinimalCountryRateConfiguration ConvertToBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // The model starts with IsNotifying false so that setting Values and the base fields
            // raises no change events.
            var model = new MinimalCountryRateConfiguration()
            {
                IsNotifying = false,
            };
            // Only this plain reader guards Values against null. A stored value with a null
            // currency gives a model value whose RateCurrency is null, and saving writes
            // RateCurrencyId 0 for it.
            model.Values = entity.Values != null
                ? entity.Values.Select(x => new Timesheet.Configuration.MinimalCountryRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                }).ToList()
                : new List<Timesheet.Configuration.MinimalCountryRateConfigurationValue>();
            // Values is already assigned when the helper runs, and the helper never touches
            // Values. Swapping these two steps would still leave Values filled, but the helper has
            // to come before the notification lines below.
            ConvertMinimalBaseToBusinessObject(entity, model);
            // Notifications are switched off while every collection is filled and switched back on
            // only afterwards. Otherwise each assignment would raise property-changed events on a
            // half-built model, and bound screens would react to it. The base helper must run
            // before these lines because it creates the allowance and accommodation lists.
            model.IsNotifying = true;
            // Turning IsNotifying on only changes the flag. It does not replay the assignments
            // made while it was off, so no change event is raised for the loaded data.
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // From here on, every edit to the returned model or to its values, allowances and
            // accommodations raises change events. The country additions are the exception, since
            // their IsNotifying flag is never set here.
            return model;
        }

        /// <summary>
        /// entity.Values must not be null here, because Select is called on it directly. A null
        /// DriverQualifications column reads as Wszystkie. For example, a stored null becomes the
        /// Wszystkie member and is later saved back as that member's int value.
        /// </summary>
        public static MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, FranceDriverQualificationsType> ConvertToFranchBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // Inside the object initializer, IsNotifying = false is assigned before Values, so
            // filling Values raises no event on the model. A null entity.Values makes
            // Enumerable.Select throw ArgumentNullException. A null DriverQualifications column
            // falls back to the int value of the NotSet member, so the cast lands on NotSet. A
            // stored 3 becomes the enum value 3 whether or not a member is named for it.
            var model = new MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, FranceDriverQualificationsType>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new MinimalFranceRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (FranceDriverQualificationsType)(x.DriverQualifications ?? (int)FranceDriverQualificationsType.NotSet)
                }).ToList(),
            };
            // The shared helper runs after Values is in place and fills the common flags,
            // allowances, accommodations, additions and country, while the model's notification
            // flag is still false.
            ConvertMinimalBaseToBusinessObject(entity, model);
            // Notification is switched on for the model first and then for each child list. The
            // allowance and accommodation lists are never null at this point, because the helper
            // replaces a null source with an empty list.
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // The result pairs the France value type with its qualification enum. It is written
            // back by the two-parameter ConvertToEntity, which stores DriverQualifications through
            // an int unbox.
            return model;
        }

        /// <summary>
        /// This builds a Luxembourg model in the same steps as the France reader: values with a
        /// qualification enum that defaults to NotSet when the column is null, then the shared
        /// helper, then notifications on. entity.Values must not be null, because Select is called
        /// on it directly.
        /// </summary>
        public static MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, LuxembourgDriverQualificationsType> ConvertToLuxembourgBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // Each stored value row becomes a MinimalLuxembourgRateConfigurationValue.
            // RateCurrency is converted only when it is present and otherwise left null.
            var model = new MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, LuxembourgDriverQualificationsType>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new MinimalLuxembourgRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (LuxembourgDriverQualificationsType)(x.DriverQualifications ?? (int)LuxembourgDriverQualificationsType.NotSet)
                }).ToList(),
            };
            // The base fields are read after Values, so MinimalAllowances and MinimalAccomodations
            // exist before the ForEach calls below run on them.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // This is saved back through the two-parameter ConvertToEntity overload, which writes
            // the qualification but no work-years column.
            return model;
        }

        /// <summary>
        /// entity.Values must not be null. A null qualification defaults to Wszystkie.
        /// DriverWorkYears is cast straight to DriverWorkYearsPeriods with no default, so any
        /// stored number becomes an enum value even if no named member matches it.
        /// </summary>
        public static MinimalRateWithQualificationsAndYearsConfiguration<MinimalFinlandRateConfigurationValue, FinlandDriverQualificationsType, DataAccess.Entities.DriverWorkYearsPeriods> ConvertToFinlandBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // Each value row gets both a qualification, which defaults to NotSet when null, and a
            // DriverYears cast from the stored work-years column. For example, a stored
            // DriverWorkYears of 2 becomes the DriverWorkYearsPeriods value 2.
            var model = new Timesheet.Configuration.MinimalRateWithQualificationsAndYearsConfiguration<MinimalFinlandRateConfigurationValue, FinlandDriverQualificationsType, DataAccess.Entities.DriverWorkYearsPeriods>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalFinlandRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (FinlandDriverQualificationsType)(x.DriverQualifications ?? (int)FinlandDriverQualificationsType.NotSet),
                    DriverYears = (DataAccess.Entities.DriverWorkYearsPeriods)x.DriverWorkYears
                }).ToList(),
            };
            // The helper fills the shared flags and lists on this three-parameter generic model in
            // the same way as on the qualification-only models, because all of them are passed to
            // it as MinimalCountryRateConfigurationBase.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // This is written back by the three-parameter ConvertToEntity, which stores both
            // DriverQualifications and DriverWorkYears as ints.
            return model;
        }

        /// <summary>
        /// This reads an Austria model with qualifications and DriverWorkYearsPeriods years,
        /// following the Finland reader step for step. entity.Values must be non-null, a null
        /// qualification becomes NotSet, and the years column is cast without any default.
        /// </summary>
        public static MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, AustriaDriverQualificationsType, DataAccess.Entities.DriverWorkYearsPeriods> ConvertToAustriaBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // This is a generic model with three parameters: the Austria value type, the Austria
            // qualification enum and the shared work-years periods enum.
            var model = new Timesheet.Configuration.MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, AustriaDriverQualificationsType, DataAccess.Entities.DriverWorkYearsPeriods>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalAustriaRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (AustriaDriverQualificationsType)(x.DriverQualifications ?? (int)AustriaDriverQualificationsType.NotSet),
                    DriverYears = (DataAccess.Entities.DriverWorkYearsPeriods)x.DriverWorkYears
                }).ToList(),
            };
            // The shared helper fills the common part of the model while notifications are still
            // off.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // Saving uses the ConvertToEntity<T, Q, Y> overload, chosen by this return type.
            return model;
        }

        /// <summary>
        /// This reads a Belgium model with qualifications only, in the same steps as the France
        /// reader. A null qualification column becomes NotSet, and a null entity.Values throws from
        /// Select.
        /// </summary>
        public static MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, BelgiumDriverQualificationsType> ConvertToBelgiumBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // Only the value type and the qualification enum change from the other
            // qualification-only readers. The base fields come from the shared helper.
            var model = new MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, BelgiumDriverQualificationsType>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new MinimalBelgiumRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (BelgiumDriverQualificationsType)(x.DriverQualifications ?? (int)BelgiumDriverQualificationsType.NotSet)
                }).ToList(),
            };
            // The helper call must stay before the notification lines, because those iterate the
            // allowance and accommodation lists that it creates.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // This is written back by the two-parameter ConvertToEntity overload.
            return model;
        }

        /// <summary>
        /// This reads a Denmark model with a qualification per value row and the shared base
        /// fields. It has the same preconditions as the other qualification readers: Values must be
        /// non-null, and a null qualification becomes NotSet.
        /// </summary>
        public static MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DenmarkDriverQualificationsType> ConvertToDenmarkBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // This qualification-only generic model is built with IsNotifying false before its
            // Values are assigned.
            var model = new MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DenmarkDriverQualificationsType>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalDenmarkRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (DenmarkDriverQualificationsType)(x.DriverQualifications ?? (int)DenmarkDriverQualificationsType.NotSet)
                }).ToList(),
            };
            // The shared fields and child lists are filled while the model is still silent.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // The returned model is saved back through the two-parameter ConvertToEntity overload.
            return model;
        }

        /// <summary>
        /// This reads an Italy model with a qualification per value row, following the same steps
        /// and null rules as the other qualification-only readers.
        /// </summary>
        public static MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, ItalyDriverQualificationsType> ConvertToItalyBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // The Italy value type and qualification enum are the only things that differ from the
            // France, Belgium, Denmark and Luxembourg readers.
            var model = new MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, ItalyDriverQualificationsType>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalItalyRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (ItalyDriverQualificationsType)(x.DriverQualifications ?? (int)ItalyDriverQualificationsType.NotSet)
                }).ToList(),
            };
            // The helper copies the base flags and builds the allowance, accommodation and
            // addition lists.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // This is written back through the two-parameter ConvertToEntity overload.
            return model;
        }

        /// <summary>
        /// There is no qualification here, only driver years, which use the Sweden-specific periods
        /// enum rather than DriverWorkYearsPeriods. entity.Values must not be null.
        /// </summary>
        public static MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, DataAccess.Entities.SwedenDriverWorkYearsPeriods> ConvertToSwedenBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // No qualification is read for these rows, so only the work-years column is cast. For
            // example, a stored 1 becomes the SwedenDriverWorkYearsPeriods value 1, even if no
            // named member has that value.
            var model = new MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, DataAccess.Entities.SwedenDriverWorkYearsPeriods>()
            {
                IsNotifying = false,
                Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalSwedenRateConfigurationValue()
                {
                    IsNotifying = false,
                    ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                    DateFrom = x.DateFrom,
                    RateCurrency = x.RateCurrency != null ? x.RateCurrency.ConvertToCurrencyObject() : null,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverYears = (DataAccess.Entities.SwedenDriverWorkYearsPeriods)x.DriverWorkYears
                }).ToList(),
            };
            // The base fields are filled here on the years-only generic model.
            ConvertMinimalBaseToBusinessObject(entity, model);
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);
            model.MinimalAllowances.ForEach(x => x.IsNotifying = true);
            model.MinimalAccomodations.ForEach(x => x.IsNotifying = true);

            // This is saved by ConvertToEntity<T, Y>, which writes DriverWorkYears but no
            // qualification.
            return model;
        }

        /// <summary>
        /// (int)(object) boxes the enum and unboxes it as int. This only works when the enum's
        /// underlying type is int; any other underlying type throws InvalidCastException at save
        /// time.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity<T, Q>(this MinimalRateWithQualificationsConfiguration<T, Q> conf) where T : MinimalCountryRateConfigurationValue, Timesheet.Configuration.IMinimalRateWithQualificationConfigurationValue<Q> where Q : Enum
        {
            // This builds a new entity graph rather than updating a tracked one. Every child row
            // gets MinimalCountryRateConfigurationEntityId set to conf.ConfigurationId, so for a
            // model that was never saved (id 0) the parent and children all carry 0. Select on a
            // null MinimalAllowances or Values throws ArgumentNullException, while null
            // accommodation and addition lists become empty. A missing currency becomes currency
            // id 0, and a qualification member with value 2 is stored as 2.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = conf.ConfigurationId,

                CalculateAmountsForCountry = conf.CalculateAmountsForCountry,
                CalculationStartDate = conf.CalculationStartDate,
                PrintCalculatedHours = conf.PrintCalculatedHours,

                IncludeAllowanceToPayment = conf.IncludeAllowanceToPayment,
                CompensateMinimumSubsistenceLevelForFood = conf.CompensateMinimumSubsistenceLevelForFood,
                IncludeAccomodationToPayment = conf.IncludeAccomodationToPayment,
                CompensateMinimumSubsistenceLevelForAccomodation = conf.CompensateMinimumSubsistenceLevelForAccomodation,
                IncreaseRateAccordingToWorkYears = conf.IncreaseRateAccordingToWorkYears,
                IncludeAdditionForDutyFromContract = conf.IncludeAdditionForDutyFromContract,
                IncludeAdditionForNightTimeWorkFromContract = conf.IncludeAdditionForNightTimeWorkFromContract,
                IncludeAdditionForOvertimeFromContract = conf.IncludeAdditionForOvertimeFromContract,
                IncludeAdditionForWorkOnHolidaysFromContract = conf.IncludeAdditionForWorkOnHolidaysFromContract,
                IncludeBounsFromContract = conf.IncludeBounsFromContract,
                AccommodationFilterOption =  conf.AccommodationFilterOption,
                AddExtraAditionForCountry =  conf.AddExtraAditionForCountry,
                IncludeEuWorkAddition =  conf.IncludeEuWorkAddition,
                IncludeAdditionForWeekOvertime = conf.IncludeAdditionForWeekOvertime,
                IncludeAdditionForDayOvertime = conf.IncludeAdditionForDayOvertime,
                IncludeAdditionForNightTimeWork = conf.IncludeAdditionForNightTimeWork,
                IncludeAdditionForHolidayWork = conf.IncludeAdditionForHolidayWork,
                IncludeSanitaryAddition = conf.IncludeSanitaryAddition,
                IncludeCabotage = conf.IncludeCabotage,
                IncludeCrossTrade = conf.IncludeCrossTrade,

                MinimalAllowances = conf.MinimalAllowances.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAllowanceEntity()
                {
                    MinimalCountryRateConfigurationAllowanceEntityId = x.ConfigurationAllowanceId,
                    DateFrom = x.DateFrom,
                    AllowanceCurrencyId = x.AllowanceCurrency != null ? x.AllowanceCurrency.Id : 0,
                    AllowanceType = x.AllowanceType,
                    AllowanceValue = x.AllowanceValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                MinimalAccomodations = conf.MinimalAccomodations != null ? conf.MinimalAccomodations.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity()
                {
                    MinimalCountryRateConfigurationAccomodationEntityId = x.ConfigurationAccomodationId,
                    DateFrom = x.DateFrom,
                    AccomodationCurrencyId = x.AccomodationCurrency?.Id ?? 0,
                    AccomodationType = x.AccomodationType,
                    AccomodationValue = x.AccomodationValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList() : new List<DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity>(),
                Values = conf.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    DateFrom = x.DateFrom,
                    RateCurrencyId = x.RateCurrency != null ? x.RateCurrency.Id : 0,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (int)(object)x.DriverQualifications,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                CountryAdditions = conf.CountryAdditions != null
                    ? conf.CountryAdditions.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationCountryAdditionEntity()
                    {
                        MinimalCountryRateConfigurationCountryAdditionEntityId = x.ConfigurationAdditionId,
                        DateFrom = x.DateFrom,
                        AdditionCurrencyId = x.AdditionCurrency != null ? x.AdditionCurrency.Id : 0,
                        AdditionValue = x.AdditionValue,
                        MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                    }).ToList()
                    : new List<DataAccess.Entities.MinimalCountryRateConfigurationCountryAdditionEntity>(), 
                CountryId = conf.Country != null ? conf.Country.Id : 0
            };
        }

        /// <summary>
        /// Both qualification and years enums go through (int)(object), so both must have int as
        /// their underlying type or the save throws InvalidCastException. Country additions are not
        /// copied by this overload.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity<T, Q, Y>(this MinimalRateWithQualificationsAndYearsConfiguration<T, Q, Y> conf)  where T : MinimalCountryRateConfigurationValue, Timesheet.Configuration.IMinimalRateWithQualificationConfigurationValue<Q>, Timesheet.Configuration.IMinimalRateWithDriverYearsConfigurationValue<Y> where Q : Enum where Y : Enum
        {
            // This has the same entity shape as the qualification-only save, but it adds
            // DriverWorkYears to each value row. For example, a DriverYears member with value 3 is
            // stored as the int 3. The allowance list must be non-null, since it is selected
            // without a check, while a null accommodation list yields an empty entity list.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = conf.ConfigurationId,

                CalculateAmountsForCountry = conf.CalculateAmountsForCountry,
                CalculationStartDate = conf.CalculationStartDate,
                PrintCalculatedHours = conf.PrintCalculatedHours,

                IncludeAllowanceToPayment = conf.IncludeAllowanceToPayment,
                CompensateMinimumSubsistenceLevelForFood = conf.CompensateMinimumSubsistenceLevelForFood,
                IncludeAccomodationToPayment = conf.IncludeAccomodationToPayment,
                CompensateMinimumSubsistenceLevelForAccomodation = conf.CompensateMinimumSubsistenceLevelForAccomodation,
                IncludeAdditionForDutyFromContract = conf.IncludeAdditionForDutyFromContract,
                IncludeAdditionForNightTimeWorkFromContract = conf.IncludeAdditionForNightTimeWorkFromContract,
                IncludeAdditionForOvertimeFromContract = conf.IncludeAdditionForOvertimeFromContract,
                IncludeAdditionForWorkOnHolidaysFromContract = conf.IncludeAdditionForWorkOnHolidaysFromContract,
                IncludeBounsFromContract = conf.IncludeBounsFromContract,
                AccommodationFilterOption = conf.AccommodationFilterOption,
                AddExtraAditionForCountry = conf.AddExtraAditionForCountry,
                IncludeEuWorkAddition = conf.IncludeEuWorkAddition,
                IncludeAdditionForWeekOvertime = conf.IncludeAdditionForWeekOvertime,
                IncludeAdditionForDayOvertime = conf.IncludeAdditionForDayOvertime,
                IncludeAdditionForNightTimeWork = conf.IncludeAdditionForNightTimeWork,
                IncludeAdditionForHolidayWork = conf.IncludeAdditionForHolidayWork,
                IncludeSanitaryAddition = conf.IncludeSanitaryAddition,
                IncludeCabotage = conf.IncludeCabotage,
                IncludeCrossTrade = conf.IncludeCrossTrade,

                MinimalAccomodations = conf.MinimalAccomodations != null ? conf.MinimalAccomodations.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity()
                {
                    MinimalCountryRateConfigurationAccomodationEntityId = x.ConfigurationAccomodationId,
                    DateFrom = x.DateFrom,
                    AccomodationCurrencyId = x.AccomodationCurrency?.Id ?? 0,
                    AccomodationType = x.AccomodationType,
                    AccomodationValue = x.AccomodationValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList() : new List<DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity>(),
                MinimalAllowances = conf.MinimalAllowances.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAllowanceEntity()
                {
                    MinimalCountryRateConfigurationAllowanceEntityId = x.ConfigurationAllowanceId,
                    DateFrom = x.DateFrom,
                    AllowanceCurrencyId = x.AllowanceCurrency != null ? x.AllowanceCurrency.Id : 0,
                    AllowanceType = x.AllowanceType,
                    AllowanceValue = x.AllowanceValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                Values = conf.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    DateFrom = x.DateFrom,
                    RateCurrencyId = x.RateCurrency != null ? x.RateCurrency.Id : 0,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverQualifications = (int)(object)x.DriverQualifications,
                    DriverWorkYears = (int)(object)x.DriverYears,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                CountryId = conf.Country != null ? conf.Country.Id : 0
            };
        }

        /// <summary>
        /// DriverYears is stored through a (int)(object) unbox, so Y must have an int underlying
        /// type. No qualification column is written, and country additions are not copied.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity<T, Y>(this MinimalCountryRateWithYearsConfiguration<T, Y> conf) where T : MinimalCountryRateConfigurationValue, Timesheet.Configuration.IMinimalRateWithDriverYearsConfigurationValue<Y> where Y : Enum
        {
            // Each value row stores DriverWorkYears from the model's DriverYears, and its
            // qualification column is not set, so it keeps the entity default. Child rows are
            // linked to the parent through conf.ConfigurationId, a missing currency becomes 0, and
            // a missing country becomes CountryId 0.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = conf.ConfigurationId,

                CalculateAmountsForCountry = conf.CalculateAmountsForCountry,
                CalculationStartDate = conf.CalculationStartDate,
                PrintCalculatedHours = conf.PrintCalculatedHours,

                IncludeAllowanceToPayment = conf.IncludeAllowanceToPayment,
                CompensateMinimumSubsistenceLevelForFood = conf.CompensateMinimumSubsistenceLevelForFood,
                IncludeAccomodationToPayment = conf.IncludeAccomodationToPayment,
                CompensateMinimumSubsistenceLevelForAccomodation = conf.CompensateMinimumSubsistenceLevelForAccomodation,
                IncludeAdditionForDutyFromContract = conf.IncludeAdditionForDutyFromContract,
                IncludeAdditionForNightTimeWorkFromContract = conf.IncludeAdditionForNightTimeWorkFromContract,
                IncludeAdditionForOvertimeFromContract = conf.IncludeAdditionForOvertimeFromContract,
                IncludeAdditionForWorkOnHolidaysFromContract = conf.IncludeAdditionForWorkOnHolidaysFromContract,
                IncludeBounsFromContract = conf.IncludeBounsFromContract,
                AccommodationFilterOption = conf.AccommodationFilterOption,
                AddExtraAditionForCountry = conf.AddExtraAditionForCountry,
                IncludeEuWorkAddition = conf.IncludeEuWorkAddition,
                IncludeAdditionForWeekOvertime = conf.IncludeAdditionForWeekOvertime,
                IncludeAdditionForDayOvertime = conf.IncludeAdditionForDayOvertime,
                IncludeAdditionForNightTimeWork = conf.IncludeAdditionForNightTimeWork,
                IncludeAdditionForHolidayWork = conf.IncludeAdditionForHolidayWork,
                IncludeSanitaryAddition = conf.IncludeSanitaryAddition,
                IncludeCabotage = conf.IncludeCabotage,
                IncludeCrossTrade = conf.IncludeCrossTrade,

                MinimalAccomodations = conf.MinimalAccomodations != null ? conf.MinimalAccomodations.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity()
                {
                    MinimalCountryRateConfigurationAccomodationEntityId = x.ConfigurationAccomodationId,
                    DateFrom = x.DateFrom,
                    AccomodationCurrencyId = x.AccomodationCurrency?.Id ?? 0,
                    AccomodationType = x.AccomodationType,
                    AccomodationValue = x.AccomodationValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList() : new List<DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity>(),
                MinimalAllowances = conf.MinimalAllowances.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAllowanceEntity()
                {
                    MinimalCountryRateConfigurationAllowanceEntityId = x.ConfigurationAllowanceId,
                    DateFrom = x.DateFrom,
                    AllowanceCurrencyId = x.AllowanceCurrency != null ? x.AllowanceCurrency.Id : 0,
                    AllowanceType = x.AllowanceType,
                    AllowanceValue = x.AllowanceValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                Values = conf.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    DateFrom = x.DateFrom,
                    RateCurrencyId = x.RateCurrency != null ? x.RateCurrency.Id : 0,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    DriverWorkYears = (int)(object)x.DriverYears,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                CountryId = conf.Country != null ? conf.Country.Id : 0
            };
        }

        /// <summary>
        /// This is the plain variant: values carry no qualification or years column, and country
        /// additions are not copied. conf.MinimalAllowances and conf.Values must be non-null, while
        /// a null accommodation list is not copied either.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity(this MinimalCountryRateConfiguration conf)
        {
            // The value rows carry only id, date, currency id, rate type and rate value, so any
            // qualification or years column keeps the new entity's default. The allowance list and
            // Values are selected directly, while the accommodation list has a null check.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = conf.ConfigurationId,

                CalculateAmountsForCountry = conf.CalculateAmountsForCountry,
                CalculationStartDate = conf.CalculationStartDate,
                PrintCalculatedHours = conf.PrintCalculatedHours,

                IncludeAllowanceToPayment = conf.IncludeAllowanceToPayment,
                CompensateMinimumSubsistenceLevelForFood = conf.CompensateMinimumSubsistenceLevelForFood,
                IncludeAccomodationToPayment = conf.IncludeAccomodationToPayment,
                CompensateMinimumSubsistenceLevelForAccomodation = conf.CompensateMinimumSubsistenceLevelForAccomodation,
                IncludeAdditionForDutyFromContract = conf.IncludeAdditionForDutyFromContract,
                IncludeAdditionForNightTimeWorkFromContract = conf.IncludeAdditionForNightTimeWorkFromContract,
                IncludeAdditionForOvertimeFromContract = conf.IncludeAdditionForOvertimeFromContract,
                IncludeAdditionForWorkOnHolidaysFromContract = conf.IncludeAdditionForWorkOnHolidaysFromContract,
                IncludeBounsFromContract = conf.IncludeBounsFromContract,
                AccommodationFilterOption = conf.AccommodationFilterOption,
                AddExtraAditionForCountry = conf.AddExtraAditionForCountry,
                IncludeEuWorkAddition = conf.IncludeEuWorkAddition,
                IncludeAdditionForWeekOvertime = conf.IncludeAdditionForWeekOvertime,
                IncludeAdditionForDayOvertime = conf.IncludeAdditionForDayOvertime,
                IncludeAdditionForNightTimeWork = conf.IncludeAdditionForNightTimeWork,
                IncludeAdditionForHolidayWork = conf.IncludeAdditionForHolidayWork,
                IncludeSanitaryAddition = conf.IncludeSanitaryAddition,
                IncludeCabotage = conf.IncludeCabotage,
                IncludeCrossTrade = conf.IncludeCrossTrade,

                MinimalAllowances = conf.MinimalAllowances.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAllowanceEntity()
                {
                    MinimalCountryRateConfigurationAllowanceEntityId = x.ConfigurationAllowanceId,
                    DateFrom = x.DateFrom,
                    AllowanceCurrencyId = x.AllowanceCurrency != null ? x.AllowanceCurrency.Id : 0,
                    AllowanceType = x.AllowanceType,
                    AllowanceValue = x.AllowanceValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                MinimalAccomodations = conf.MinimalAccomodations != null ? conf.MinimalAccomodations.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity()
                {
                    MinimalCountryRateConfigurationAccomodationEntityId = x.ConfigurationAccomodationId,
                    DateFrom = x.DateFrom,
                    AccomodationCurrencyId = x.AccomodationCurrency?.Id ?? 0,
                    AccomodationType = x.AccomodationType,
                    AccomodationValue = x.AccomodationValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList() : new List<DataAccess.Entities.MinimalCountryRateConfigurationAccomodationEntity>(),
                Values =conf.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    DateFrom = x.DateFrom,
                    RateCurrencyId = x.RateCurrency != null ? x.RateCurrency.Id : 0,
                    RateType = x.RateType,
                    RateValue = x.RateValue,
                    MinimalCountryRateConfigurationEntityId = conf.ConfigurationId
                }).ToList(),
                CountryId = conf.Country != null ? conf.Country.Id : 0
            };
        }

        /// <summary>
        /// The Polish monthly model carries only an id, the DontReduceBelowMinimalRate flag and
        /// dated rate values. RateType and currency on the stored values are ignored when reading.
        /// entity.Values must not be null.
        /// </summary>
        public static Timesheet.Configuration.MinimalPolishRateConfiguration ConvertToPolishBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // The model's id and the DontReduceBelowMinimalRate flag are set in the initializer
            // right after IsNotifying is turned off. The shared base helper is not called, so none
            // of the country flags, allowances or country data reach this model.
            var model = new Timesheet.Configuration.MinimalPolishRateConfiguration()
            {
                IsNotifying = false,
                ConfigurationId = entity.MinimalCountryRateConfigurationEntityId,
                DontReduceBelowMinimalRate = entity.DontReduceBelowMinimalRate
            };
            // Each value row keeps only its id, its rate value and its DateFrom, which is exposed
            // as RateDate.
            model.Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalPolishRateConfigurationValue()
            {
                IsNotifying = false,
                ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                RateValue = x.RateValue,
                RateDate = x.DateFrom
            }).ToList();
            // There are no allowance or accommodation lists on this model, so only the model and
            // its values have notification switched back on.
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);

            return model;
        }

        /// <summary>
        /// This has the same shape as the monthly Polish read, but DontReduceBelowMinimalRate is
        /// not read, because the hourly model does not receive it here.
        /// </summary>
        public static Timesheet.Configuration.MinimalPolishHourRateConfiguration ConvertToPolishHourBusinessObject(this DataAccess.Entities.MinimalCountryRateConfigurationEntity entity)
        {
            // Only the id is copied onto the hourly model. Like the monthly reader, this one skips
            // the shared helper.
            var model = new Timesheet.Configuration.MinimalPolishHourRateConfiguration()
            {
                IsNotifying = false,
                ConfigurationId = entity.MinimalCountryRateConfigurationEntityId
            };
            // The hourly model reuses the monthly value type, with the same id, rate and date
            // mapping.
            model.Values = entity.Values.Select(x => new Timesheet.Configuration.MinimalPolishRateConfigurationValue()
            {
                IsNotifying = false,
                ConfigurationValueId = x.MinimalCountryRateConfigurationValuesEntityId,
                RateValue = x.RateValue,
                RateDate = x.DateFrom
            }).ToList();
            // The model and its value rows start raising change events only after Values is
            // assigned.
            model.IsNotifying = true;
            model.Values.ForEach(x => x.IsNotifying = true);

            return model;
        }

        /// <summary>
        /// Every value is stored with RateType Month whatever it was before, and no currency or
        /// country is set, so those columns keep their entity defaults.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity(this Timesheet.Configuration.MinimalPolishRateConfiguration model)
        {
            // This is a new entity with only the id, the flag and the values set, so every country
            // flag, child list and CountryId keeps the entity default. For example, a value of
            // 4300 dated on some day is stored as a Month row with that DateFrom and parent id
            // model.ConfigurationId.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = model.ConfigurationId,
                DontReduceBelowMinimalRate = model.DontReduceBelowMinimalRate,
                Values = model.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    RateType = DataAccess.Entities.MinimalCountryRateType.Month,
                    RateValue = x.RateValue,
                    DateFrom = x.RateDate,
                    MinimalCountryRateConfigurationEntityId = model.ConfigurationId
                }).ToList()
            };
        }

        /// <summary>
        /// This mirrors the monthly Polish save but forces RateType Hour.
        /// DontReduceBelowMinimalRate is not written by this overload.
        /// </summary>
        public static DataAccess.Entities.MinimalCountryRateConfigurationEntity ConvertToEntity(this Timesheet.Configuration.MinimalPolishHourRateConfiguration model)
        {
            // Only the id and the Hour-typed value rows are set, so the monthly flag, country
            // flags, child lists and CountryId keep the defaults of a new entity. Each value row
            // is linked to the parent through model.ConfigurationId.
            return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                MinimalCountryRateConfigurationEntityId = model.ConfigurationId,
                Values = model.Values.Select(x => new DataAccess.Entities.MinimalCountryRateConfigurationValuesEntity()
                {
                    MinimalCountryRateConfigurationValuesEntityId = x.ConfigurationValueId,
                    RateType = DataAccess.Entities.MinimalCountryRateType.Hour,
                    RateValue = x.RateValue,
                    DateFrom = x.RateDate,
                    MinimalCountryRateConfigurationEntityId = model.ConfigurationId
                }).ToList()
            };
        }
    }
}
