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
            // Input positions ordered by start; the active list holds the positions covering the
            // current stretch, kept in input order for the tie rule.
            var byStart = Enumerable.Range(0, activities.Count).OrderBy(i => activities[i].StartTime).ThenBy(i => i).ToList();
            var active = new List<int>();
            int next = 0;
            T currentWinner = null;
            DateTime currentStart = DateTime.MinValue;
            DateTime currentEnd = DateTime.MinValue;

            for (int i = 0; i + 1 < borders.Count; i++)
            {
                var start = borders[i];
                var end = borders[i + 1];

                active.RemoveAll(x => activities[x].EndTime <= start);
                while (next < byStart.Count && activities[byStart[next]].StartTime <= start)
                {
                    if (activities[byStart[next]].EndTime > start)
                        active.Add(byStart[next]);
                    next++;
                }
                active.Sort();

                T winner = null;
                foreach (var index in active)
                {
                    if (winner == null || activities[index].IsMajorActivity(winner))
                        winner = activities[index];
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
