/*
 * Trip part generation modes; Skip follows Mix and so has the value 4.
 */
namespace ObvoRa.DataModel.Trips.TripParts
{
    public enum TripPartGenerationMode
    {
        Group = 1,
        Single = 2,
        Mix = 3,
        Skip
    }
}
