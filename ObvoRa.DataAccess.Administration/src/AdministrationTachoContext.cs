/*
 * Entity Framework context for the administration database that stamps audit logins on save, wraps
 * one lazily begun transaction and shapes the model. SetTracking switches change tracking and
 * proxy creation together. SaveChanges runs DetectChanges itself, then fills ModifiedBy and
 * CreatedBy on EntityDefaultFields entities when a logged user context was supplied. The
 * transaction is created on first read of Transaction or by InitTransaction and is disposed with
 * the context. Dispose throws if automatic change detection was left off, but it still releases
 * the transaction and base resources first.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Exceptions;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Administration
{
    [DbConfigurationType("ObvoRa.DataAccess.Implementation.DbContextConfiguration, ObvoRa.DataAccess.Implementation")]
    public class AdministrationTachoContext : DbContext, ITachoContext
    {
        /// <summary>
        /// The constructor applies this as the starting tracking state; Dispose requires
        /// AutoDetectChangesEnabled to be true, so tracking must be back on before disposal.
        /// </summary>
        public const bool UseTracking = true;
        private readonly ILoggedUserContext _loggedUserContext;
        private ITransactionAdapter _transaction;

        public AdministrationTachoContext(string connectionString, ILoggedUserContext loggedUserContext)
            : base(connectionString)
        {
            _loggedUserContext = loggedUserContext;
            SetTracking(UseTracking);
            Configuration.LazyLoadingEnabled = false;
            Configuration.ValidateOnSaveEnabled = false;
        }

        public void SetTracking(bool trackingEnabled)
        {
            Configuration.AutoDetectChangesEnabled = trackingEnabled;
            Configuration.ProxyCreationEnabled = trackingEnabled;
        }

        public DbContext DbContext { get { return this; } }

        public ITransactionAdapter Transaction
        {
            get
            {
                // Begins a database transaction on first read and reuses it afterwards, so merely
                // reading this property opens a transaction.
                return (_transaction ?? (_transaction = new TransactionAdapter(Database.BeginTransaction())));
            }
        }

        public void InitTransaction()
        {
            // Always begins a new transaction, unlike the Transaction getter, which reuses an
            // existing one.
            _transaction = new TransactionAdapter(Database.BeginTransaction());
        }

        public bool IsTransactionInitialized()
        {
            return _transaction != null;
        }

        public DateTime GetDatabaseTime()
        {
            // Reads the SQL Server clock through GETDATE rather than the local machine's time.
            return Database.SqlQuery<DateTime>("SELECT GETDATE()").AsEnumerable().First();
        }

        public override int SaveChanges()
        {
            try
            {
                // Required because SetTracking may have turned AutoDetectChangesEnabled off;
                // without it, edited entities would not appear as Modified in the loop below.
                ChangeTracker.DetectChanges();
                
                foreach(var item in ChangeTracker.Entries())
                {
                    if(_loggedUserContext != null && item.Entity is EntityDefaultFields)
                    {
                        if (item.State == EntityState.Modified)
                        {
                            item.Property("ModifiedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                            // Keeps the stored creator from being overwritten on update by
                            // whatever CreatedBy value the entity currently holds.
                            item.Property("CreatedBy").IsModified = false;
                        }

                        if (item.State == EntityState.Added)
                        {
                            item.Property("ModifiedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                            item.Property("CreatedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                        }
                    }
                }

                return base.SaveChanges();
            }
            catch (DbUpdateConcurrencyException){
                // Converts EF's concurrency exception into the project's own type; the original
                // exception is not passed along as inner exception.
                throw new UpdateConcurrencyException();
            }
        }

        public ILoggedUserContext GetLoggedUserContext()
        {
            return _loggedUserContext;
        }

        public void SetCommandTimeOut(int timeout)
        {
            ((IObjectContextAdapter)this).ObjectContext.CommandTimeout = timeout;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (DbContext.Configuration.AutoDetectChangesEnabled != true)
                {
                    throw new Exception("Database configuration error.");
                }
            }
            finally
            {
                if (_transaction != null)
                {
                    _transaction.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // With both cascade conventions removed, deleting a principal does not cascade to its
            // dependents in the generated schema.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ManyToManyCascadeDeleteConvention>();

            ForceTypes(modelBuilder);
            SetPrimaryKeys(modelBuilder);
        }

        private void ForceTypes(DbModelBuilder modelBuilder)
        {
            modelBuilder.Properties<DateTime>()
                .Configure(c => {
                    // Maps every DateTime property to datetime2, which, unlike datetime, can store
                    // DateTime.MinValue.
                    c.HasColumnType("datetime2");
                });
        }

        private void SetPrimaryKeys(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<UserEntity>().HasKey(entity => entity.UserEntityId);
            modelBuilder.Entity<CompanyConfigurationEntity>().HasKey(entity => entity.CompanyConfigurationEntityId);
            modelBuilder.Entity<AdministrationConfigurationEntity>().HasKey(entity => entity.AdministrationConfigurationEntityId);
            modelBuilder.Entity<ActiveDriversLog>().HasKey(entity => entity.ActiveDriversLogId);
        }
    }
}
