/*
 * Turns an additional-bonus type into its localized display text, looked up in a table of resource
 * strings.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetAdditionalBonusNameConverter
    {
        /// <summary>
        /// Each access builds a new dictionary and reads all seven resource strings again.
        /// </summary>
        private static Dictionary<TimesheetAdditionalBonusType, string> AvailableAdditionalBonusTypes => new Dictionary<TimesheetAdditionalBonusType, string>
        {
            {TimesheetAdditionalBonusType.AdditionForExtraWork, Resources.AdditionForExtraWork},
            {TimesheetAdditionalBonusType.AdditionForWorkAbroad, Resources.AdditionForWorkAbroad},
            {TimesheetAdditionalBonusType.AdditionForWorkInCountry, Resources.AdditionForWorkInCountry},
            {TimesheetAdditionalBonusType.ImportFromOneLocation, Resources.ImportFromOneLocation},
            {TimesheetAdditionalBonusType.ImportFromMultipleLocation, Resources.ImportFromMultipleLocation},
            {TimesheetAdditionalBonusType.ImportHeavyLoad, Resources.ImportHeavyLoad},
            {TimesheetAdditionalBonusType.Other, Resources.TimesheetAdditionalBonusTypeOther}
        };

        public static string ConvertTimesheetAdditionalBonusTypeToString(TimesheetAdditionalBonusType type)
        {
            // A type value that is not one of the seven keys throws KeyNotFoundException rather
            // than returning a default.
            return AvailableAdditionalBonusTypes[type];
        }
    }
}
