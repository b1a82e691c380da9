/*
 * Loads each driver's violations and events through an IViolationRetriever resolved from the Unity
 * container, and assembles a complete driver dump. The multi-driver LoadViolationCalculation does
 * the main work. It groups the retrieved violations by driver id and builds Violation containers
 * with combined charges and localized type names. It pairs them with that driver's events, then
 * adds an events-only entry for every remaining driver. The single-driver overload and
 * GetDriverDump both route through it. GetDriverDump opens a unit of work and confirms the driver
 * exists in storage before combining violations, events, GPS records and card activities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.ValueConverters;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Helpers
{
   public class DriverDataHelper
   {
      public static ViolationsEvents LoadViolationCalculation(Driver driver, DateTime startTime, DateTime endTime, IConfirmedViolationModel confirmedViolationModel    , bool onlyViolations = false   )
      {
         // Indexing the result by the driver cannot miss, because the multi-driver method's second
         // loop adds an entry for each input driver that had no violations.
         return LoadViolationCalculation( new List< Driver >() {driver}, startTime, endTime, confirmedViolationModel, onlyViolations )[ driver ];
      }

      public static IList<DriverBaseEvent> LoadEvents(Driver driver, DateTime startTime, DateTime endTime)
      {
         // The retriever is resolved from the container on every call rather than cached.
         IViolationRetriever violationRetriever = UnityContainerHelper.ResolveType< IViolationRetriever >();
         return violationRetriever.LoadEvents(new List<Driver>{driver}, startTime, endTime);
      }

      public static
         Dictionary< Driver, ViolationsEvents > LoadViolationCalculation( List< Driver > drivers, DateTime startTime, DateTime endTime, IConfirmedViolationModel confirmedViolationModel
            , bool onlyViolations = false   )
      {
         IViolationRetriever violationRetriever = UnityContainerHelper.ResolveType< IViolationRetriever >();
         // One retriever call covers all drivers at once, and the per-driver split happens below.
         ViolationCalculation violationCalculation = violationRetriever.LoadCalculation( drivers, startTime, endTime, onlyViolations );

         ViolationItemTypeToTextConverter violationNameConverter = new ViolationItemTypeToTextConverter();

         Dictionary< Driver, ViolationsEvents> driversViolationsEvents = new Dictionary< Driver, ViolationsEvents >();
         foreach (IGrouping< int, DriverViolation > driverViolationsGroup in violationCalculation.Violations.GroupBy( v => v.DriverId ))
         {
            int driverId = driverViolationsGroup.Key;
            List<DriverViolation> driverViolations = driverViolationsGroup.ToList();
            // First throws InvalidOperationException if a violation carries a driver id that
            // matches none of the input drivers.
            Driver driver = drivers.First( d => d.DriverId.Value == driverId );
            // The charges reported include the ignored parts: a DriverCharge of 10 with an
            // IgnoredDriverCharge of 5 shows as 15. The name is built surname first, and the type
            // text comes from the converter using the resource culture.
            List< Containers.DriverViolation.Violation > violations = driverViolations.Select( v => new Containers.DriverViolation.Violation( confirmedViolationModel, driver )
            {
               ViolationId = v.Id,
               Driver = driver,
               DriverName = $"{driver.Surname} {driver.Name}",
               ViolationData = v.Violation,
               ViolationType = v.Type,
               IgnoreViolationCharge = v.IgnoreViolationCharge,
               DriverCharge = v.DriverCharge + v.IgnoredDriverCharge,
               CompanyCharge = v.CompanyCharge + v.IgnoredCompanyCharge,
               ViolationWeight = v.Weight,
               ChargeSymbol = v.ChargeSymbol,
               ViolationTypeName =  violationNameConverter.Convert( v.Violation, null, null, Localization.Properties.Resources.Culture ).ToString()
            } ).ToList();
            // Events are filtered to the same driver id, and a null event list from the
            // calculation becomes an empty list.
            driversViolationsEvents.Add( driver, new ViolationsEvents( 
               violations
               , violationCalculation.Events != null ? violationCalculation.Events.Where( e => e.DriverId == driverId ).ToList() : new List< DriverBaseEvent >() ) );
         }

         // Drivers without violations still get an entry holding only their events, so callers can
         // index the result by any requested driver.
         foreach (Driver driver in drivers)
         {
            if( !driversViolationsEvents.ContainsKey( driver ) )
               driversViolationsEvents[ driver ] = new ViolationsEvents()
               {
                  Events = violationCalculation.Events != null ? violationCalculation.Events.Where( e => e.DriverId == driver.DriverId.Value ).ToList() : new List< DriverBaseEvent >()
               };
         }

         return driversViolationsEvents;
      }

      public static DriverDump GetDriverDump( Driver driver, DateTime startDate, DateTime endDate, IUnitOfWorkFactory unitOfWorkFactory, IConfirmedViolationModel confirmedViolationModel)
      {
         IDriverCardActivitiesLoader driverCardActivitiesLoader = UnityContainerHelper.ResolveType< IDriverCardActivitiesLoader >();
         IDriverGpsCoordinateActivitiesLoader driverGpsCoordinateActivitiesLoader = UnityContainerHelper.ResolveType< IDriverGpsCoordinateActivitiesLoader >();
         using (IUnitOfWork unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread( true ))
         {
            DriverStorage driverStorage = new DriverStorage( unitOfWork );
            Driver driverBasics = driverStorage.Load( driver.DriverId.Value );
            // When storage has no record, the dump returns the caller's driver object with empty
            // lists, and none of the loaders run.
            if (driverBasics == null)
            {
               return new DriverDump()
               {
                  CardActivities = new List< DriverCardActivity >(),
                  DriverBasics = driver,
                  Violations = new List< IDriverViolation >(),
                  Events = new List< BaseEvent >(),
                  GnssPlaceRecords = new List< GpsCoordinateActivity >()
               };
            }
           
            // The loaders receive the caller's driver, while DriverBasics below uses the freshly
            // loaded storage record.
            ViolationsEvents violationsEvents = LoadViolationCalculation( driver, startDate, endDate, confirmedViolationModel );
            List< GpsCoordinateActivity > gpsRescords = driverGpsCoordinateActivitiesLoader.Load( driver, startDate, endDate );
            List< DriverCardActivity > cardActivitiesData = driverCardActivitiesLoader.Load( driver, startDate, endDate );
            // Violations and Events are deferred LINQ projections over the loaded lists, evaluated
            // each time they are enumerated.
            DriverDump driverDump = new DriverDump()
            {
               CardActivities = cardActivitiesData,
               DriverBasics = driverBasics,
               Violations = violationsEvents.Violations.Select( e => e.ViolationData ),
               Events = violationsEvents.Events.Select( e => e.Event ),
               GnssPlaceRecords = gpsRescords
            };
            return driverDump;
         }
      }

   }
}
