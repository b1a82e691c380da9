/*
 * Describes a minimal wage rate with its value, base rate and an hour-rate flag, and renders
 * itself as CSV lines under a given header.
 */
using ObvoRa.Localization.Properties;
using System.Collections.Generic;
using Resources = ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public interface ITimesheetMinimalAmountRate
    {
        decimal RateValue { get; }

        decimal BaseRate { get; }

        bool IsHourRate { get; }

        List<string> ToCsvString(string header);
    }
}
