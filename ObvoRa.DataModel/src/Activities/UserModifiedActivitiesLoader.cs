/*
 * Loads one driver's user-modified activities for a time window, without merging or sorting them.
 * The driver goes into a one-element list for the storage query. ToList runs inside the using
 * block, so the results are materialized before the current thread's connection is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Activities
{
    public class UserModifiedActivitiesLoader : IUserModifiedActivitiesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public UserModifiedActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<DriverActivity> LoadUserModifiedActivitiesIntersectingPeriod(Driver driver,
            DateTime startTime, DateTime endTime)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var userModifiedDriverActivityStorage = new UserModifiedDriverActivityStorage(connection);

                return
                    userModifiedDriverActivityStorage.LoadUserModifiedEvents(new List<Driver> { driver }, startTime,
                        endTime).ToList();
            }
        }
    }
}
