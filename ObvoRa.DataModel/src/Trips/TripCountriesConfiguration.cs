/*
 * Holds eight priority countries in fixed slots; TripCountriesConfigurationModel loads it from
 * storage or builds a default in which every slot is non-null.
 */
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Trips
{
	public class TripCountriesConfiguration
	{
		public Country PriorityCountry1 { get; set; }
		public Country PriorityCountry2 { get; set; }
		public Country PriorityCountry3 { get; set; }
		public Country PriorityCountry4 { get; set; }
		public Country PriorityCountry5 { get; set; }
		public Country PriorityCountry6 { get; set; }
		public Country PriorityCountry7 { get; set; }
		public Country PriorityCountry8 { get; set; }
	}
}
