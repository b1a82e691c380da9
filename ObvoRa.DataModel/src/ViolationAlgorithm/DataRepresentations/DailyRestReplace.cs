using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using System.Collections.Generic;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    /// <summary>
    /// This holds the changes needed when one daily rest replaces another: which rests and
    /// violations to remove and which to add.
    /// </summary>
    public class DailyRestReplace
    {
        /// <summary>
        /// existing daily rest, that will be replaced, because it is used
        /// by more than one daily limit, example: 9 hour rest on midnight, because
        /// the driver is dirving up to 12:00 next day, but is obligated to rest
        /// before, so the rest is 18 (or more) hours long, but this will be shortened
        /// to only 5 hours, replacing the previous 18
        /// </summary>
        public DailyRestActivity ToReplaceDailyRest { get; set; }

        /// <summary>
        /// replacement for long daily rest, example: 9 hour rest and 6 hour rest
        /// well after midnight
        /// </summary>
        public DailyRestActivity ReplaceWithDailyRest { get; set; }

        /// <summary>
        /// all rest type activities between those rests - just a copy of algorithm
        /// data
        /// </summary>
        public List<BaseEvent> DailyRestsToRemove { get; set; }

        /// <summary>
        /// all rest type activities between those rests
        /// </summary>
        public List<BaseEvent> DailyRestsToAdd { get; set; }

        /// <summary>
        /// all violations between those rests - so they can be removed
        /// from the collection, as those changes will make their daily limit valid (for example
        /// 10 hour limit before, because of 19 hours of daily rest, which then decreases to 16 or so hours, or
        /// 15 hours of daily break, which decreases to 5 hours so we didn't take additional 30 minutes break for crew
        /// into account earlier - there was no 9 hour daily rest)
        /// </summary>
        public List<IDriverViolation> ViolationsToRemove { get; set; }

        /// <summary>
        /// all violations between those rest (check ViolationsToRemove for explanation)
        /// </summary>
        public List<IDriverViolation> ViolationsToAdd { get; set; }
    }
}
