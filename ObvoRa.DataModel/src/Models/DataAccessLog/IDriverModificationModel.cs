/*
 * Reports which DataModification flags apply to a modified driver.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.DataAccessLog
{
    public interface IDriverModificationModel
    {
        DataModification CheckModifications(Driver modifiedDriver);
    }
}
