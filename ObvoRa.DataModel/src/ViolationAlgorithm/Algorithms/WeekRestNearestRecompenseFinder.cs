/*
 * Picks, among proposed recompenses, the one that starts earliest, reusing everything else from
 * WeekRestRecompenseFinder.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestNearestRecompenseFinder : WeekRestRecompenseFinder
    {
        public WeekRestNearestRecompenseFinder(WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo) : base(weekRestRecompenseFinderAlgo)
        {
        }

        protected override WeekRecompenseActivity GetBestMatchedRecompense(IEnumerable<WeekRecompenseActivity> recompensePropositions)
        {
            // Ties on start time keep the input order, as OrderBy is stable; First throws on an
            // empty sequence.
            return recompensePropositions.OrderBy(i => i.StartTime).ToList().First();
        }
    }
}
