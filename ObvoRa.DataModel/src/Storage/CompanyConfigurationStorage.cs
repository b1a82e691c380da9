/*
 * Reads and writes rows of the CompanyConfigurationEntities table with plain SQL commands on a
 * connection, and optionally a transaction, that the caller supplies. The list overload of Update
 * reconciles a whole set of companies. It loads every current row through LoadAll, deletes rows
 * whose ids are in the deleted list, updates entities with a nonzero id that match a loaded row,
 * and inserts entities whose id is zero. Inserts and updates stamp the login from the injected
 * logged-user service into the audit columns, and null text values are written as empty strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class CompanyConfigurationStorage
    {
        private readonly ILoggedUserService _loggedUserService;

        public CompanyConfigurationStorage(ILoggedUserService loggedUserService)
        {
            _loggedUserService = loggedUserService;
        }

        /// <summary>
        /// Passes a null transaction, so the UPDATE runs as its own statement outside any caller
        /// transaction.
        /// </summary>
        public void Update(CompanyConfiguration company, SqlConnection connection)
        {
            UpdateEntity(company.ConvertToEntity(), connection, null);
        }

        public void Update(List<CompanyConfiguration> companies, List<CompanyConfiguration> deletedCompanies, SqlConnection connection, SqlTransaction transaction)
        {
            // The set makes each membership test cheap, and duplicate ids in the deleted list
            // collapse into one.
            var deletedIds = new HashSet<long>(deletedCompanies.Select(x => x.CompanyId));
            var entities = companies.Select(x => x.ConvertToEntity()).ToList();
            // LoadAll runs inside the same transaction because SqlClient rejects a command on a
            // connection that has a pending local transaction unless the command carries it.
            // ToDictionary throws if two loaded companies share a CompanyId.
            var existing = LoadAll(connection, transaction).ToDictionary(x => x.CompanyId);

            // Deletes run before updates and inserts. A deleted id with no matching loaded row is
            // ignored.
            foreach (var company in existing.Values)
            {
                if (deletedIds.Contains(company.CompanyId))
                {
                    DeleteEntity(company.CompanyId, connection, transaction);
                }
            }

            // An entity with a nonzero id but no matching loaded row is skipped, so it is neither
            // updated nor inserted.
            foreach (var entity in entities.Where(x => x.CompanyConfigurationEntityId != 0))
            {
                if (existing.ContainsKey(entity.CompanyConfigurationEntityId))
                {
                    UpdateEntity(entity, connection, transaction);
                }
            }

            // An id of zero marks a new row. The generated key is not read back, so these entities
            // keep id 0 after the insert.
            foreach (var entity in entities.Where(x => x.CompanyConfigurationEntityId == 0).ToList())
            {
                AddEntity(entity, connection, transaction);
            }
        }

        private void DeleteEntity(long entityId, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand("DELETE FROM CompanyConfigurationEntities Where CompanyConfigurationEntityId = @companyId", connection))
            {
                // The command must carry the caller's transaction for the same SqlClient reason as
                // the load. A null value runs it outside any transaction.
                command.Transaction = transaction;
                command.Parameters.AddWithValue("@companyId", entityId);
                command.ExecuteNonQuery();
            }
        }

        private void AddEntity(CompanyConfigurationEntity entity, SqlConnection connection, SqlTransaction transaction)
        {
            // The current login fills both CreatedBy and ModifiedBy. Created and Modified are not
            // in the column list, so their values come from the table itself.
            using (var command = new SqlCommand("INSERT INTO CompanyConfigurationEntities ([CompanyName], [Description], [UniqueIdentifier], [CreatedBy], [ModifiedBy], [AssignedUsers], [WebSupport], [SubscriptionEnabled]) VALUES (@companyName, @description, @uniqueIdentifier, @loggedUser, @loggedUser, @assignedUsers, @webSupport, @subscriptionEnabled)", connection))
            {
                command.Transaction = transaction;
                command.Parameters.AddWithValue("@companyName", entity.CompanyName ?? string.Empty);
                command.Parameters.AddWithValue("@description", entity.Description ?? string.Empty);
                command.Parameters.AddWithValue("@uniqueIdentifier", entity.UniqueIdentifier ?? string.Empty);
                // When no user is logged in, or the user has no login, an empty string is stored.
                command.Parameters.AddWithValue("@loggedUser", _loggedUserService.GetLoggedUser()?.Login ?? "");
                command.Parameters.AddWithValue("@assignedUsers", entity.AssignedUsers ?? string.Empty);
                command.Parameters.AddWithValue("@webSupport", entity.WebSupport);
                command.Parameters.AddWithValue("@subscriptionEnabled", entity.SubscriptionEnabled);
                command.Parameters.AddWithValue("@companyId", entity.CompanyConfigurationEntityId);
                command.ExecuteNonQuery();
            }
        }

        private void UpdateEntity(CompanyConfigurationEntity entity, SqlConnection connection, SqlTransaction transaction)
        {
            // CreatedBy and Created are left untouched, while ModifiedBy is overwritten with the
            // current login. For example, a row created by one user and saved by another keeps the
            // first login in CreatedBy.
            using (var command = new SqlCommand("UPDATE CompanyConfigurationEntities SET [CompanyName] = @companyName, [Description] = @description, [UniqueIdentifier] = @uniqueIdentifier, [ModifiedBy] = @loggedUser, [AssignedUsers] = @assignedUsers, [WebSupport] = @webSupport, [SubscriptionEnabled] = @subscriptionEnabled  Where CompanyConfigurationEntityId = @companyId", connection))
            {
                command.Transaction = transaction;
                command.Parameters.AddWithValue("@companyName", entity.CompanyName ?? string.Empty);
                command.Parameters.AddWithValue("@description", entity.Description ?? string.Empty);
                command.Parameters.AddWithValue("@uniqueIdentifier", entity.UniqueIdentifier ?? string.Empty);
                command.Parameters.AddWithValue("@loggedUser", _loggedUserService.GetLoggedUser()?.Login ?? "");
                command.Parameters.AddWithValue("@assignedUsers", entity.AssignedUsers ?? string.Empty);
                command.Parameters.AddWithValue("@webSupport", entity.WebSupport);
                command.Parameters.AddWithValue("@subscriptionEnabled", entity.SubscriptionEnabled);
                command.Parameters.AddWithValue("@companyId", entity.CompanyConfigurationEntityId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The transaction is assigned only when one is given, so a standalone read works with the
        /// default of null.
        /// </summary>
        public List<CompanyConfiguration> LoadAll(SqlConnection connection, SqlTransaction transaction = null)
        {
            using (var command = new SqlCommand("SELECT [CompanyConfigurationEntityId], [CompanyName], [Description], [UniqueIdentifier], [Created], [Modified], [CreatedBy], [ModifiedBy], [AssignedUsers], [WebSupport], [SubscriptionEnabled] FROM CompanyConfigurationEntities", connection))
            {
                var entities = new List<CompanyConfigurationEntity>();
                if (transaction != null)
                {
                    command.Transaction = transaction;
                }

                // Column ordinals follow the SELECT list, for example ordinal 9 is WebSupport and
                // 10 is SubscriptionEnabled. The reader is closed explicitly before the list is
                // converted.
                var reader = command.ExecuteReader();
                // An empty table skips the loop and returns an empty list.
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        var entity = new CompanyConfigurationEntity
                        {
                            CompanyConfigurationEntityId = reader.GetInt64(0)
                        };
                        // NULL text columns become empty strings and NULL dates become null. The
                        // two boolean columns have no null check, so they must hold values,
                        // because GetBoolean throws on NULL.
                        entity.CompanyName = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        entity.Description = reader.IsDBNull(2) ? "" : reader.GetString(2);
                        entity.UniqueIdentifier = reader.IsDBNull(3) ? "" : reader.GetString(3);
                        entity.Created = reader.IsDBNull(4) ? (DateTime?)null : reader.GetDateTime(4);
                        entity.Modified = reader.IsDBNull(5) ? (DateTime?)null : reader.GetDateTime(5);
                        entity.CreatedBy = reader.IsDBNull(6) ? "" : reader.GetString(6);
                        entity.ModifiedBy = reader.IsDBNull(7) ? "" : reader.GetString(7);
                        entity.AssignedUsers = reader.IsDBNull(8) ? "" : reader.GetString(8);
                        entity.WebSupport = reader.GetBoolean(9);
                        entity.SubscriptionEnabled = reader.GetBoolean(10);
                        entities.Add(entity);
                    }
                }
                reader.Close();

                return entities.Select(x => x.ConvertToBusinessObject()).ToList();
            }
        }
    }
}
