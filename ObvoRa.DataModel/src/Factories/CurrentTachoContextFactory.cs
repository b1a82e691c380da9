/*
 * Hands out TachoContext instances built from a connection string that is set at construction and
 * can be replaced through ConnectionString.
 */
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataModel.Factories
{
    public class CurrentTachoContextFactory : IObvoRaContextFactory
    {
        private string _connectionString;

        public CurrentTachoContextFactory(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string DatabaseName { get; set; }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        public TachoContext CreateContext()
        {
            // Reads ConnectionString when called, so a value assigned after construction applies
            // to every context created later.
            return new TachoContext(ConnectionString, null);
        }
    }
}
