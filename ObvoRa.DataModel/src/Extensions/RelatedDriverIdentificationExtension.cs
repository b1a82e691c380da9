/*
 * Rewrites the driver card id on items that carry a driver card number. Ids are looked up either
 * from a list of drivers or from a ready dictionary keyed by the card-number text. The
 * driver-based path first builds a card-number-to-id map, then falls back to 0 for any number it
 * cannot resolve. The dictionary path instead requires every number to be present.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Extensions
{
	public static class RelatedDriverIdentificationExtension
	{
		public static void ActualizeDriverIdBasedOnDriverCardNumber(this IEnumerable<IRelatedDriverCardIdentification> activities, ICollection<Driver> driversRelatedToDriverActivities)
		{
			if (activities == null)
			{
				return;
			}

			var driverCardNumberDriverCardIdMapping = GetCardNumberToId(driversRelatedToDriverActivities);

			// Items without a card number are left as they are; the others always go through
			// SetRelatedDriver, so an unmatched number overwrites the id with 0.
			foreach (var relatedDriverCardIdentifications in activities.Where(i => i.DriverCardNumber != null))
			{
				var driverCardIdBasedOnCardNumber = GetDriverCardIdBasedOnCardNumber(relatedDriverCardIdentifications.DriverCardNumber, driverCardNumberDriverCardIdMapping);
				relatedDriverCardIdentifications.SetRelatedDriver(relatedDriverCardIdentifications.DriverCardNumber, driverCardIdBasedOnCardNumber);
			}
		}
		public static void ActualizeDriverCardIdBasedOnDriverCardNumber(
			this IEnumerable<IRelatedDriverCardIdentification> driverCardRelatedEvents,
			Dictionary<string, int> driverCardNumberToCardId
			)
		{
			if (driverCardRelatedEvents == null)
			{
				return;
			}

			// Grouping looks up each distinct number once; an item with a null DriverCardNumber
			// throws NullReferenceException, and a number missing from the dictionary makes the
			// indexer throw KeyNotFoundException.
			var groups = driverCardRelatedEvents.GroupBy(i => i.DriverCardNumber.Value);
			foreach (var group in groups)
			{
				var driverCardId = driverCardNumberToCardId[group.Key];
				foreach (var relatedDriverCardIdentifications in group)
				{
					relatedDriverCardIdentifications.SetRelatedDriver(relatedDriverCardIdentifications.DriverCardNumber, driverCardId);
				}
			}
		}

		private static Dictionary<DriverCardNumber, int> GetCardNumberToId(ICollection<Driver> driversRelatedToDriverActivities)
		{
			if (driversRelatedToDriverActivities == null)
			{
				return null;
			}

			var driverCardNumberDriverCardIdMapping = DotNetDictionaryExtension.ToDictionarySafe(driversRelatedToDriverActivities
					.Where(x => x.IsActive).SelectMany(x => x.DriverCards).ToList(),
				i => i.CardNumber,
				i => i.DriverCardId);

			var inactiveDrivers = driversRelatedToDriverActivities.Where(x => !x.IsActive).ToList();
			foreach (var driver in inactiveDrivers)
			{
				// Inactive drivers contribute only their last valid card, and only when no active
				// driver's card already holds that number, so active mappings win.
				if (!driverCardNumberDriverCardIdMapping.ContainsKey(driver.LastValidDriverCard.CardNumber))
				{
					driverCardNumberDriverCardIdMapping[driver.LastValidDriverCard.CardNumber] = driver.LastValidDriverCard.DriverCardId;
				}
			}

			return driverCardNumberDriverCardIdMapping;
		}

		private static int GetDriverCardIdBasedOnCardNumber(DriverCardNumber driverCardNumber, Dictionary<DriverCardNumber, int> cardNumberToDriverCardIdMapping)
		{
			// Returns 0 for a null number value, a null map (no drivers given) or no matching
			// entry.
			if (driverCardNumber.Value == null
					|| cardNumberToDriverCardIdMapping == null
				)
			{
				return 0;
			}

			return cardNumberToDriverCardIdMapping.TryGetValue(driverCardNumber, out var driverCardId)
				? driverCardId
				: 0
				;
		}
	}
}
