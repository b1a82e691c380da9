/*
 * Decides whether the logged-in user may perform an operation, going only by the user's role. No
 * logged-in user, or a role not listed, gets false. Company administrators get every operation,
 * and each other role gets either all but one operation or a short allow-list.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.UserAccess.Interfaces;

namespace ObvoRa.DataModel.UserAccess
{
    public class UserAccessManager : IUserAccessManager
    {
        private readonly ILoggedUserService _userService;

        public UserAccessManager(ILoggedUserService userService)
        {
            _userService = userService;
        }

        public bool CheckAccess(UserOperation operation)
        {            
            User user = _userService.GetLoggedUser();
            if (user == null)
            {
                return false;
            }

            if (user.Role == UserRole.CompanyAdministrator)
            {
                return true;
            }

            // Second-level support and operators follow the same rule: everything except editing
            // additional bonus rates.
            if (user.Role == UserRole.SecondLevelSupport)
            {
                return operation != UserOperation.EditAdditionalBonusRates;
            }

            if (user.Role == UserRole.Auditor)
            {
                return operation == UserOperation.AccessActivities || operation == UserOperation.AccessViolations;
            }

            // Analysts get the auditor's two operations plus import access.
            if (user.Role == UserRole.Analyst)
            {
                return operation == UserOperation.AccessActivities || operation == UserOperation.AccessViolations || operation == UserOperation.AccessImport;
            }

            if (user.Role == UserRole.Operator)
            {
                return operation != UserOperation.EditAdditionalBonusRates;
            }

            return false;
        }
    }
}
