using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Helpers
{
    /// <summary>
    /// Resolves overlapping activities into one timeline: for every stretch of time the activity
    /// that is major over all others covering it (DriverActivity.IsMajorActivity) wins; on a tie
    /// the one earlier in the input keeps the stretch. A winner cut to a shorter span is a clone,
    /// an activity kept whole stays the same instance. Zero-length activities cover no time and
    /// are dropped.
    /// </summary>
    public class OverlappingActivityMerge
    {
        public List<T> Merge<T>(List<T> activities) where T : DriverActivity
        {
            var result = new List<T>();
            if (activities == null)
                return result;

            var borders = activities.SelectMany(i => new[] { i.StartTime, i.EndTime }).Distinct().OrderBy(i => i).ToList();
            T currentWinner = null;
            DateTime currentStart = DateTime.MinValue;
            DateTime currentEnd = DateTime.MinValue;

            for (int i = 0; i + 1 < borders.Count; i++)
            {
                var start = borders[i];
                var end = borders[i + 1];

                T winner = null;
                foreach (var activity in activities)
                {
                    if (activity.StartTime <= start && activity.EndTime >= end && (winner == null || activity.IsMajorActivity(winner)))
                        winner = activity;
                }

                // Neighbouring stretches won by the same activity stay one piece.
                if (winner != null && winner == currentWinner && currentEnd == start)
                {
                    currentEnd = end;
                    continue;
                }

                AddPiece(result, currentWinner, currentStart, currentEnd);
                currentWinner = winner;
                currentStart = start;
                currentEnd = end;
            }

            AddPiece(result, currentWinner, currentStart, currentEnd);
            return result;
        }

        private static void AddPiece<T>(List<T> result, T activity, DateTime startTime, DateTime endTime) where T : DriverActivity
        {
            if (activity == null)
                return;

            if (activity.StartTime == startTime && activity.EndTime == endTime)
            {
                result.Add(activity);
                return;
            }

            var piece = (T)activity.Clone();
            piece.StartTime = startTime;
            piece.EndTime = endTime;
            result.Add(piece);
        }
    }
}
