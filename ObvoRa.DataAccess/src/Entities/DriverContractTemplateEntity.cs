using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents template that was selected for driver's contract
    /// </summary>
    public class DriverContractTemplateEntity : EntityDefaultFields, IEquatable<DriverContractTemplateEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public int DriverContractTemplateEntityId { get; set; }

        /// <summary>
        ///     Name of the template selected
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        ///     References document that contains this template
        /// </summary>
        public long DriverContractEntityId { get; set; }

        /// <summary>
        ///     References document that contains this template
        /// </summary>
        public virtual DriverContractEntity DriverContractEntity { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverContractTemplateEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the key, TemplateName and DriverContractEntityId only. The
            // DriverContractEntity navigation is ignored. TemplateName compares ordinally and
            // case-sensitively, and two null names are equal.
            return DriverContractTemplateEntityId == other.DriverContractTemplateEntityId &&
                   string.Equals(TemplateName, other.TemplateName) && DriverContractEntityId == other.DriverContractEntityId;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact runtime type, so a derived instance, such as an Entity Framework
            // proxy, never equals a plain instance through this overload.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DriverContractTemplateEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Folds in the same three values that Equals compares. Example: key 1, a null name and
            // DriverContractEntityId 2 give (1 * 397 ^ 0) * 397 ^ 2 = 157609 ^ 2 = 157611.
            return ((DriverContractTemplateEntityId * 397) ^ (TemplateName != null ? TemplateName.GetHashCode() : 0)) * 397 ^ DriverContractEntityId.GetHashCode();
        }
    }
}
