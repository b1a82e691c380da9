/*
 * Loads violation data: aggregated calculations by driver id, full calculations for a list of
 * drivers optionally limited to violations, and driver events by date range, by event type
 * starting in a period, or all events of the given types.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Violation
{
    public interface IViolationRetriever
    {
        List<DriverAggregatedViolationCalculation> LoadAggregatedCalculation(List<int> driverIds, DateTime startDate, DateTime endDate);

        ViolationCalculation LoadCalculation(List<Driver> drivers, DateTime startDate, DateTime endDate, bool onlyViolations = false);

        List<DriverBaseEvent> LoadEvents(List<Driver> drivers, DateTime startDate, DateTime endDate);

        List<DriverBaseEvent> LoadEventsStartsInPeriod(Driver drivers, List<EventType> types, DateTime periodStartDate, DateTime periodEndDate);

        List<DriverBaseEvent> LoadAllEvents(Driver driver, List<EventType> types);
    }
}
