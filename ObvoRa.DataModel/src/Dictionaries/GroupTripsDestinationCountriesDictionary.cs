using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Dictionaries
{
    /// <summary>
    /// This class is to be used for grouping trip by destination countries. It adds a special "show all" entry which is ignored when saving the trip.
    /// For trip editing, use <see cref="DestinationCountriesDictionary"/>.
    /// </summary>
    public class GroupTripsDestinationCountriesDictionary : DestinationCountriesDictionary
    {
        public GroupTripsDestinationCountriesDictionary(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory) {}

        protected override IObservableCollection<Country> GetStorageValue()
        {
            var countryCollection = base.GetStorageValue();
            // The "show all" entry goes at index 0 so it is listed first; the base collection is
            // changed in place.
            countryCollection.Insert(0, new EmptyDestinationCountry());
            return countryCollection;
        }
    }
}
