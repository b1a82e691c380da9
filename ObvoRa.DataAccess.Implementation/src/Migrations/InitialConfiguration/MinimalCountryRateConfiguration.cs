/*
 * Stores the TachoContext passed to the constructor so instance members can use it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Readonly, so each instance keeps the same context for its whole lifetime.
        /// </summary>
        private readonly TachoContext _context;
        public MinimalCountryRateConfiguration(TachoContext context)
        {
            _context = context;
        }
    }
}
