/*
 * Boolean setting kept separately for each user by appending the logged-in login to its name. It
 * defaults to false.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ShowTripListExpanded : YesNoConfigurationWithCacheBase
    {
        private readonly ILoggedUserContext _userContext;

        public ShowTripListExpanded(IUnitOfWorkFactory unitOfWorkFactory, ILoggedUserContext userContext) : base(unitOfWorkFactory)
        {
            _userContext = userContext;
        }

        public override ConfigurationName ConfigurationName
        {
            // The name is built on each read, so login "user1" gives "ShowTripListExpandeduser1".
            // A null login leaves just the prefix.
            get { return new ConfigurationName("ShowTripListExpanded" + _userContext.GetLoggedUserLogin()); }
        }

        public override bool DefaultValue
        {
            get { return false; }
        }
    }
}
