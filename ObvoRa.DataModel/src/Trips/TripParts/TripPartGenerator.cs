/*
 * Prepares a trip's events and passes them to a TripPartForTripGenerator built for that trip, then
 * copies meal settings over from the trip's earlier parts and hands the result to the allowance
 * algorithm. A new generator is made on each call with the trip's driver and destination, while
 * the modes and the country dictionary come from the constructor.
 */
namespace ObvoRa.DataModel.Trips.TripParts
{
    using System.Linq;
    using Caliburn.Micro;
    using System.Collections.Generic;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataModel.Dictionaries;
    using ObvoRa.DataModel.Trips.Allowance;
    using ObvoRa.DataModel.Factories;
    using Containers.Dictionaries;

    public class TripPartGenerator
    {
        readonly IModelCreator _modelCreator;

        readonly DestinationCountriesDictionary _countriesDictionary;

        readonly ITripAllowanceLoader _allowanceLoader;

        readonly int _homelandMode;

        readonly TripPartGenerationMode _foreignCountryMode;

        readonly TripPartGenerationMode _europeMode;

        public TripPartGenerator(IModelCreator modelCreator, ITripAllowanceLoader allowanceLoader, DestinationCountriesDictionary destinationCountriesDictionary, int homelandMode, TripPartGenerationMode foreignCountryMode, TripPartGenerationMode europeMode)
        {
            _modelCreator = modelCreator;
            _countriesDictionary = destinationCountriesDictionary;
            _allowanceLoader = allowanceLoader;
            _homelandMode = homelandMode;
            _foreignCountryMode = foreignCountryMode;
            _europeMode = europeMode;
        }

        public BindableCollection<TripPart> GenerateTripParts(Trip trip, TripAllowanceAlgorithm tripAllowanceAlgorithm)
        {
            var tripParts = trip.TripParts.ToList();
            // No destination, or the dictionary's ManyDestinationCountry entry, gives null, so the
            // generator keeps each event's own country.
            var destinationCountry = trip.DestinationCountry == null || trip.DestinationCountry.Equals(_countriesDictionary.ManyDestinationCountry) ? null : trip.DestinationCountry;

            var generator = new TripPartForTripGenerator(_allowanceLoader, _modelCreator, _countriesDictionary.Homeland, _countriesDictionary.Europe, destinationCountry, trip.Driver, _homelandMode, _foreignCountryMode, _europeMode );

            // Odometer events are removed, and the rest are ordered by date and then, at equal
            // dates, by EventTypeOrder.
            var sortedAndFilteredTripItems = trip.TripItems.Where(x=>x.TripEvent != TripEventEnum.Odometer && x.TripEvent != TripEventEnum.OdometerForCountry).OrderBy(x=>x.EventDate).ThenBy(x=>x.EventTypeOrder).ToList();

            var startElement = sortedAndFilteredTripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Begin);
            var endElement = sortedAndFilteredTripItems.FirstOrDefault(x => x.TripEvent == TripEventEnum.Finish);

            // Without both a Begin and a Finish, no parts are built.
            if (startElement == null || endElement == null)
            {
                return new BindableCollection<TripPart>();
            }
            
            var startIndex = sortedAndFilteredTripItems.IndexOf(startElement);
            var endIndex = sortedAndFilteredTripItems.IndexOf(endElement) + 1;

            // Keeps the first Begin through the first Finish, both included; with Begin at index 2
            // and Finish at index 7 this keeps indexes 2 to 7. If the Finish sorts before the
            // Begin, the count is negative, Take returns nothing, and the generator returns an
            // empty list.
            var tripItems = sortedAndFilteredTripItems.Skip(startIndex).Take(endIndex- startIndex).ToList();

            var newItems = generator.GenerateTripParts(tripItems);
            // Meal values are copied onto the generated parts before the same objects go to
            // GetAllowanceBySum, so the allowance is worked out with them.
            RefreshAlimentation(newItems, tripParts);

            return new BindableCollection<TripPart>(tripAllowanceAlgorithm.GetAllowanceBySum(newItems, trip.ExchangeRateDate));
        }

        /// <summary>
        /// Copies the three meal values and their InParticle flags onto each generated foreign part
        /// from the first earlier part with an equal country; homeland parts and parts without a
        /// country are left alone. If a country had two earlier parts, every new part for that
        /// country takes the first one's values.
        /// </summary>
        void RefreshAlimentation(IList<TripPart> calculatedTripParts, List<TripPart> previousParts)
        {
            // When either list is null or empty, there is nothing to match, so the generated
            // values stay as they are.
            if (previousParts == null || !previousParts.Any() || calculatedTripParts == null || !calculatedTripParts.Any())
                return;

            foreach (var part in calculatedTripParts)
            {
                if (part.Country == null || part.Country.Homeland)
                {
                    continue;
                }
                var foundPart = previousParts.FirstOrDefault(x => x.Country != null && x.Country.Equals(part.Country));

                // A foreign country with no earlier part keeps its generated values, and the
                // later parts are still updated.
                if (foundPart == null)
                {
                    continue;
                }

                part.Supper = foundPart.Supper;
                part.SupperInParticle = foundPart.SupperInParticle;
                part.Dinner = foundPart.Dinner;
                part.DinnerInParticle = foundPart.DinnerInParticle;
                part.Breakfast = foundPart.Breakfast;
                part.BreakfastInParticle = foundPart.BreakfastInParticle;
            }
        }
    }
}
