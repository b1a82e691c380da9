/*
 * Objects that expose a typed identifier and compare their identity with another T.
 */
namespace ObvoRa.DataModel.Interfaces
{
	public interface IIdentifiable<in T, out TId> where TId : IUniqueId<TId>
	{
		bool EqualsId(T other);
		TId GetId();
	}
}
