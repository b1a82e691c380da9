/*
 * Finds a driver's trip country changes within a date range that have a minimal configuration.
 */
using ObvoRa.DataModel.Containers.Driver;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Trips
{
    public interface ITripCountryChangesFinder
    {
        List<TripCountryChange> FindAllCountryChangesWithMinimalConfigurationInRange(Driver driver, DateTime rangeStartDate, DateTime rangeEndTime);
    }
}
