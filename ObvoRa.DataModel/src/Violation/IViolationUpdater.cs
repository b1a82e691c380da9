/*
 * Updates a driver's violations within a given unit of work, with flags for activity change and
 * refresh.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Violation
{
    public interface IViolationUpdater
    {
        void Update(Driver driver, bool onActivitiesChanged, bool refreshActivities, IUnitOfWork unitOfWork);
    }
}
