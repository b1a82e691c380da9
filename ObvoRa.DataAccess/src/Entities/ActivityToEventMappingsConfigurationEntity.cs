/*
 * Describes a row that sends one activity type, within a time window, to a mapping destination of
 * a timesheet configuration. Value equality covers all of its columns, and the hash uses only the
 * id.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Maps an activity type in a time window to a timesheet event.
    /// </summary>
    public class ActivityToEventMappingsConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ActivityToEventMappingsConfigurationEntity>
    {
        public int ActivityToEventMappingsConfigurationEntityId { get; set; }
        public int ActivityToMapTypeId { get; set; }
        public string ConfigurationName { get; set; }
        public int MappingActivityDestinationId { get; set; }
        public TimeSpan TimeFrom { get; set; }
        /// <summary>
        /// Nullable. In Equals a null TimeTo matches only another null, and any set value differs
        /// from null.
        /// </summary>
        public TimeSpan? TimeTo { get; set; }
        /// <summary>
        /// OrderIndex is compared in Equals like any other column, so reordering two mappings makes
        /// them unequal to their earlier copies.
        /// </summary>
        public int OrderIndex { get; set; }
        public bool IgnoreRests { get; set; }
        public bool SplitActivity { get; set; }
        public int TimesheetConfigurationEntityId { get; set; }

        public bool Equals(ActivityToEventMappingsConfigurationEntity other)
        {
            return other != null && ActivityToEventMappingsConfigurationEntityId == other.ActivityToEventMappingsConfigurationEntityId && ActivityToMapTypeId == other.ActivityToMapTypeId && string.Equals(ConfigurationName, other.ConfigurationName) && MappingActivityDestinationId == other.MappingActivityDestinationId && TimeFrom == other.TimeFrom && TimeTo == other.TimeTo && OrderIndex == other.OrderIndex && IgnoreRests == other.IgnoreRests && SplitActivity == other.SplitActivity && TimesheetConfigurationEntityId == other.TimesheetConfigurationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((ActivityToEventMappingsConfigurationEntity)obj);
        }

        /// <summary>
        /// Hashes only the id. Equal rows share an id, so they share a hash, while unequal rows
        /// with one id merely collide.
        /// </summary>
        public override int GetHashCode()
        {
            return ActivityToEventMappingsConfigurationEntityId.GetHashCode();
        }
    }
}
