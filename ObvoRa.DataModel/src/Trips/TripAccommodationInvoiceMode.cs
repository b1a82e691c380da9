/*
 * Switches trip accommodation invoice handling off or on.
 */
namespace ObvoRa.DataModel.Trips
{
    public enum TripAccommodationInvoiceMode
    {
        Off,
        On
    }
}
