/*
 * Report-id list setting that reuses SelectedReportsConfiguration's comma parsing and empty
 * default. It differs from the base only by its own name.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class FavoriteReportsConfiguration : SelectedReportsConfiguration
    {
        public FavoriteReportsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("FavoriteReportsConfiguration"); }
        }
    }
}
