/*
 * Writes an operation description to the operation log together with who performed it: the
 * application user's login from the logged-user service and the Windows account name of the
 * current process.
 */
using System.Security.Principal;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class OperationLogStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILoggedUserService _loggedUser;

        public OperationLogStorage(IUnitOfWork unitOfWork, ILoggedUserService loggedUser)
        {
            _unitOfWork = unitOfWork;
            _loggedUser = loggedUser;
        }

        public void LogOperation(string operation)
        {
            // Both identities are stored, so each log entry names the application account and the
            // operating-system account at once.
            var newOperation = new OperationLogEntity
            {
                UserLogin = _loggedUser.GetLoggedUser().Login,
                UserWindowsLogin = WindowsIdentity.GetCurrent().Name,
                OperationInfo = operation
            };

            _unitOfWork.OperationLogs.Add(newOperation);
        }
    }
}
