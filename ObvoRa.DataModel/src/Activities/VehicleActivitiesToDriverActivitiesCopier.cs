/*
 * Reassigns a vehicle's driver-slot activities and out-of-scope periods in a date range to a
 * chosen driver. CopyActivitiesToDriver resets two fields that the helpers share: a dictionary of
 * each affected driver's full activity list, seeded with the destination driver's, and a list of
 * new out-of-scope records. Each copied activity loses its vehicle link in the previous card
 * holder's list and is added to the destination driver's list. SaveModifiedDrivers then merges,
 * writes and re-evaluates violations for every driver in the dictionary. After that the vehicle
 * records are relinked and the unit of work is committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using static ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Activities;

namespace ObvoRa.DataModel.Activities
{
  public class VehicleActivitiesToDriverActivitiesCopier
  {
    private readonly IUnitOfWorkFactory _unitOfWorkFactory;
    private readonly IActivitiesLoader _activitiesLoader;

    private readonly Vehicle _vehicle;
    private readonly IViolationUpdater _violationUpdater;

    /// <summary>
    /// Holds every driver touched in the current call, each with its whole loaded activity list. A
    /// previous driver is loaded again unless it compares equal to a key already present.
    /// </summary>
    private Dictionary<Driver, List<DriverActivity>> _modifiedDriverActivities;
    private List<OutOfScope> _modifiedDriverOutOfScope;

    public VehicleActivitiesToDriverActivitiesCopier(
    Vehicle vehicle,
    IUnitOfWorkFactory unitOfWorkFactory,
    IActivitiesLoader activitiesLoader,
    IViolationUpdater violationUpdater)
    {
      _unitOfWorkFactory = unitOfWorkFactory;
      _activitiesLoader = activitiesLoader;
      _violationUpdater = violationUpdater;
      _vehicle = vehicle;
    }

    public bool CopyActivitiesToDriver(DateTime startDate,
                                       DateTime endDate,
                                       Driver destinationDriver)
    {
      _modifiedDriverOutOfScope = new List<OutOfScope>();
      _modifiedDriverActivities = new Dictionary<Driver, List<DriverActivity>>();
      // The destination entry must exist before copying, because MoveActivityToNewDriver indexes
      // it directly.
      _modifiedDriverActivities[destinationDriver] = _activitiesLoader.LoadAllDriverActivities(destinationDriver, true);

      using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
      {
        // Load and copy DriverActivities
        VehicleActivityStorage vehicleActivitiesStorage = new VehicleActivityStorage(unitOfWork);
        ICollection<VehicleSourceDriverActivity> activities = vehicleActivitiesStorage.LoadActivities(_vehicle,
                                                                                                      startDate.ConvertToUniversalTime(),
                                                                                                      endDate.ConvertToUniversalTime());
        // With no vehicle activities in the range, nothing is written or committed, and
        // out-of-scope periods are not copied either.
        if (activities.Count == 0)
        {
          return false;
        }

        // Load and copy OutOfScopes
        VehicleOutOfScopeStorage vehicleOutOfScopeStorage = new VehicleOutOfScopeStorage(unitOfWork);
        ICollection<VehicleSourceOutOfScope> outOfScopes = vehicleOutOfScopeStorage.Load(_vehicle, startDate.ConvertToUniversalTime(), endDate.ConvertToUniversalTime());

        var copiedActivities = CopyActivities(destinationDriver, activities.ToList());
        var copiedOutOfScopes = CopyOutOfScope(destinationDriver, outOfScopes.ToList());

        // Driver-side lists and out-of-scope records are saved first; only afterwards are the
        // vehicle-side records pointed at the destination driver.
        this.SaveModifiedDrivers(destinationDriver);
        vehicleActivitiesStorage.UpdateDriver(copiedActivities.ToList(), destinationDriver);
        vehicleOutOfScopeStorage.UpdateDriver(copiedOutOfScopes, destinationDriver);

        unitOfWork.Commit();

        return true;
      }
    }

    /// <summary>
    /// Only driver-slot activities are moved and returned; activities in any other slot stay as
    /// they are.
    /// </summary>
    private List<VehicleSourceDriverActivity> CopyActivities(Driver destinationDriver,
      List<VehicleSourceDriverActivity> activitiesToCopy)
    {
      var copiedActivities = new List<VehicleSourceDriverActivity>();
      foreach (var activity in activitiesToCopy)
      {
        if (activity.Slot == TachoSlot.Driver)
        {
          copiedActivities.Add(activity);
          this.RemoveActivityFromPreviousDriver(activity);
          this.MoveActivityToNewDriver(destinationDriver, activity);
        }
      }

      return copiedActivities;
    }

    private List<VehicleSourceOutOfScope> CopyOutOfScope(Driver destinationDriver,
      List<VehicleSourceOutOfScope> outOfScopes)
    {
      var copiedOutOfScopes = new List<VehicleSourceOutOfScope>();
      foreach (var outOfScope in outOfScopes)
      {
        // Skips periods already linked to the destination driver's card and periods of zero
        // length.
        if (!destinationDriver.IsTheSame(outOfScope.DriverCardNumber) && outOfScope.Duration != TimeSpan.Zero)
        {
          // Becomes a user-modified out-of-scope record for the destination driver; it is saved
          // later in SaveModifiedDrivers.
          _modifiedDriverOutOfScope.Add(new OutOfScope
          {
            StartTime = outOfScope.StartTime,
            EndTime = outOfScope.EndTime,
            DriverId = destinationDriver.DriverId.Value,
            IsModifiedByUser = true
          });

          outOfScope.SetRelatedDriver(destinationDriver.CardNumber,
            destinationDriver.LastValidDriverCard != null ? destinationDriver.LastValidDriverCard.DriverCardId : 0);
          copiedOutOfScopes.Add(outOfScope);
        }
      }

      return copiedOutOfScopes;
    }

    private void RemoveActivityFromPreviousDriver(VehicleSourceDriverActivity activity)
    {
      // A card id of 0 means the record is linked to no driver card, so there is no previous
      // driver to update.
      if (activity.DriverCardId == 0)
      {
        return;
      }

      using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
      {
        DriverStorage driverStorage = new DriverStorage(unitOfWork);

        Driver previousDriver =
          driverStorage.Load(new List<DriverCardNumber>() { activity.DriverCardNumber });
        if (previousDriver == null)
        {
          return;
        }

        if (!_modifiedDriverActivities.ContainsKey(previousDriver))
        {
          _modifiedDriverActivities[previousDriver] =
            _activitiesLoader.LoadAllDriverActivities(previousDriver, true);
        }

        // Finds the previous driver's first activity starting at or after this start; -1 means
        // there is none. The entry is only unlinked when it carries the same vehicle
        // identification. It stays in the previous driver's list, just without its vehicle link.
        int index =
          _modifiedDriverActivities[previousDriver].SortedListGetFirstGreatOrEqualStartTimeBased(activity.StartTime);
        if (index == -1)
        {
          return;
        }

        if (_modifiedDriverActivities[previousDriver][index].VehicleIdentificationId ==
            activity.VehicleIdentificationId)
        {
          _modifiedDriverActivities[previousDriver][index].SetRelatedVehicleIdentification(null, 0);
        }
      }
    }

    private void MoveActivityToNewDriver(Driver driver,
      VehicleSourceDriverActivity activity)
    {
      // Points the vehicle record at the destination driver's card, using 0 as the card id when
      // the driver has no last valid card.
      activity.SetRelatedDriver(driver.CardNumber,
        driver.LastValidDriverCard != null ? driver.LastValidDriverCard.DriverCardId : 0);

      // The driver-side copy is marked user-modified and sourced from the vehicle; CopyContent
      // fills in the rest from the vehicle record.
      DriverActivity coppiedActivity = new DriverActivity
      {
        StartTime = activity.StartTime,
        EndTime = activity.EndTime,
        IsModifiedByUser = true,
        Source = DriverActivity.SourceType.FromVehicle
      };
      coppiedActivity.CopyContent(activity, true);

      // The modifier works on the list held in the dictionary, so the new activity stays in memory
      // until SaveModifiedDrivers runs.
      DriverActivityCollectionModifier modifier =
        new DriverActivityCollectionModifier(_modifiedDriverActivities[driver]);
      modifier.AddNewActivity(coppiedActivity);
    }

    private void SaveModifiedDrivers(Driver destinationDriver)
    {
      using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
      {
        
          UserModifiedOutOfScopeStorage outOfScopesStorage =
            new UserModifiedOutOfScopeStorage(unitOfWork, destinationDriver);
          // Every collected out-of-scope record is stored for the destination driver.
          outOfScopesStorage.AddRange(_modifiedDriverOutOfScope);

          foreach (var item in _modifiedDriverActivities)
          {
            UserModifiedDriverActivityStorage driverActivityStorage =
              new UserModifiedDriverActivityStorage(unitOfWork, item.Key);
            DriverActivitiesWriter driverActivitiesWriter =
              new DriverActivitiesWriter(item.Key, driverActivityStorage);
            OverlappingActivityMerge activityMerge = new OverlappingActivityMerge();

            // Overlapping activities are merged first, then zero-length results are dropped before
            // the list is saved.
            List<DriverActivity> finalActivities =
              activityMerge.Merge(item.Value).Where(x => x.StartTime != x.EndTime).ToList();
            driverActivitiesWriter.SaveActivitiesChanges(finalActivities);
            unitOfWork.StoreInMemoryChanges();

            // Violations are recomputed for each driver in the dictionary, previous drivers
            // included, after that driver's changes are stored.
            _violationUpdater.Update(item.Key, true, true, unitOfWork);
          }

        
      }
    }
  }
}
