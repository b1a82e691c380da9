/*
 * Chooses how a timesheet's working-day boundaries are found. The single static method reads one
 * configuration flag and returns either a schedule-based or an activity-based day boundaries
 * calculator. Both receive the shared dependencies and the start and end of the previous timesheet
 * part's last day. The period's driver activities and day rests are then assigned through object
 * initializers before the calculator is returned through its interface.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.DayBoundriesCalculators
{
    /// <summary>
    /// Factory of class clalculating boundries of working days
    /// </summary>
    public class TimesheetDayBoundariesCalculatorFactory
    {
        public static ITimesheetDayBoundariesCalculator CreateCalculator(TimesheetConfiguration configuration, IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator, Containers.Driver.Driver driver, IList<DriverActivity> driverActivities, IList<TimesheetCalculatorDayRest> events,
            DateTime? previousTimesheetPartLastDayStartDate, DateTime? previousTimesheetPartLastDayEndDate, IDriverActivityForActiveVehicleValidator activityValidator)
        {
            // StartDayFromSchedule is the only configuration value read here; when it is false,
            // day boundaries come from the activities themselves.
            if (configuration.StartDayFromSchedule)
            {
                // Only the schedule-based variant needs modelCreator, and its constructor takes
                // the previous-day dates in a different argument order than the activity-based
                // one.
                return new TimesheetDayBoundariesCalculatorBasedOnSchedule(unitOfWorkFactory, modelCreator, activityValidator,
                    driver, previousTimesheetPartLastDayStartDate, previousTimesheetPartLastDayEndDate)
                {
                    PeriodActivities = driverActivities,
                    PeriodDayRests = events
                };
            }

            return new TimesheetDayBoundariesCalculatorBasedOnActivity(unitOfWorkFactory, driver, previousTimesheetPartLastDayStartDate,
                previousTimesheetPartLastDayEndDate, activityValidator)
            {
                PeriodActivities = driverActivities,
                PeriodDayRests = events
            };
        }
    }
}
