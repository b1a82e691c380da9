/*
 * Reads and writes named configuration values through a unit of work by two routes: GetValue and
 * UpdateEntry go through the ConfigurationEntries repository, while SafeGetValue and
 * SafeUpdateValue send SQL straight to the ConfigurationEntities table with name and value bound
 * as parameters. Entries are matched by Name alone.
 */
namespace ObvoRa.DataModel.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataAccess;
    using ObvoRa.DataAccess.Entities;

    public class ConfigurationStorage : IConfigurationStorage
    {
        private IUnitOfWork _unitOfWork;

        #region Constructors

        public ConfigurationStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work fails here rather than on the first storage call.
            if(unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            this._unitOfWork = unitOfWork;
        }

        #endregion



        #region IConfigurationStorage interface methods

        public string GetValue(string entryName)
        {
            var entry = this._unitOfWork.ConfigurationEntries.Find(e => e.Name == entryName).FirstOrDefault();
            // A missing name yields null, just like an entry whose Value is null, so callers
            // cannot tell the two apart.
            if(null == entry)
            {
                return null;
            }

            // jeżeli nie znajdzie wiersza z zadaną nazwą, zwraca NULL
            return entry.Value;
        }
        


        public string SafeGetValue(string entryName)
        {
            // Bypasses the repository and returns null when no row has this name.
            return _unitOfWork.ExecuteSql<string>("SELECT Value FROM ConfigurationEntities Where Name = @param1", new Dictionary<string, object>()
                {
                    {"@param1", entryName}
                }).FirstOrDefault();
        }



        public void SafeUpdateValue(string entryName, string value)
        {
            // Upsert in one SQL batch: an existing row's Value is overwritten, otherwise a new row
            // is inserted with CustomerId 0.
            _unitOfWork.ExecuteCommand("If (Select Count(0) From ConfigurationEntities Where Name = @param1) > 0 " +
                    "    Update ConfigurationEntities Set Value = @param2 Where Name = @param1 " +
                    "Else " +
                    "   Insert Into ConfigurationEntities (Name, Value, CustomerId) Values (@param1, @param2, 0)",
                new Dictionary<string, object>()
                {
                    { "@param1", entryName },
                    { "@param2", value }
                });
        }



        public void UpdateEntry(string entryName, string value)
        {
            var entry = this._unitOfWork.ConfigurationEntries.Find(e => e.Name == entryName).FirstOrDefault();

            if(null == entry)
            {
                // A new entity gets only Name and Value, and unlike SafeUpdateValue no CustomerId
                // is set here.
                var entity = new ConfigurationEntity{ Name = entryName, Value = value };

                _unitOfWork.ConfigurationEntries.Add(entity);

                return;
            }

            entry.Value = value;

            _unitOfWork.ConfigurationEntries.Update(entry);
        }

        #endregion
    }
}
