using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;

namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    public abstract class BreakEvent : RestEvent
    {
        /// <summary>
        /// Order index used to rank break types against each other.
        /// </summary>
        public abstract int BreakTypeOrderIndex { get; }

        public bool IsCrewBreak { get; set; }

        /// <summary>
        /// A crew break (availability in crew) counts, when a valid crew is required, only in a
        /// working day that ends with a crew daily rest. Other breaks always count.
        /// </summary>
        public bool IsValidBreak(List<DailyRestActivity> dailyRests, bool requireValidCrewOnAvailabilityBreak)
        {
            if (!IsCrewBreak || !requireValidCrewOnAvailabilityBreak)
                return true;

            var dayEnd = dailyRests?.Where(i => i.StartTime >= EndTime).OrderBy(i => i.StartTime).FirstOrDefault();
            return dayEnd is DailyCrewRegularRestActivity || dayEnd is DailyCrewIrregularRestActivity;
        }
    }
}
