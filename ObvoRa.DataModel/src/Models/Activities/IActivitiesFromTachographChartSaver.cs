/*
 * Saves the activities taken from a loaded tachograph chart.
 */
using ObvoRa.DataModel.Models.LoadedObjects;

namespace ObvoRa.DataModel.Models.Activities
{
    public interface IActivitiesFromTachographChartSaver
    {
        void SaveActivitiesFromTachographChart(LoadedTachoChartInfo loadedTachographChart);
    }
}
