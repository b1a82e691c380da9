/*
 * Answers whether access is granted for a given user operation.
 */
namespace ObvoRa.DataModel.UserAccess.Interfaces
{
    public interface IUserAccessManager
    {
        bool CheckAccess(UserOperation operation);
    }
}
