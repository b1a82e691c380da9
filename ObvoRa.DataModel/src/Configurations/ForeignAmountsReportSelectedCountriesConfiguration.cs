/*
 * Integer-list setting that reuses SelectedReportsConfiguration's comma-separated parsing under
 * its own name. It replaces the base's empty default with a list holding -1.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ForeignAmountsReportSelectedCountriesConfiguration:SelectedReportsConfiguration
    {
        public ForeignAmountsReportSelectedCountriesConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ForeignAmountsReportSelectedCountriesConfiguration"); }
        }

        public override List<int> DefaultValue {
            // A new list is built on each read, so a caller that changes it cannot alter later
            // defaults. Converted to text, it becomes "-1".
            get { return new List<int>{-1}; }
        }
    }
}
