/*
 * Abstract base that adds an integer CustomerId to the inherited EntityDefaultFields members.
 */
namespace ObvoRa.DataAccess.Entities
{
	public abstract class EntityDefaultFieldsWithCustomerId : EntityDefaultFields
	{
		protected EntityDefaultFieldsWithCustomerId() { }

		public int CustomerId { get; set; }
	}
}
