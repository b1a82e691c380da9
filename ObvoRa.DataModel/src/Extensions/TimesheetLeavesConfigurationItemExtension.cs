/*
 * Converts leave-configuration items between TimesheetLeavesConfigurationItem and its entity,
 * copying the three leave flags unchanged.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetLeavesConfigurationItemExtension
    {
        public static TimesheetLeavesConfigurationItem ConvertToModel(this TimesheetLeavesConfigurationItemEntity entity)
        {
            // ComponentType is cast from the stored number, so the enum's numeric values must stay
            // as they were when the rows were saved.
            return new TimesheetLeavesConfigurationItem()
            {
                ComponentType = (TimesheetLeavesComponentType)entity.ComponentType,
                IsSickLeaveComponent = entity.IsSickLeaveComponent,
                IsLeaveComponent = entity.IsLeaveComponent,
                IsLeaveBaseComponent = entity.IsLeaveBaseComponent
            };
        }

        public static TimesheetLeavesConfigurationItemEntity ConvertToEntity(this TimesheetLeavesConfigurationItem model)
        {
            // The enum is narrowed to short for storage, so its members need values within the
            // short range to round-trip.
            return new TimesheetLeavesConfigurationItemEntity()
            {
                ComponentType = (short)model.ComponentType,
                IsSickLeaveComponent = model.IsSickLeaveComponent,
                IsLeaveComponent = model.IsLeaveComponent,
                IsLeaveBaseComponent = model.IsLeaveBaseComponent
            };
        }
    }
}
