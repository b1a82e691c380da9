/*
 * Remembers the last entered city as plain text under the key "RecentCityEntry". When nothing is
 * stored yet, the default comes from the company record.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentCityEntry : RecentEntryValueBase<string>
    {
        public RecentCityEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentCityEntry");
        
        public override string DefaultValue
        {
            get
            {
                // Each read of the default opens its own connection and queries the company
                // storage; a null City becomes an empty string.
                using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread())
                {
                    var companyStorage = new CompanyStorage(connection);
                    return companyStorage.LoadCurrentOrDefault().City ?? string.Empty;
                }
            }
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
