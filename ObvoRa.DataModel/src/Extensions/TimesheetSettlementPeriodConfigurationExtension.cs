/*
 * Converts the settlement period configuration and its list of periods between entity and model.
 * Saving passes the parent configuration into every item conversion, so each period entity
 * receives the parent's ID as its link. Loading builds the model with IsNotifying off, adds the
 * periods sorted by start date, clears IsModified and only then turns IsNotifying back on.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetSettlementPeriodConfigurationExtension
    {
        public static TimesheetSettlementPeriodConfigurationEntity ConvertToEntity(
            this TimesheetSettlementPeriodConfiguration configuration)
        {
            // RowVersion is copied in both directions, so the value loaded with the model goes
            // back out with the next save.
            return new TimesheetSettlementPeriodConfigurationEntity
            {
                TimesheetSettlementPeriodConfigurationEntityId = configuration.ConfigurationId,
                RowVersion = configuration.RowVersion,
                SettlementFirstDay = configuration.SettlementFirstDay,
                SettlementCurrentPeriodType = configuration.CurrentSettlementType,
                ExistingPeriods = ConvertToEntity(configuration.ExistingPeriods, configuration)
            };
        }

        public static List<TimesheetSettlementPeriodConfigurationItemEntity> ConvertToEntity(
            this List<TimesheetSettlementPeriodConfigurationItem> items,
            TimesheetSettlementPeriodConfiguration configuration)
        {
            return items.Select(entity => entity.ConvertToEntity(configuration)).ToList();
        }

        public static TimesheetSettlementPeriodConfigurationItemEntity ConvertToEntity(
            this TimesheetSettlementPeriodConfigurationItem item, TimesheetSettlementPeriodConfiguration configuration)
        {
            // The item's own ID and its parent link both come from the models. A parent without a
            // saved ID passes on whatever ConfigurationId its model holds.
            return new TimesheetSettlementPeriodConfigurationItemEntity
            {
                TimesheetSettlementPeriodConfigurationItemEntityId = item.ConfigurationItemId,
                PeriodStartDate = item.PeriodStartDate,
                PeriodEndDate = item.PeriodEndDate,
                SettlementType = item.SettlementType,
                TimesheetSettlementPeriodConfigurationEntityId = configuration.ConfigurationId
            };
        }

        public static TimesheetSettlementPeriodConfiguration ConvertToModel(
            this TimesheetSettlementPeriodConfigurationEntity entity)
        {
            // The first settlement day goes through the constructor rather than a property, so it
            // is in place before IsNotifying and the other properties are set.
            var configuration = new TimesheetSettlementPeriodConfiguration(entity.SettlementFirstDay)
            {
                IsNotifying = false,
                ConfigurationId = entity.TimesheetSettlementPeriodConfigurationEntityId,
                RowVersion = entity.RowVersion,
                CurrentSettlementType = entity.SettlementCurrentPeriodType
            };
            // Periods are sorted by PeriodStartDate whatever their order in the entity list:
            // stored rows for March, January and February end up as January, February, March.
            configuration.ExistingPeriods.AddRange(
                entity.ExistingPeriods.ConvertAll(x => x.ConvertToModel()).OrderBy(x => x.PeriodStartDate));
            // Resetting the flag here means a freshly loaded configuration reports no
            // modification, whatever the assignments and AddRange above did to it.
            configuration.IsModified = false;
            configuration.IsNotifying = true;
            return configuration;
        }

        public static TimesheetSettlementPeriodConfigurationItem ConvertToModel(
            this TimesheetSettlementPeriodConfigurationItemEntity item)
        {
            var configurationItem = new TimesheetSettlementPeriodConfigurationItem
            {
                IsNotifying = false,
                ConfigurationItemId = item.TimesheetSettlementPeriodConfigurationItemEntityId,
                PeriodStartDate = item.PeriodStartDate,
                PeriodEndDate = item.PeriodEndDate,
                SettlementType = item.SettlementType
            };
            // The item gets the same treatment as its parent: fields are filled with IsNotifying
            // off, and it is switched on at the end.
            configurationItem.IsNotifying = true;
            return configurationItem;
        }
    }
}
