/*
 * Kinds of image a calendar cell can show, covering violations, card readings, notes, data
 * availability for drivers, vehicles and crews, and GPS border or country presence.
 */
namespace ObvoRa.DataModel.Enums
{
    public enum CalendarImageType
    {
        /// <summary>
        /// None is fixed at zero, so default(CalendarImageType) means no image; the later members
        /// take consecutive values, so inserting one in the middle shifts the value of every member
        /// after it.
        /// </summary>
        None = 0,
        Violations,
        CardReading,
        DayNote,
        AnalogTachographData,
        DataAvailabilityDriver,
        DataAvailabilityVehicle,
        DataAvailabilityDriverAndVehicle,
        GpsVehicleCrossingBorder,
        GpsDriverCrossingBorder,
        GpsDriverInCountry,
        GpsVehicleInCountry,
        GpsDriverInCountryProgress,
        GpsVehicleInCountryProgress,
        DataAvailabilityOneDriverInCrew,
        DataAvailabilityTwoDriversInCrew,
        DataAvailabilityVehicleWithTwoDriversMissing,
        DataAvailabilityVehicleWithOneDriverMissing,
        DataAvailabilityVehicleWithTwoDrivers
    };
}
