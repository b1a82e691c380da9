/*
 * Gathers every stored data set a driver model needs in one read pass: Load opens a single unit of
 * work for the current thread, switches off tracking and hands that unit of work to five private
 * helpers. Each helper builds its own storage object over the shared unit of work and returns a
 * list, so all results are materialised before the unit of work is disposed. The loaded lists go
 * into one DriverModelLoadedData object. Chart activities are merged before they are returned, and
 * stored places are combined with user-modified ones and sorted by start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivityModel;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Models.Activities;

namespace ObvoRa.DataModel.Activities
{
  public class DriverActivityLoader : IDriverActivityLoader
  {
    public DriverModelLoadedData Load(Driver driver, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
    {
      DriverModelLoadedData loadedData = new DriverModelLoadedData();

      // The no-tracking setting is disposed first and the connection second, so both last exactly
      // as long as the five reads.
      using (IUnitOfWork unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
      using (unitOfWork.SetNoTracking())
      {
        // The helpers share no state beyond the unit of work, so their order here does not affect
        // the result.
        loadedData.UserModifiedActivities = GetUserModifiedDriverActivies(unitOfWork, driver);
        loadedData.TachographChartActivities = GetTachographChartActivies(unitOfWork, driver);
        loadedData.OutOfScopes = GetDriverOutOfScopes(unitOfWork, driver);
        loadedData.UserModifiedOutOfScopes = GetUserModifiedOutOfScopes(unitOfWork, driver);
        loadedData.Places = GetDriverPlaces(unitOfWork, driver);
      }

      return loadedData;
    }


    private List<DriverActivity> GetUserModifiedDriverActivies(IUnitOfWork unitOfWork, Driver driver)
    {
      var fileStorage = new UserModifiedDriverActivityStorage(unitOfWork, driver);
      return fileStorage.LoadUserModifiedEvents().ToList();
    }

    private List<DriverActivity> GetTachographChartActivies(IUnitOfWork unitOfWork, Driver driver)
    {
      var fileStorage = new TachographChartActivityStorage(unitOfWork, driver);
      List<DriverActivity> chartActivities = fileStorage.LoadTachographChartActivities();
      OverlappingActivityMerge activityFormatter = new OverlappingActivityMerge();
      // Chart activities may overlap, so they are merged before use.
      return activityFormatter.Merge(chartActivities);
    }

    private List<OutOfScope> GetDriverOutOfScopes(IUnitOfWork unitOfWork, Driver driver)
    {
      var fileStorage = new OutOfScopeStorage(unitOfWork, driver);
      return fileStorage.LoadOutOfScopes().ToList();
    }

    private List<OutOfScope> GetUserModifiedOutOfScopes(IUnitOfWork unitOfWork, Driver driver)
    {
      var fileStorage = new UserModifiedOutOfScopeStorage(unitOfWork, driver);
      return fileStorage.LoadUserModifiedEvents().ToList();
    }

    private List<DriverPlace> GetDriverPlaces(IUnitOfWork unitOfWork, Driver driver)
    {
      var placesStorage = new DriverPlacesStorage(unitOfWork);
      var userModifiedPlaceStorage = new UserModifiedDriverPlaceStorage(unitOfWork, driver);

      IEnumerable<DriverPlace> places = placesStorage.LoadAll(driver);
      // DateTime.MinValue to DateTime.MaxValue loads user-modified places across the whole time
      // range.
      var userModifiedPlaces = userModifiedPlaceStorage.LoadUserModifiedEvents(new List<Driver>() { driver }, DateTime.MinValue, DateTime.MaxValue);
      // Union drops places that occur in both sources, as judged by DriverPlace equality.
      IEnumerable<DriverPlace> placeResult = places.ToList().Union(userModifiedPlaces);
      // OrderBy is a stable sort, so places with equal start times keep their union order, with
      // stored places ahead of user-modified ones.
      return placeResult.OrderBy(x => x.StartTime).ToList();
    }
  }
}
