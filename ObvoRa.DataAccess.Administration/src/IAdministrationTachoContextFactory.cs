/*
 * Exposes the connection string alongside the administration context factory contract.
 */
namespace ObvoRa.DataAccess.Administration
{
    public interface IAdministrationTachoContextFactory:ITachoDbContextFactory<AdministrationTachoContext>
    {
        string ConnectionString { get; }
    }
}
