/*
 * Loads a driver's tachograph chart activities for a time window and returns them after
 * OverlappingActivityMerge. The storage call takes a list holding only this driver. ToList
 * materializes the rows while the connection is open, and the merge result is returned from inside
 * the using block, so the connection is disposed only afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Activities
{
    public class TachographChartActivitiesLoader : ITachographChartActivitiesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TachographChartActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<DriverActivity> LoadTachographChartActivitiesIntersectingPeriod(Driver driver, DateTime startTime, DateTime endTime)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {

                var tachographChartActivityStorage = new TachographChartActivityStorage(connection);
                var activities = tachographChartActivityStorage.LoadTachographChartActivities(new List<Driver> { driver }, startTime, endTime).ToList();

                var merge = new OverlappingActivityMerge();

                return merge.Merge(activities);
            }
        }
    }
}
