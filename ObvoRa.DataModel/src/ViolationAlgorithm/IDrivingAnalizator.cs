/*
 * Analyses driver activities together with driver places and tachograph chart violations. Analize
 * is the only input member; the violations, events and activities sequences are its outputs.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.TachographChartImport;
using System.Collections.Generic;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public interface IDrivingAnalizator
    {
        IEnumerable<IDriverViolation> Violations { get; }

        IEnumerable<BaseEvent> Events { get; }

        IEnumerable<DriverActivity> Activities { get; }

        void Analize(List<DriverActivity> driverActivities, List<Containers.Driver.DriverPlace> driverPlaces, List<TachographChartViolationsLightDto> chartViolations);
    }
}
