namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataModel.Containers.DriverViolation;

    /// <summary>
    /// The violation extension.
    /// </summary>
    public static class ViolationExtension
    {
        /// <summary>
        /// The remove same violations.
        /// </summary>
        /// <param name="violations">
        /// The violations.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<IDriverViolation> RemoveSameViolations(this List<IDriverViolation> violations)
        {
            var result = new List<IDriverViolation>();

            // Sorted by start time, with longer violations first among equal starts. So when start
            // and size match, the first one kept is the one with the latest end.
            foreach (var violation in violations.OrderBy(x => x.ViolationStartTime).ThenByDescending(x => x.ViolationEndTime))
            {
                // Two violations count as duplicates when both start time and size are equal. The
                // end time is not compared.
                if (result.Any(i => i.ViolationStartTime == violation.ViolationStartTime && i.ViolationSize == violation.ViolationSize))
                {
                    continue;
                }

                result.Add(violation);
            }

            return result;
        }
    }
}
