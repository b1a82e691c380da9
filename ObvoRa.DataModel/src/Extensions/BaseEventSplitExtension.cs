namespace ObvoRa.DataModel.Extensions
{
    using System.Collections.Generic;

    using ObvoRa.DataModel.Containers.DriverActivity;
    using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

    /// <summary>
    /// Provides extension for BaseEvent for subtracting and generating pieces.
    /// </summary>
    public static class BaseEventSplitExtension
    {
        /// <summary>
        /// Splits entities to pieces by other ordered splitters.
        /// </summary>
        /// <param name="eventToSplit">The object to split.</param>
        /// <param name="splittersOrdered">List of splitters which should be at last contain the last.</param>
        /// <typeparam name="T">Type to split which has to be inherited from <see cref="DriverActivity"/>.</typeparam>
        /// <typeparam name="TSub">Type of the splitters which has to be inherited from <see cref="BaseEvent"/> type.</typeparam>
        /// <returns>Pieces of the event.</returns>
        public static List<T> SubtractSplit<T, TSub>(this T eventToSplit, List<TSub> splittersOrdered)
            where T : DriverActivity
            where TSub : BaseEvent
        {
            // The splitters must be sorted by start time, because each one only cuts the part
            // after the previous one.
            var pieces = new List<T>();
            T restToProcess = eventToSplit;

            foreach (var currentSplit in splittersOrdered)
            {
                // A splitter that does not overlap the remaining part is skipped.
                if (IsOverlap(restToProcess, currentSplit))
                {
                    // The part after the splitter starts at its end and keeps the original end.
                    T restPiece = (T)restToProcess.Clone();
                    restPiece.StartTime = currentSplit.EndTime;

                    T preSplitPiece = (T)restToProcess.Clone();
                    // The flag records that the cut part came from an activity with no end, before
                    // its end is replaced.
                    preSplitPiece.IsSplittedInfiniteActivity = preSplitPiece.EndTime == System.DateTime.MaxValue;
                    preSplitPiece.EndTime = currentSplit.StartTime;
                    // A part of zero or negative length before the splitter is not added.
                    if (preSplitPiece.StartTime < preSplitPiece.EndTime)
                    {
                        pieces.Add(preSplitPiece);
                    }

                    // When the splitter reaches the end of the activity nothing remains, so the
                    // last part is not added.
                    if (restPiece.StartTime >= restPiece.EndTime)
                    {
                        // temporal patch to break generation of negative pieces.
                        restToProcess = null;
                        break;
                    }

                    restToProcess = restPiece;
                }
            }

            // The part after the last splitter is added at the end, which keeps the pieces in time
            // order.
            if (restToProcess != null)
            {
                pieces.Add(restToProcess);
            }

            return pieces;
        }

        /// <summary>
        /// Events that only touch at a boundary do not overlap, e.g. a splitter ending at 10:00 and
        /// an activity starting at 10:00.
        /// </summary>
        private static bool IsOverlap(BaseEvent toCurrentSplit, BaseEvent splitter)
        {
            if (splitter.EndTime <= toCurrentSplit.StartTime)
            {
                return false;
            }

            if (splitter.StartTime >= toCurrentSplit.EndTime)
            {
                return false;
            }

            return true;
        }
    }
}
