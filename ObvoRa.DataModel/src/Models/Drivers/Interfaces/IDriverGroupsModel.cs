/*
 * Declares how driver groups are read, either all groups or one driver's groups, and how a group
 * selection is saved, with or without a driver.
 */
using ObvoRa.DataModel.Containers.Driver;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces
{
    public interface IDriverGroupsModel
    {
        IList<DriversGroup> GetAllGroups();

        IList<DriversGroup> GetDriverGroups(Driver driver);

        void UpdateGroups(IList<DriversGroup> selectedGroups);

        void UpdateGroups(Driver driver, IList<DriversGroup> selectedGroups);
    }
}
