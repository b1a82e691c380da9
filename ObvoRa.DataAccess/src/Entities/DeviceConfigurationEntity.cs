/*
 * Stores one configured source directory with its display name, flags and position, and compares
 * two configurations field by field, leaving the inherited audit and customer columns out of the
 * comparison.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A card reader or download folder the application reads files from.
    /// </summary>
    public class DeviceConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DeviceConfigurationEntity>
    {
        public int DeviceConfigurationEntityId { get; set; }
        public string DeviceName { get; set; }
        public string Directory { get; set; }
        public bool IsSystemDevice { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// A plain integer position; this class checks neither uniqueness nor range, so two devices
        /// may share an Order.
        /// </summary>
        public int Order { get; set; }

        public bool Equals(DeviceConfigurationEntity other)
        {
            // Strings compare ordinally and null-safely: two null directories are equal, but paths
            // differing only in letter case are not.
            return other != null && DeviceConfigurationEntityId == other.DeviceConfigurationEntityId && string.Equals(DeviceName, other.DeviceName) && string.Equals(Directory, other.Directory) && IsSystemDevice == other.IsSystemDevice && IsSelected == other.IsSelected && Order == other.Order;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DeviceConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            return DeviceConfigurationEntityId.GetHashCode();
        }
    }
}
