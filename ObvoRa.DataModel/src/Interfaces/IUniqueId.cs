/*
 * Identity comparison for key types; IIdentifiable and IModelCreator constrain their ids to this
 * interface.
 */
namespace ObvoRa.DataModel.Interfaces
{
    public interface IUniqueId<in T>
    {
        bool EqualsId(T other);
    }
}
