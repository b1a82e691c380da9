/*
 * Declares the administration unit of work, which offers four repositories over entities from the
 * Administration namespace on top of the IManagedUnitOfWork operations. It also declares a factory
 * that hands these units out and a source for the logged-in user's login.
 */
using System;
using System.Data.Common;
using System.Linq.Expressions;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;

namespace ObvoRa.DataAccess
{
    public interface IAdministrationUnitOfWork: IManagedUnitOfWork, IDisposable
    {
        IRepository<ObvoRa.DataAccess.Entities.Administration.UserEntity> Users { get; }

        IRepository<ObvoRa.DataAccess.Entities.Administration.CompanyConfigurationEntity> Companies { get; }

        IRepository<ObvoRa.DataAccess.Entities.Administration.ActiveDriversLog> ActiveDriverLogs { get; }

        IRepository<ObvoRa.DataAccess.Entities.Administration.AdministrationConfigurationEntity> Configurations { get; }
    }

    public interface IAdministrationUnitOfWorkFactory
    {
        /// <summary>
        /// Takes the same four flags with the same defaults as IUnitOfWorkFactory, so every flag
        /// except startTransaction is false unless it is passed.
        /// </summary>
        IAdministrationUnitOfWork GetConnectionForCurrentThread(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false);

        IAdministrationUnitOfWork CreateNewConnection(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false);
    }

    public interface ILoggedUserContext
    {
        string GetLoggedUserLogin();
    }
}
