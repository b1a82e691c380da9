/*
 * Declares a yes/no setting that defaults to false and replaces the inherited choice list with its
 * own two entries built from resource strings.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TreatAllFerryTrainRestAsRegularDailyRestConfiguration : YesNoDictionaryConfiguration
    {
        public TreatAllFerryTrainRestAsRegularDailyRestConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : 
            base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// A new dictionary is built on every read, mapping the "no with asterisk" resource text to
        /// false and the "yes" text to true; equal texts would throw on a duplicate key.
        /// </summary>
        public override IDictionary<string, bool> AvailableValues => new Dictionary<string, bool>{
            {Resources.NoWithAsterisk, false},
            {Resources.Yes, true}
        };

        public override bool DefaultValue => false;

        public override ConfigurationName ConfigurationName => new ConfigurationName("TreatAllFerryTrainRestAsRegularDailyRestConfiguration");
    }
}
