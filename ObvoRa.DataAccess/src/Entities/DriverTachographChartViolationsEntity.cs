using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Represents all the violations that can be assigned to a driver
    /// </summary>
    public class DriverTachographChartViolationsEntity : EntityDefaultFieldsWithCustomerId,
                                                         IEquatable<DriverTachographChartViolationsEntity>
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public long DriverTachographChartViolationsEntityId { get; set; }

        #region Tachograph allocation

        /// <summary>
        ///     The unit switch was detected
        /// </summary>
        public bool SwitchViolation { get; set; }

        /// <summary>
        ///     Mulitple charts were used by the same driver on the same day
        /// </summary>
        public bool MultipleChartsUsed { get; set; }

        /// <summary>
        ///     Driver has used a chart that stays fixed for 24 hours, and activity day had ended.
        /// </summary>
        public bool DayExceededViolation { get; set; }

        /// <summary>
        ///     See DriverNotSupportedChartException
        /// </summary>
        public bool NotSupportedChart { get; set; }

        /// <summary>
        ///     Chart is considered dirty. Means that someone has taken it. Usually, it is missing an end-time, and there are
        ///     some more following days date later.
        /// </summary>
        public bool DirtyChart { get; set; }

        /// <summary>
        ///     See DriverChartMissingActivitiesException
        /// </summary>
        public bool ActivitiesPeriodViolation { get; set; }

        /// <summary>
        ///     Driver surname or name mismatch
        /// </summary>
        public bool NameOrSurnameViolation { get; set; }

        /// <summary>
        ///     Vehicle registration number mismatch
        /// </summary>
        public bool RegistrationNumberViolation { get; set; }

        /// <summary>
        ///     Place at the day start defined by a driver differs from the chart
        /// </summary>
        public bool StartPlaceViolation { get; set; }

        /// <summary>
        ///     Place at the day end defined by a driver differs from the chart
        /// </summary>
        public bool EndPlaceViolation { get; set; }

        /// <summary>
        ///     Day Start time is outside of a scheduled interval.
        /// </summary>
        public bool StartDateViolation { get; set; }

        /// <summary>
        ///     Day End time is outside of a scheduled interval.
        /// </summary>
        public bool EndDateViolation { get; set; }

        /// <summary>
        ///     Odometer start value differs from the schedule
        /// </summary>
        public bool OdometerStartViolation { get; set; }

        /// <summary>
        ///     Odometer end value differs from the scheduled day
        /// </summary>
        public bool OdometerEndViolation { get; set; }

        /// <summary>
        ///     See DriverTimeMismatchException
        /// </summary>
        public bool TimeMismatchViolation { get; set; }

        /// <summary>
        ///     See DriverBeginCountryMismatchException
        /// </summary>
        public bool BeginCountryViolation { get; set; }

        /// <summary>
        ///     See DriverEndCountryMismatchException
        /// </summary>
        public bool EndCountryViolation { get; set; }

        /// <summary>
        ///     See DriverCountryMissingDefinitionException
        /// </summary>
        public bool MissingActivitiesViolation { get; set; }
        #endregion

        /// <summary>
        ///     If driver wants to setup note to a violation, he might specify it here
        /// </summary>
        public string Note { get; set; }

        /// <inheritdoc />
        public bool Equals(DriverTachographChartViolationsEntity other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every flag and the Note take part. Setting or clearing any single violation, or
            // editing the note, makes the entity unequal to its earlier state and changes its
            // hash. The Note compares ordinally and case-sensitively. The flags are independent;
            // nothing here keeps them consistent with one another, for example DirtyChart with
            // MultipleChartsUsed.
            return DriverTachographChartViolationsEntityId == other.DriverTachographChartViolationsEntityId &&
                   SwitchViolation == other.SwitchViolation &&
                   MultipleChartsUsed == other.MultipleChartsUsed &&
                   DayExceededViolation == other.DayExceededViolation &&
                   NotSupportedChart == other.NotSupportedChart && DirtyChart == other.DirtyChart &&
                   ActivitiesPeriodViolation == other.ActivitiesPeriodViolation &&
                   NameOrSurnameViolation == other.NameOrSurnameViolation &&
                   RegistrationNumberViolation == other.RegistrationNumberViolation &&
                   StartPlaceViolation == other.StartPlaceViolation &&
                   EndPlaceViolation == other.EndPlaceViolation && StartDateViolation == other.StartDateViolation &&
                   EndDateViolation == other.EndDateViolation &&
                   OdometerStartViolation == other.OdometerStartViolation &&
                   OdometerEndViolation == other.OdometerEndViolation &&
                   TimeMismatchViolation == other.TimeMismatchViolation && string.Equals(Note, other.Note) &&
                   BeginCountryViolation == other.BeginCountryViolation &&
                   EndCountryViolation == other.EndCountryViolation &&
                   MissingActivitiesViolation == other.MissingActivitiesViolation;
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

            // The exact runtime type must match. A derived instance is never equal through this
            // overload, even if the typed overload would accept it.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((DriverTachographChartViolationsEntity)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // unchecked lets the nineteen multiplications wrap instead of throwing under checked
            // builds.
            unchecked
            {
                // Example: key 0, every flag false and a null Note hash to 0, since each step
                // multiplies 0 and XORs in 0. Key 0 with only SwitchViolation set gives 1 after
                // the next step. That 1 is then multiplied by 397 in each of the 18 remaining
                // steps.
                var hashCode = DriverTachographChartViolationsEntityId.GetHashCode();
                // Each bool adds 1 when true and 0 when false.
                hashCode = (hashCode * 397) ^ SwitchViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ MultipleChartsUsed.GetHashCode();
                hashCode = (hashCode * 397) ^ DayExceededViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ NotSupportedChart.GetHashCode();
                hashCode = (hashCode * 397) ^ DirtyChart.GetHashCode();
                hashCode = (hashCode * 397) ^ ActivitiesPeriodViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ NameOrSurnameViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ RegistrationNumberViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ StartPlaceViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ EndPlaceViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ StartDateViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ EndDateViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerStartViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ OdometerEndViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ TimeMismatchViolation.GetHashCode();
                // The Note sits between the flags at the same point as in Equals. Only the set of
                // fields has to match Equals, but moving this line changes every hash value
                // produced.
                hashCode = (hashCode * 397) ^ (Note != null ? Note.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BeginCountryViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ EndCountryViolation.GetHashCode();
                hashCode = (hashCode * 397) ^ MissingActivitiesViolation.GetHashCode();
                return hashCode;
            }
        }
    }
}
