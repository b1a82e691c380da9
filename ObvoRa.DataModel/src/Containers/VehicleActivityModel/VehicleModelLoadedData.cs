/*
 * VehicleModelLoadedData groups the loaded lists of activities, out-of-scope periods, places and
 * GPS coordinate activities, with no logic. Three lists share the VehicleSourceDriverActivity
 * type, so only the list a record sits in tells them apart.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Containers.VehicleActivityModel {
    public class VehicleModelLoadedData {

        public List<VehicleSourceDriverActivity> Activities {
            get; set;
        }

        public List<VehicleSourceOutOfScope> OutOfScopes {
            get; set;
        } 

        public List<VehicleSourceDriverActivity> TachographChartActivities {
            get; set;
        }

        public List<VehicleSourceDriverActivity> DriverActivities {
            get; set;
        }

        public List<VehicleSourcePlace> Places { get; set; }

        public List<GpsCoordinateActivity> GpsCoordinateActivities {
            get; set;
        }

    }
}
