/*
 * Operations checked by IUserAccessManager: access to each application area, then edit rights for
 * contracts, driver activities and additional bonus rates.
 */
namespace ObvoRa.DataModel.UserAccess
{
    public enum UserOperation
    {
        AccessConfiguration,
        AccessTimesheet,
        AccessTrips,
        AccessImport,
        AccessExport,
        AccessActivities,
        AccessViolations,
        AccessUserDetails,
        AccessPrintout,
        AccessAlerts,
        AccessDeadlines,
        EditUserContract,
        EditDriverActivities,
        EditAdditionalBonusRates
    }
}
