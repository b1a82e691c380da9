/*
 * Stores named string values as recent entries: a value is read back by its name, and an update
 * inserts the entry or overwrites it through the unit of work.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
namespace ObvoRa.DataModel.Storage
{
	public class RecentEntryStorage : IRecentEntryStorage
{
	private IUnitOfWork _unitOfWork;

	public RecentEntryStorage(IUnitOfWork unitOfWork)
	{
		if (unitOfWork == null)
		{
			throw new Exception("UnitOfWork nie może być nullem");
		}
		_unitOfWork = unitOfWork;
	}

	public string GetValue(string entryName)
	{
		// Returns null when no entry has that name; if several entries match, the first one found
		// is used.
		var recentEntry = _unitOfWork.RecentEntries.Find(entry => entry.Name == entryName).FirstOrDefault();

		if (recentEntry == null)
		{
			return null;
		}

		return recentEntry.Value;
	}

	public void UpdateEntry(string entryName, string value)
		{
			var recentEntry = _unitOfWork.RecentEntries.Find(entry => entry.Name == entryName).FirstOrDefault();

			// Changes are only registered with the unit of work and are not committed here.
			if (recentEntry == null)
			{
				var entity = new DataAccess.Entities.RecentEntryEntity
				{
					Name = entryName,
					Value = value
				};

				_unitOfWork.RecentEntries.Add(entity);
			}
			else
			{
				recentEntry.Value = value;
				_unitOfWork.RecentEntries.Update(recentEntry);
			}
		}
}
}
