/*
 * Loads a driver's card activities for a date range by opening a thread-bound unit of work with
 * change tracking disabled and handing the query to DriverCardActivityStorage, which uses that
 * same unit of work. Both using scopes end when Load returns its list.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
    public class DriverCardActivitiesLoader : IDriverCardActivitiesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public DriverCardActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<DriverCardActivity> Load(Driver driver, DateTime startDate, DateTime endDate)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    var storage = new DriverCardActivityStorage(unitOfWork);
                    return storage.LoadDriverCardActivities(driver, startDate, endDate);
                }
            }
        }
    }
}
