/*
 * Numbering schemes for trips: by year, month, driver, combined, or simple.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripNumberType
    {
        Year,
        Month,
        Driver,
        DriverYear,
        DriverMonth,
        Simple
    }
}
