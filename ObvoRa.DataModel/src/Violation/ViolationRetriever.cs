/*
 * Loads driver violations, events and aggregated charges for a set of drivers over a date range.
 * ViolationRetriever opens a fresh unit of work per call through the injected factory and passes
 * it to a ViolationStorage or EventStorage. The unit of work is disposed when the call returns, so
 * no connection state carries over between calls. The small container classes carry the results:
 * per-driver charge amounts, and a pair of violation and event lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Violation
{
    /// <summary>
    /// Pairs a driver with its charge amounts, as returned by
    /// ViolationStorage.LoadAggregatedViolationCalculation.
    /// </summary>
    public class DriverAggregatedViolationCalculation
    {
        public Containers.Driver.Driver Driver { get; set; }
        public AggregatedViolationCalculation Calculation { get; set; }
    }

    /// <summary>
    /// Holds a driver charge and a company charge as decimals, set through the constructor and
    /// still writable afterwards.
    /// </summary>
    public class AggregatedViolationCalculation
    {
        public decimal DriverCharge { get; set; }
        public decimal CompanyCharge { get; set; }

        public AggregatedViolationCalculation(decimal driverCharge, decimal companyCharge)
        {
            this.DriverCharge = driverCharge;
            this.CompanyCharge = companyCharge;
        }
    }

    /// <summary>
    /// Result of LoadCalculation; Events is an empty list, not null, when only violations were
    /// requested.
    /// </summary>
    public class ViolationCalculation
    {
        public List<DriverViolation> Violations { get; set; }
        public List<Extensions.DriverBaseEvent> Events { get; set; }

        public ViolationCalculation(List<DriverViolation> violations, List<Extensions.DriverBaseEvent> events)
        {
            this.Violations = violations;
            this.Events = events;
        }
    }

    public class ViolationRetriever : IViolationRetriever
    {
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        public ViolationRetriever(IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Delegates entirely to ViolationStorage inside its own unit of work and passes the
        /// returned list through unchanged.
        /// </summary>
        public List<DriverAggregatedViolationCalculation> LoadAggregatedCalculation(List<int> driverIds, DateTime startDate, DateTime endDate)
        {
            using (var unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var violationStorage = new ViolationStorage(unitOfWork);
                return violationStorage.LoadAggregatedViolationCalculation(driverIds, startDate, endDate);
            }
        }

        /// <summary>
        /// Loads violations and, unless onlyViolations is set, events for the same drivers and
        /// dates. Both loads go through one unit of work, so they share a connection.
        /// </summary>
        public ViolationCalculation LoadCalculation(List<Containers.Driver.Driver> drivers, DateTime startDate, DateTime endDate, bool onlyViolations = false)
        {
            // Captured before the unit of work opens, so the elapsed time printed later covers
            // opening the connection and both loads.
            DateTime Start = DateTime.Now;

            using (var unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var violationStorage = new ViolationStorage(unitOfWork);
                var violations = violationStorage.LoadViolations(drivers, startDate, endDate);

                // This early return skips the event load and the timing output. The violations are
                // still copied into a list while the unit of work is open.
                if (onlyViolations)
                {
                    return new ViolationCalculation(violations.ToList(), new List<Extensions.DriverBaseEvent>());
                }

                var eventStorage = new EventStorage(unitOfWork);
                var events = eventStorage.LoadEvents(drivers, startDate, endDate);

                // Elapsed seconds written to the console. For example, a call that starts at
                // 10:00:00.0 and reaches this line at 10:00:02.5 prints 2.5.
                var difference = (DateTime.Now - Start).TotalSeconds;
                Console.WriteLine("Pobieranie naruszen: " + difference);

                return new ViolationCalculation(violations.ToList(), events.ToList());
            }
        }

        /// <summary>
        /// Event-only counterpart of LoadCalculation; ToList copies the storage result into a list
        /// before the unit of work is disposed.
        /// </summary>
        public List<Extensions.DriverBaseEvent> LoadEvents(List<Containers.Driver.Driver> drivers, DateTime startDate, DateTime endDate)
        {
            using (var unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var eventStorage = new EventStorage(unitOfWork);
                return eventStorage.LoadEvents(drivers, startDate, endDate).ToList();
            }
        }

        /// <summary>
        /// Events of the given types for one driver, with the period filtering left to
        /// EventStorage. The list is built before the unit of work is disposed.
        /// </summary>
        public List<Extensions.DriverBaseEvent> LoadEventsStartsInPeriod(Containers.Driver.Driver driver, List<EventType> types, DateTime periodStartDate, DateTime periodEndDate)
        {
            using (var unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var eventStorage = new EventStorage(unitOfWork);
                return eventStorage.LoadEventsStartsInPeriod(driver, types, periodStartDate, periodEndDate).ToList();
            }
        }

        /// <summary>
        /// Same as LoadEventsStartsInPeriod but with no period passed, so EventStorage receives
        /// only the driver and the types.
        /// </summary>
        public List<Extensions.DriverBaseEvent> LoadAllEvents(Containers.Driver.Driver driver, List<EventType> types)
        {
            using (var unitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var eventStorage = new EventStorage(unitOfWork);
                return eventStorage.LoadAllEvents(driver, types).ToList();
            }
        }
    }
}
