/*
 * Rebuilds a driver's merged activity timeline and saves it. The sources are stored card
 * activities, tachograph chart activities, user-modified activities, out-of-scope periods and
 * driver places. Reading happens on one connection inside a SetNoTracking scope. Writing happens
 * on a second connection and ends with StoreInMemoryChanges. The list returned is the same one
 * that was passed to the save.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Activities
{
    public class MergedActivitiesSaver : IMergedActivitiesSaver
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IDriverActivityLoader _driverActivityLoader;

        public MergedActivitiesSaver(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            // The activity loader is created here rather than injected like the other
            // dependencies.
            _driverActivityLoader = new DriverActivityLoader();
        }

        public List<DriverActivity> SaveMergedActivities(Driver driver)
        {
            var mergedActivities = ReadDriverActivities(driver);
            SaveMergedActivities(driver, mergedActivities);

            return mergedActivities;
        }

        private List<DriverActivity> ReadDriverActivities(Driver driver)
        {
            // A driver with no cards yields an empty list, and that empty list is still passed on
            // to the save step.
            if (driver.DriverCards == null || driver.DriverCards.Any() == false)
            {
                return new List<DriverActivity>();
            }

            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            using (connection.SetNoTracking())
            {
                var unmtoredActivities = _driverActivityLoader.Load(driver, _unitOfWorkFactory, _modelCreator);

                var activityStorage = new DriverActivityStorage(connection);
                var activities = activityStorage.LoadActivities(driver).Cast<DriverActivity>().ToList();

                var outOfScopes = unmtoredActivities.UserModifiedOutOfScopes;
                var userActivities = unmtoredActivities.UserModifiedActivities;
                var tachographChartActivities = unmtoredActivities.TachographChartActivities;
                var driverPlaces = unmtoredActivities.Places;

                // The fix changes the DriverPlace objects in place, so the shifted places are the
                // ones later used when adding work on place changes.
                var fix = new DriverPlaceFix();
                fix.FixManualEntryDriverPlace(activities, driverPlaces);

                return PrepareDriverActivitiesData(activities, userActivities, outOfScopes, driverPlaces, tachographChartActivities);
            }
        }

        private List<DriverActivity> PrepareDriverActivitiesData(List<DriverActivity> activities,
            List<DriverActivity> userModifiedActivities, List<OutOfScope> userModifiedOutOfScopes,
            List<DriverPlace> driverPlaces, List<DriverActivity> tachographChartActivities)
        {
            var placeChangeAsWorkConfiguration = _modelCreator.Create<PlaceChangeAsWorkConfiguration, ConfigurationName>();
            var outOfScopeOneMinuteToleranceConfiguration = _modelCreator.Create<OutOfScopeOneMinuteToleranceConfiguration, ConfigurationName>();
            var driverActivityWorkOnPlaceModel =
                new DriverActivityWorkOnPlaceModel(placeChangeAsWorkConfiguration.Value);

            // Stored activities get a first infinite activity attached and their last infinite
            // activity limited before the chart and user activities are appended.
            activities =
                ActivityCollectionFormater.AttachFirstInfinitActivity(activities, DriverActivity.TachoSlot.Driver);
            activities = ActivityCollectionFormater.LimitLastInfinityActivity(activities);

            activities.AddRange(tachographChartActivities);
            activities.AddRange(userModifiedActivities);

            var sortedActivities = activities.OrderBy(returnActivity => returnActivity.StartTime)
                                             .ThenBy(returnActivity => returnActivity.EndTime)
                                             .ToList();

            // After sorting by start and then end, the combined list gets first and last infinite
            // activities attached again.
            sortedActivities =
                ActivityCollectionFormater.AttachFirstInfinitActivity(sortedActivities, DriverActivity.TachoSlot.Driver);
            sortedActivities = ActivityCollectionFormater.AttachLastInfinitActivity(sortedActivities);

            var merge = new OverlappingActivityMerge();
            // Overlaps are merged, and any activity whose start equals its end is dropped, so
            // zero-length entries never reach the place and out-of-scope steps.
            var mergedActivities = merge.Merge(sortedActivities).Where(x => x.StartTime != x.EndTime).ToList();

            // Work activities for place changes are added after merging and before out-of-scope
            // conditions are filled. The out-of-scope step uses the configured one-minute
            // tolerance value, and a final MergeSameTypes pass runs over the result.
            mergedActivities = driverActivityWorkOnPlaceModel.AddWorkActivityOnPlaceChange(mergedActivities, driverPlaces);

            mergedActivities = mergedActivities.FillDriverActiviesWithOutOfScopeDrivingCondition(userModifiedOutOfScopes, outOfScopeOneMinuteToleranceConfiguration.Value).MergeSameTypes().ToList();
            return mergedActivities;
        }

        private void SaveMergedActivities(Driver driver, List<DriverActivity> mergedActivities)
        {
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var mergedDriverActivityStorage = new MergedDriverActivityStorage(connection);
                mergedDriverActivityStorage.SaveChangedMergedActivities(driver, mergedActivities);

                // Changes made by SaveChangedMergedActivities are stored by this call before the
                // connection is disposed.
                connection.StoreInMemoryChanges();
            }
        }
    }
}
