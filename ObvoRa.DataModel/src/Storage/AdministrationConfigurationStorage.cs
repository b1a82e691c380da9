/*
 * Reads and upserts named string settings in an administration configuration table through plain
 * ADO.NET. Each call opens its own SQL connection from the context factory's connection string.
 * GetValue and UpdateEntry share no state beyond the two injected services, so they can be called
 * in any order.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Administration;
using System.Data.SqlClient;
using log4net;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class AdministrationConfigurationStorage : IConfigurationStorage
    {
        private IAdministrationTachoContextFactory _adminTachoConeContext;
        private readonly ILoggedUserService _loggedUserService;

        public AdministrationConfigurationStorage(IAdministrationTachoContextFactory adminTachoConeContext, ILoggedUserService loggedUserService)
        {
            _adminTachoConeContext = adminTachoConeContext;
            _loggedUserService = loggedUserService;
        }

        public string GetValue(string entryName)
        {
            // Every matching row is collected, but only the first is returned. If several rows
            // share a name, the row the server yields first wins, and no matching row gives null.
            var result = new List<string>();

            using (var tachoDBPoint = new SqlConnection(_adminTachoConeContext.ConnectionString))
            {
                tachoDBPoint.Open();
                using (var cmd = new SqlCommand($"SELECT Value FROM AdministrationConfigurationEntities Where Name = @param1", tachoDBPoint))
                {
                    cmd.Parameters.AddWithValue("@param1", entryName);

                    var reader = cmd.ExecuteReader();

                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // A NULL Value becomes an empty string, so a null result from GetValue
                            // means the name is absent, not that its value is NULL.
                            result.Add(reader.IsDBNull(0) ? "" : reader.GetString(0));
                        }
                    }
                    reader.Close();
                }
            }

            return result.FirstOrDefault();
        }

        public void UpdateEntry(string entryName, string value)
        {
            using (var tachoDBPoint = new SqlConnection(_adminTachoConeContext.ConnectionString))
            {
                tachoDBPoint.Open();
                // Upsert in one batch. If the name exists, Value and ModifiedBy are overwritten on
                // all rows with that name; otherwise one row is inserted with the same user as
                // creator and modifier.
                using (var cmd = new SqlCommand("If (Select Count(0) From AdministrationConfigurationEntities Where Name = @param1) > 0 " +
                                                    "    Update AdministrationConfigurationEntities Set Value = @param2, ModifiedBy = @loggedUser Where Name = @param1 " +
                                                "Else " +
                                                    "   Insert Into AdministrationConfigurationEntities (Name, Value, CreatedBy, ModifiedBy) Values (@param1, @param2, @loggedUser, @loggedUser)", tachoDBPoint))
                {
                    // With no logged user, both audit columns receive an empty string rather than
                    // NULL.
                    cmd.Parameters.AddWithValue("@loggedUser", _loggedUserService.GetLoggedUser()?.Login ?? "");
                    cmd.Parameters.AddWithValue("@param1", entryName);
                    cmd.Parameters.AddWithValue("@param2", value);

                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
