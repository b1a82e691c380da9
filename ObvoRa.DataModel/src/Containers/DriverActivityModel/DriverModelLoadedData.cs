/*
 * Bundles the loaded lists: tachograph-chart and user-modified activities, out-of-scope periods in
 * both forms, and places. No list is created here, so each stays null until assigned.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.DriverActivityModel
{
    public class DriverModelLoadedData
    {
        public List<DriverActivity.DriverActivity> TachographChartActivities { get; set; }
        public List<DriverActivity.DriverActivity> UserModifiedActivities { get; set; }
        public List<OutOfScope> OutOfScopes { get; set; }
        public List<OutOfScope> UserModifiedOutOfScopes { get; set; }
        public List<DriverPlace> Places { get; set; }

    }
}
