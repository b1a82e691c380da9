/*
 * Provides a deep copy for lists of cloneable items, and groups active driver logs into named
 * groups sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions {
	public static class ListExtension {
		public static List<T> Clone<T>(this List<T> listToClone) where T : ICloneable {
			var clone = new List<T>(listToClone.Count);
			listToClone.ForEach(item => clone.Add((T)item.Clone()));

			return clone;
		}

		public static List<Grouping<string, ActiveDriverLog>> GroupByDrivers(this List<ActiveDriverLog> source) {
			var groups = source
				.Where(x => x.Driver != null)
				.GroupBy(l => l.Driver)
				.OrderBy(l => l.Key?.FullName)
				.Select(x => new Grouping<string, ActiveDriverLog>(x.Key?.FullName, x.ToList()))
				.ToList();

			// Logs without a linked Driver are grouped by the text "Surname Name" instead, so
			// matching names merge; for example, two logs with surname A and name B both land
			// under "A B".
			var logsWithoutDriver = source.Where(x => x.Driver == null).ToList();
			if(!logsWithoutDriver.Any())
				return groups;

			groups.AddRange(logsWithoutDriver.GroupBy(l => l.DriverSurname + " " + l.DriverName)
				.Select(x => new Grouping<string, ActiveDriverLog>(x.Key, x.ToList())));

			// Re-sorting merges both kinds of group into one name order; with no such logs, the
			// driver groups are returned in the FullName order built above.
			return groups.OrderBy(x => x.Key).ToList();
		}
	}
}
