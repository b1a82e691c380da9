/*
 * Boolean setting built on YesNoDictionaryConfiguration. It adds only its name and a default of
 * false; reading and storing come from the base class.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class EvenPagesTimesheetPrintConfiguration : YesNoDictionaryConfiguration
    {
        public EvenPagesTimesheetPrintConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("EvenPagesTimesheetPrintConfiguration"); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
