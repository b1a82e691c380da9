/*
 * GPS event kinds for drivers or vehicles; None is zero and so the default value.
 */
namespace ObvoRa.DataModel.Containers.Vehicle
{
    public enum GpsEventType
    {
        None,
        DriverInCountry,
        VehicleInCountry,
        DriverCrossingBorder,
        VehicleCrossingBorder,
        DriverInCountryProgress,
        VehicleInCountryProgress,
    }
}
