using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.TmsNawigator
{
    /// <summary>
    /// Border crossings of one vehicle downloaded from the TMS navigator, with the time of the
    /// download that is stored as the vehicle's last import date.
    /// </summary>
    public class LoadedVehicleBorders
    {
        public Vehicle Vehicle { get; set; }

        public List<GpsData> Borders { get; set; }

        public DateTime ImportDate { get; set; }
    }
}
