/*
 * Exposes the running application's version and the first database version held in storage,
 * reading the stored versions at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Versions
{
    public class ObvoRaVersionModel : IObvoRaVersionModel
    {
        public static bool IsEwiSystem { get; set; }

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IObvoRaContextFactory _contextFactory;

        private List<Version> _loadedVersions;

        public ObvoRaVersionModel(IUnitOfWorkFactory unitOfWorkFactory, IObvoRaContextFactory contextFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _contextFactory = contextFactory;
        }
        
        public Version GetAppVersion()
        {
            // The entry assembly can be null, for example under some test runners; the result is
            // then version 0.0.
            var version = Assembly.GetEntryAssembly()?.GetName().Version;

            return version ?? new Version();
        }

        public Version GetInitialDatabaseVersion()
        {
            if (_loadedVersions == null)
                _loadedVersions = LoadVersions();
            // Takes the first version in the order LoadVersions returns it. The list is cached
            // even when empty, and with no stored versions the app version is returned.
            return _loadedVersions.FirstOrDefault() ?? GetAppVersion();
        }
        
        private List<Version> LoadVersions()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(false))
            {
                var databaseVersionStorage = new DatabaseVersionStorage(unitOfWork, _contextFactory);
                return databaseVersionStorage.LoadAllVersions();
            }
        }
    }
}
