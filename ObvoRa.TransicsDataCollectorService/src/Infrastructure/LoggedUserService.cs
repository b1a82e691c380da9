/*
 * Holds the single user passed to LogUser and answers company and license questions with fixed
 * values: the company is always a new "system" configuration, and no forced license is ever set.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    public class LoggedUserService : ILoggedUserService
    {
        private User _loggedUser;

        /// <summary>
        /// The company argument is not stored. Only the user is kept.
        /// </summary>
        public void LogUser(User loggedUser, CompanyConfiguration company)
        {
            _loggedUser = loggedUser;
        }

        public void LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense)
        {
            // The forced license is dropped, so GetForcedLicense still returns null after this
            // overload.
            LogUser(loggedUser, company);
        }

        public User GetLoggedUser()
        {
            return _loggedUser;
        }

        public CompanyConfiguration GetCompany()
        {
            return new CompanyConfiguration()
            {
                UniqueIdentifier = "system",
                CompanyName = "system"
            };
        }

        public int? GetForcedLicense()
        {
            return null;
        }

        public bool IsUserAdmin()
        {
            // Returns false when no user has been logged, because a null user gives a null role.
            return _loggedUser?.Role == UserRole.SystemAdministrator;
        }

        public void RefreshCompany(CompanyConfiguration company)
        {
        }
    }
}
