/*
 * Loads a trip from storage inside a unit of work. Each item flagged as TMS is linked to the other
 * TMS item that has the same document number but a different event. The other item's date and
 * destination country are copied onto it before its TMS type is set.
 */
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Trips
{
    public class TripLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TripLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public Trip LoadTripData(int tripId)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var tripStorage = new TripStorage(unitOfWork);
                var trip = tripStorage.Load(tripId);

                // If the trip is missing, has no items or has no TMS items, it is returned as
                // loaded.
                if (trip != null 
                    && trip.TripItems != null 
                    && trip.TripItems.Any(t => t.IsTms))
                {
                    var secondScType = trip.TripItems.Where(t => t.IsTms).ToList();
                    foreach (var tmsItem in secondScType)
                    {
                        // The first match in list order wins, and an item with no partner keeps
                        // its fields. Because the loop visits each member of a pair, both members
                        // receive the other's data.
                        var item = secondScType.FirstOrDefault(i => (i.DocNumber == tmsItem.DocNumber) && (i.TripEvent != tmsItem.TripEvent));
                        if (item != null)
                        {
                            tmsItem.TmsSecondDate = item.EventDate;
                            tmsItem.TmsSecondCountry = item.DestinationCountry;
                            tmsItem.TmsType = TmsHelper.DetermineTmsType(tmsItem);
                        }
                    }

                }

                return trip;
            }
        }
    }
}
