/*
 * Extends the TachoContext factory contract with a settable database name and a read-only
 * connection string.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataAccess.Implementation
{
    public interface IObvoRaContextFactory : ITachoDbContextFactory<TachoContext>
    {
        string DatabaseName { get; set; }

        string ConnectionString { get; }
    }
}
