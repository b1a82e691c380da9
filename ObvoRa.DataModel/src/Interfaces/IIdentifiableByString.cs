/*
 * Produces a string intended to identify the object uniquely.
 */
namespace ObvoRa.DataModel.Interfaces
{
    public interface IIdentifiableByString
    {
        string GetUniqueString();
    }
}
