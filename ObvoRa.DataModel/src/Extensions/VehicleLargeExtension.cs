/*
 * Merges two VehicleLarge records into the first, combines their vehicle identity data, trims a
 * record to entries starting at or after a given time, and tests whether a record lacks all
 * driver-related collections. Merge hands each collection pair to a dedicated merge helper, which
 * returns the merged elements and a changed flag, and ORs the flags into one result. The vehicle
 * merge fills a missing VIN and folds identifications together by registration number, picking one
 * value per field across every match. Merge changes and returns the first argument itself, and it
 * can add objects from the second one to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Extensions
{
  public static class VehicleLargeExtension
  {

    /// <summary>
    /// Result of Merge: VehicleLarge is the mutated first argument, and Changed is true when at
    /// least one collection merge reported a change.
    /// </summary>
    public class VehicleLargeMerged
    {
      public VehicleLarge VehicleLarge { get; set; }
      public bool Changed { get; set; }
    }

    public static VehicleLargeMerged Merge(this VehicleLarge first, VehicleLarge second)
    {
      // No copy is made, so a caller still holding first sees every assignment below; Changed
      // starts false and can only be switched on.
      var vehicleLargeMerged = new VehicleLargeMerged { VehicleLarge = first, Changed = false };
      // The vehicle identity merge runs first and has no flag, so changes it makes, such as a
      // filled VIN, never set Changed.
      vehicleLargeMerged.VehicleLarge.Vehicle = MergeVehicleInVehicleLarge(first.Vehicle, second.Vehicle);
      // Each block below reads only its own pair of collections, stores the merged elements on
      // first and ORs that helper's flag into Changed.
      var driverActivityMergedResult =
        VehicleActivityMerge.Merge(first.DriverActivities, second.DriverActivities);
      vehicleLargeMerged.VehicleLarge.DriverActivities = driverActivityMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || driverActivityMergedResult.IsObjectChangedAfterMerge;

      // Card activities, places, out-of-scope entries and GNSS records all go through the shared
      // NoChangeEventMerge helper; the remaining collections use their own type-specific helpers.
      var driverCardActivityMergedResult = NoChangeEventMerge.Merge(first.DriverCardActivities,
        second.DriverCardActivities);
      vehicleLargeMerged.VehicleLarge.DriverCardActivities = driverCardActivityMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || driverCardActivityMergedResult.IsObjectChangedAfterMerge;


      var driverPlacesMergedResult = NoChangeEventMerge.Merge(first.DriverPlaces, second.DriverPlaces);
      vehicleLargeMerged.VehicleLarge.DriverPlaces = driverPlacesMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || driverPlacesMergedResult.IsObjectChangedAfterMerge;


      var driverOutOfScopesMergedResult =
        NoChangeEventMerge.Merge(first.DriverOutOfScopes, second.DriverOutOfScopes);
      vehicleLargeMerged.VehicleLarge.DriverOutOfScopes = driverOutOfScopesMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || driverOutOfScopesMergedResult.IsObjectChangedAfterMerge;

      var driverCardInsertionWithdrawalMergedResult = DriverCardInsertionMerge.Merge(
        first.DriverCardInsertionWithdrawal, second.DriverCardInsertionWithdrawal);
      vehicleLargeMerged.VehicleLarge.DriverCardInsertionWithdrawal =
        driverCardInsertionWithdrawalMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed ||
                                   driverCardInsertionWithdrawalMergedResult.IsObjectChangedAfterMerge;

      var vehicleCalibrationMergeResult = VehicleCalibrationMerge.Merge(first.VehicleCalibrations,
        second.VehicleCalibrations);
      vehicleLargeMerged.VehicleLarge.VehicleCalibrations = vehicleCalibrationMergeResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed ||
                                   vehicleCalibrationMergeResult.IsObjectChangedAfterMerge;

      var eventsMergedResult = VehicleEventMerge.Merge(first.Events, second.Events);
      vehicleLargeMerged.VehicleLarge.Events = eventsMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || eventsMergedResult.IsObjectChangedAfterMerge;

      var faultsMergedResult = VehicleFaultMerge.Merge(first.Faults, second.Faults);
      vehicleLargeMerged.VehicleLarge.Faults = faultsMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || faultsMergedResult.IsObjectChangedAfterMerge;

      var locksMergedResult = VehicleLockMerge.Merge(first.VehicleLocks, second.VehicleLocks);
      vehicleLargeMerged.VehicleLarge.VehicleLocks = locksMergedResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || locksMergedResult.IsObjectChangedAfterMerge;

      var gnssPlaceRecordsResult =
        NoChangeEventMerge.Merge(first.GnssPlaceRecords, second.GnssPlaceRecords);
      vehicleLargeMerged.VehicleLarge.GnssPlaceRecords = gnssPlaceRecordsResult.MergedElements;
      vehicleLargeMerged.Changed = vehicleLargeMerged.Changed || gnssPlaceRecordsResult.IsObjectChangedAfterMerge;

      return vehicleLargeMerged;
    }

    /// <summary>
    /// The VIN from second is used only when first's is null; an empty string counts as set and is
    /// kept. first is changed and returned, so a null first throws here.
    /// </summary>
    public static Vehicle MergeVehicleInVehicleLarge(this Vehicle first, Vehicle second)
    {
      var vehicle = first;
      if (vehicle.VinNumber == null)
      {
        vehicle.VinNumber = second.VinNumber;
      }

      vehicle.VehicleIdentifications = MergeVehicleIdentifications(first.VehicleIdentifications, second.VehicleIdentifications);
      return vehicle;
    }

    /// <summary>
    /// Returns first's collection updated in place. When second is null, first is returned
    /// untouched, even if it is null. When first is null, a new collection is built from second's
    /// items. Example: first holds A and B and second holds A and C; the result is A (fields
    /// merged), B and C.
    /// </summary>
    private static System.Collections.ObjectModel.ObservableCollection<VehicleIdentification>
      MergeVehicleIdentifications(
        System.Collections.ObjectModel.ObservableCollection<VehicleIdentification> firstVehicleIdentifications,
        System.Collections.ObjectModel.ObservableCollection<VehicleIdentification> secondVehicleIdentifications)
    {
      var mergedList = firstVehicleIdentifications;

      if (secondVehicleIdentifications != null)
      {
        if (mergedList == null)
          mergedList = new System.Collections.ObjectModel.ObservableCollection<VehicleIdentification>();

        foreach (var vehicleIdentification in secondVehicleIdentifications)
        {
          // Equals is called on the incoming item's RegistrationNumber, so a null
          // RegistrationNumber there throws. Several existing entries can match, and each of them
          // is given the same merged values.
          var identicalVehicleIdentifications = mergedList
            .Where(i => vehicleIdentification.RegistrationNumber.Equals(i.RegistrationNumber)).ToList();

          if (identicalVehicleIdentifications.Any())
          {
            var maxEquipmentCurrentDateTime =
              GetMaxEquipmentCurrentDateTime(identicalVehicleIdentifications, vehicleIdentification);
            // A null result means no entry in the group had this field set, so existing values
            // stay as they are; the same holds for each field below.
            if (maxEquipmentCurrentDateTime != null)
              identicalVehicleIdentifications.ForEach(
                i => i.EquipmentCurrentDateTime = maxEquipmentCurrentDateTime);


            var maxCalibrationDate = GetMaxCalibrationDate(identicalVehicleIdentifications, vehicleIdentification);
            if (maxCalibrationDate != null)
              identicalVehicleIdentifications.ForEach(
                i => i.CalibrationDate = maxCalibrationDate);


            var maxNextCalibrationDate =
              GetMaxNextCalibrationDate(identicalVehicleIdentifications, vehicleIdentification);
            if (maxNextCalibrationDate != null)
              identicalVehicleIdentifications.ForEach(
                i => i.NextCalibrationDate = maxNextCalibrationDate);


            var maxPreviousDownloadDate =
              GetMaxPreviousDownloadDate(identicalVehicleIdentifications, vehicleIdentification);
            if (maxPreviousDownloadDate != null)
              identicalVehicleIdentifications.ForEach(
                i => i.PreviousDownloadDate = maxPreviousDownloadDate);


            // Despite the variable's name, the alias chosen is the one that sorts first under the
            // default string ordering.
            var maxAliasOfRegistrationNumber =
              GetAliasOfRegistrationNumber(identicalVehicleIdentifications, vehicleIdentification);
            if (maxAliasOfRegistrationNumber != null)
            {
              identicalVehicleIdentifications.ForEach(
                i => i.RegistrationNumber.AliasOfRegistrationNumber = maxAliasOfRegistrationNumber);
            }

            // Manufacturer and generation take the first non-empty value in list order. Existing
            // entries come before the incoming item, so an existing value wins over second's.
            var maxTachographManufacturer =
              GetTachographManufacturer(identicalVehicleIdentifications, vehicleIdentification);
            if (maxTachographManufacturer != null)
              identicalVehicleIdentifications.ForEach(
                i => i.TachographManufacturer = maxTachographManufacturer);


            var maxTachographGeneration =
              GetTachographGeneration(identicalVehicleIdentifications, vehicleIdentification);
            if (maxTachographGeneration != null)
              identicalVehicleIdentifications.ForEach(
                i => i.TachographGeneration = maxTachographGeneration);
          }
          else
          {
            // An unmatched item is added by reference, so it is then shared between the merged
            // collection and second's collection.
            mergedList.Add(vehicleIdentification);
          }
        }
      }

      return mergedList;
    }

    /// <summary>
    /// Each date helper copies the matching entries, appends the incoming item, drops nulls and
    /// takes the latest date. Example: existing dates March and null, incoming date May of the same
    /// year; the result is May. With no dates at all it returns null.
    /// </summary>
    private static DateTime? GetMaxEquipmentCurrentDateTime(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      var equipmentCurrentDateTimes = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      }.Where(i => i.EquipmentCurrentDateTime != null);
      var equipmentCurrentDateTime =
        equipmentCurrentDateTimes.OrderByDescending(i => i.EquipmentCurrentDateTime).FirstOrDefault();

      if (equipmentCurrentDateTime != null) return equipmentCurrentDateTime.EquipmentCurrentDateTime;

      return null;
    }

    private static DateTime? GetMaxCalibrationDate(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      var calibrationDates = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      }.Where(i => i.CalibrationDate != null);
      var calibrationDate =
        calibrationDates.OrderByDescending(i => i.CalibrationDate).FirstOrDefault();

      if (calibrationDate != null) return calibrationDate.CalibrationDate;

      return null;
    }

    private static DateTime? GetMaxNextCalibrationDate(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      // A next calibration date counts only when a calibration date is also set and the next date
      // is at most 25 months after it. A next date 24 months on qualifies; one 26 months on is
      // dropped. If every entry is dropped, null is returned and the existing values are kept.
      var nextCalibrationDates = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      }
        .Where(i => i.NextCalibrationDate != null && i.CalibrationDate != null &&
                    i.CalibrationDate.Value.AddMonths(25) >= i.NextCalibrationDate);
      var maxNextCalibrationDate =
        nextCalibrationDates.OrderByDescending(i => i.NextCalibrationDate).FirstOrDefault();

      if (maxNextCalibrationDate != null) return maxNextCalibrationDate.NextCalibrationDate;

      return null;
    }

    private static DateTime? GetMaxPreviousDownloadDate(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      var downloadDates = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      }.Where(i => i.PreviousDownloadDate != null);
      var downloadDate = downloadDates.OrderByDescending(i => i.PreviousDownloadDate).FirstOrDefault();

      if (downloadDate != null) return downloadDate.PreviousDownloadDate;

      return null;
    }

    /// <summary>
    /// Only entries whose alias is flagged as set are considered, and the alias that sorts lowest
    /// is returned.
    /// </summary>
    private static string GetAliasOfRegistrationNumber(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      var aliasOfRegistrationNumbers = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      }.Where(i => i.RegistrationNumber.IsAliasOfRegistrationNumberSet);
      var registrationNumber =
        aliasOfRegistrationNumbers.OrderBy(i => i.RegistrationNumber.AliasOfRegistrationNumber).FirstOrDefault();

      if (registrationNumber != null) return registrationNumber.RegistrationNumber.AliasOfRegistrationNumber;

      return null;
    }

    private static string GetTachographManufacturer(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      // No filter is applied here; empty or null values are skipped by the FirstOrDefault
      // predicate instead.
      var tachographManufacturers = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      };
      var tachographManufacturer =
        tachographManufacturers.FirstOrDefault(i => !string.IsNullOrEmpty(i.TachographManufacturer));

      if (tachographManufacturer != null) return tachographManufacturer.TachographManufacturer;
      return null;
    }

    private static string GetTachographGeneration(List<VehicleIdentification> identicalVehicleIdentifications,
      VehicleIdentification vehicleIdentification)
    {
      // Same selection as the manufacturer: the first non-empty generation in list order, with
      // existing entries ahead of the incoming item.
      var tachographGenerations = new List<VehicleIdentification>(identicalVehicleIdentifications)
      {
        vehicleIdentification
      };
      var tachographGeneration =
        tachographGenerations.FirstOrDefault(i => !string.IsNullOrEmpty(i.TachographGeneration));

      if (tachographGeneration != null) return tachographGeneration.TachographGeneration;
      return null;
    }

    /// <summary>
    /// Builds a new VehicleLarge rather than changing the input. The six time-based collections
    /// keep only records whose start time is at or after since. Locks, events and faults are copied
    /// in full whatever their dates. VehicleCalibrations is not set on the result, and a null
    /// collection stays unset.
    /// </summary>
    public static VehicleLarge CutToDate(this VehicleLarge vehicleLarge, DateTime since)
    {
      // The Vehicle object is shared with the source, not copied.
      var cutVehicleLarge = new VehicleLarge { Vehicle = vehicleLarge.Vehicle };

      // Driver activities are sorted by StartTime before selection; every other collection is
      // passed in its stored order.
      if (vehicleLarge.DriverActivities != null)
        cutVehicleLarge.DriverActivities =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<VehicleSourceDriverActivity>(
            vehicleLarge.DriverActivities.OrderBy(x => x.StartTime).ToList(), since);

      if (vehicleLarge.DriverCardActivities != null)
        cutVehicleLarge.DriverCardActivities =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<VehicleSourceCardActivity>(
            vehicleLarge.DriverCardActivities, since);

      if (vehicleLarge.DriverPlaces != null)
        cutVehicleLarge.DriverPlaces =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<VehicleSourcePlace>(
            vehicleLarge.DriverPlaces, since);

      if (vehicleLarge.DriverOutOfScopes != null)
        cutVehicleLarge.DriverOutOfScopes =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<VehicleSourceOutOfScope>(
            vehicleLarge.DriverOutOfScopes, since);

      if (vehicleLarge.DriverCardInsertionWithdrawal != null)
        cutVehicleLarge.DriverCardInsertionWithdrawal =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<DriverCardInsertionWithdrawal>(
            vehicleLarge.DriverCardInsertionWithdrawal, since);

      if (vehicleLarge.GnssPlaceRecords != null)
        cutVehicleLarge.GnssPlaceRecords =
          BaseEventSelectorExtension.SortedListGetEventsGreatOrEqualStartTimeBased<VehicleSourceGnssPlaceRecord>(
            vehicleLarge.GnssPlaceRecords, since);

      // ToList gives a new list that holds the same element objects, with no date filter.
      if (vehicleLarge.VehicleLocks != null)
        cutVehicleLarge.VehicleLocks = vehicleLarge.VehicleLocks.ToList();

      if (vehicleLarge.Events != null)
        cutVehicleLarge.Events = vehicleLarge.Events.ToList();

      if (vehicleLarge.Faults != null)
        cutVehicleLarge.Faults = vehicleLarge.Faults.ToList();

      return cutVehicleLarge;
    }

    /// <summary>
    /// True only when all five driver-related collections are null. An empty list counts as
    /// present, and events, faults, locks, calibrations and GNSS records are not checked.
    /// </summary>
    public static bool IsShadow(this VehicleLarge vehicleLarge)
    {
      return vehicleLarge.DriverActivities == null &&
             vehicleLarge.DriverPlaces == null &&
             vehicleLarge.DriverCardActivities == null &&
             vehicleLarge.DriverOutOfScopes == null &&
             vehicleLarge.DriverCardInsertionWithdrawal == null;
    }
  }
}
