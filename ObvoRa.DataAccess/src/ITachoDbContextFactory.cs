/*
 * Creates contexts of a single type, which the constraint requires to be an ITachoContext.
 */
namespace ObvoRa.DataAccess
{
    public interface ITachoDbContextFactory<TContext> where TContext : ITachoContext
    {
        TContext CreateContext();
    }
}
