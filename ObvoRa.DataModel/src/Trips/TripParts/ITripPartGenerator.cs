/*
 * Generates trip parts from a list of items of any type.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public interface ITripPartGenerator<T>
    {
        IList<TripPart> GenerateTripParts(IList<T> items);
    }
}
