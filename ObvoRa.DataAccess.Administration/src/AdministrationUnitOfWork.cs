/*
 * Groups four administration repositories under one unit of work: users, company configurations,
 * active driver logs and administration configurations. The constructor hands the context and the
 * read-only and persist flags to UnitOfWorkBase, and each property getter builds its repository
 * from the base's Context and keeps it in a backing field.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Administration.Repositories;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Administration
{
    /// <summary>
    /// Repositories are created on first access and reused for the life of this unit of work, all
    /// sharing one context.
    /// </summary>
    public class AdministrationUnitOfWork : UnitOfWorkBase, IAdministrationUnitOfWork
    {
        /// <summary>
        /// Each field stays null until its property is first read, so a repository that is never
        /// used is never created.
        /// </summary>
        private IRepository<UserEntity> _users;
        private IRepository<CompanyConfigurationEntity> _companies;
        private IRepository<ActiveDriversLog> _activeDriverLogs;
        private IRepository<AdministrationConfigurationEntity> _configurations;

        /// <summary>
        /// Both flags default to false and are passed on unchanged.
        /// </summary>
        public AdministrationUnitOfWork(ITachoContext context, bool readOnly = false, bool persist = false) : base(context, readOnly, persist)
        {
        }

        public IRepository<UserEntity> Users
        {
            // Each repository is built once, on first use.
            get { return _users ?? (_users = new UserRepository(Context)); }
        }

        public IRepository<CompanyConfigurationEntity> Companies
        {
            get { return _companies ?? (_companies = new CompanyConfigurationRepository(Context)); }
        }

        public IRepository<ActiveDriversLog> ActiveDriverLogs
        {
            get { return _activeDriverLogs ?? (_activeDriverLogs = new ActiveDriversLogRepository(Context)); }
        }

        public IRepository<AdministrationConfigurationEntity> Configurations
        {
            get { return _configurations ?? (_configurations = new AdministrationConfigurationRepository(Context)); }
        }
    }
}
