/*
 * Loads all related activities of one driver, with no date range, and adds or updates a collection
 * of them for that driver.
 */
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriverActivityStorage
    {
        ICollection<RelatedDriverActivity> LoadActivities(Driver driver);

        void AddOrUpdate(Driver driver, ICollection<RelatedDriverActivity> driverActivities);
    }
}
