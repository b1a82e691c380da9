/*
 * Kinds of logged data access: user log-in and data modification.
 */
namespace ObvoRa.DataModel.Models.DataAccessLog
{
    public enum DataAccessOperation
    {
        UserLogIn,
        DataModification,
    }
}
