/*
 * Content equality against another T; T is contravariant, so an IContentComparable<Base> also
 * serves for types derived from Base.
 */
namespace ObvoRa.DataModel.Interfaces
{
	public interface IContentComparable<in T>
	{
		bool ContentEquals(T other);
	}
}
