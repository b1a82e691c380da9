/*
 * Reads and writes user rows in the UserEntities table with hand-written SQL over a
 * caller-supplied SqlConnection, and checks logins against BCrypt password hashes. Lookup by login
 * feeds both sign-in and password change, which verify the given password before returning or
 * rehashing. AddOrUpdate and Update keep the stored PasswordHash for existing users, so only
 * ChangeUserPassword writes a new hash to an existing row. Writes stamp CreatedBy and ModifiedBy
 * with the logged-in user's login, or an empty string when none is logged in. Commands join the
 * given transaction when one is passed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Extensions;

using System.Linq;
using BCrypt.Net;

using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class UserStorage
    {
        private readonly ILoggedUserService _loggedUserService;

        public UserStorage(ILoggedUserService loggedUserService)
        {
            _loggedUserService = loggedUserService;
        }

        /// <summary>
        /// Returns null both when no user has this login and when the password does not match, so
        /// the caller cannot tell the two cases apart.
        /// </summary>
        public User GetUser(string login, string password, SqlConnection connection)
        {
            var userEntity = GetUserEntity(login, password, connection);
            if (userEntity == null)
            {
                return null;
            }

            return userEntity.ConvertToBusinessObject();
        }

        /// <summary>
        /// The old password must pass the same check as sign-in. The new one is hashed with
        /// BCrypt's default settings and saved without a transaction.
        /// </summary>
        public bool ChangeUserPassword(string login, string newPassword, string oldPassword, SqlConnection connection)
        {
            var userEntity = GetUserEntity(login, oldPassword, connection);
            if (userEntity == null)
            {
                return false;
            }

            userEntity.PasswordHash = BCrypt.Net.BCrypt.HashPassword(newPassword);

            UpdateEntity(userEntity, connection, null);

            return true;
        }

        /// <summary>
        /// Matches on login, not id. When a row with this login exists, its id and password hash
        /// replace those of the incoming user, so this update never changes the stored hash.
        /// </summary>
        public void AddOrUpdate(User user, SqlConnection connection, SqlTransaction transaction)
        {
            var userEntity = user.ConvertToEntity();
            var existing = GetUserEntity(user.Login, connection, transaction);

            if (existing == null)
            {
                AddEntity(userEntity, connection, transaction);
            }
            else
            {
                userEntity.UserEntityId = existing.UserEntityId;
                userEntity.PasswordHash = existing.PasswordHash;
                UpdateEntity(userEntity, connection, transaction);
            }
        }

        /// <summary>
        /// Syncs the table to the list in three passes against one snapshot of all rows. Users
        /// whose id exists are updated with their stored hash kept, and unmatched stored rows are
        /// deleted only if listed in usersToDelete. Users with id zero are inserted, while a user
        /// with a non-zero id that is absent from the table is neither updated nor inserted. For
        /// example, with stored ids 1, 2 and 3, users with ids 1 and 0, and usersToDelete holding
        /// id 2: row 1 is updated, row 2 deleted, row 3 kept, and one row added.
        /// </summary>
        public void Update(List<User> users, List<User> usersToDelete, SqlConnection connection, SqlTransaction transaction)
        {
            HashSet<long> idsUsersToDelete = new HashSet<long>(usersToDelete.Select(x => x.UserId));

            List<UserEntity> usersEntities = users.Select(x => x.ConvertToEntity()).ToList();
            Dictionary<long, UserEntity> originalEntitiesDictionary = LoadAllEntities(connection, transaction).ToDictionary(x => x.UserEntityId);

            foreach (var entity in usersEntities.Where(entity => originalEntitiesDictionary.ContainsKey(entity.UserEntityId)).ToList())
            {
                var original = originalEntitiesDictionary[entity.UserEntityId];
                entity.PasswordHash = original.PasswordHash;
                UpdateEntity(entity, connection, transaction);
                // Removing matched ids leaves only the stored rows that no incoming user claims,
                // which the delete pass then considers.
                originalEntitiesDictionary.Remove(entity.UserEntityId);
            }

            foreach (var entity in originalEntitiesDictionary.Values)
            {
                if (idsUsersToDelete.Contains(entity.UserEntityId))
                {
                    DeleteEntity(entity.UserEntityId, connection, transaction);
                }
            }

            // Id zero marks a user not yet stored; the insert leaves the id column to the
            // database.
            foreach (var entity in usersEntities.Where(entity => entity.UserEntityId == 0).ToList())
            {
                AddEntity(entity, connection, transaction);
            }
        }

        private void DeleteEntity(long entityId, SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("DELETE FROM UserEntities Where UserEntityId = @userId", connection))
            {
                cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@userId", entityId);
                cmd.ExecuteNonQuery();
            }
        }

        private void AddEntity(UserEntity entity, SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("INSERT INTO UserEntities ([Name], [Surname], [Login], [CreatedBy], [ModifiedBy], [PasswordHash], [Role]) VALUES (@name, @surname, @login, @loggedUser, @loggedUser, @passwordHash, @role)", connection))
            {
                cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@name", entity.Name ?? string.Empty);
                cmd.Parameters.AddWithValue("@surname", entity.Surname ?? String.Empty);
                cmd.Parameters.AddWithValue("@login", entity.Login ?? string.Empty);
                // CreatedBy and ModifiedBy both get the same logged-in login, and null text fields
                // are written as empty strings.
                cmd.Parameters.AddWithValue("@loggedUser", _loggedUserService.GetLoggedUser()?.Login ?? "");
                cmd.Parameters.AddWithValue("@passwordHash", entity.PasswordHash ?? string.Empty);
                cmd.Parameters.AddWithValue("@role", (int)entity.Role);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes every column except Created and CreatedBy, matching on id. PasswordHash is
        /// written as given, so callers copy the stored hash in first unless they mean to replace
        /// it.
        /// </summary>
        private void UpdateEntity(UserEntity entity, SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("UPDATE UserEntities SET [Name] = @name, [Surname] = @surname, [Login] = @login, [ModifiedBy] = @loggedUser, [PasswordHash] = @passwordHash, [Role] = @role  Where UserEntityId = @userId", connection))
            {
                if (transaction != null) cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@name", entity.Name ?? string.Empty);
                cmd.Parameters.AddWithValue("@surname", entity.Surname ?? String.Empty);
                cmd.Parameters.AddWithValue("@login", entity.Login ?? string.Empty);
                cmd.Parameters.AddWithValue("@loggedUser", _loggedUserService.GetLoggedUser()?.Login ?? "");
                cmd.Parameters.AddWithValue("@passwordHash", entity.PasswordHash ?? string.Empty);
                cmd.Parameters.AddWithValue("@role", (int)entity.Role);
                cmd.Parameters.AddWithValue("@userId", entity.UserEntityId);
                cmd.ExecuteNonQuery();
            }
        }
        public List<User> LoadAll(SqlConnection connection)
        {
            return LoadAllEntities(connection, null).Select(x => x.ConvertToBusinessObject()).ToList();
        }

        private List<UserEntity> LoadAllEntities(SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("SELECT [UserEntityId], [Name], [Surname], [Login], [Created], [Modified], [CreatedBy], [ModifiedBy], [PasswordHash], [Role] " +
                                            "FROM UserEntities", connection))
            {
                var rows = new List<UserEntity>();
                if (transaction != null) cmd.Transaction = transaction;
                // The ordinal reads below follow the SELECT column order. NULL text becomes an
                // empty string, NULL dates become null, and Role is read as a non-null int.
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                    while (reader.Read())
                        rows.Add(new UserEntity
                        {
                            UserEntityId = reader.GetInt64(0),
                            Name = reader.IsDBNull(1) ? "" : reader.GetString(1),
                            Surname = reader.IsDBNull(2) ? "" : reader.GetString(2),
                            Login = reader.IsDBNull(3) ? "" : reader.GetString(3),
                            Created = reader.IsDBNull(4) ? default(DateTime?) : reader.GetDateTime(4),
                            Modified = reader.IsDBNull(5) ? default(DateTime?) : reader.GetDateTime(5),
                            CreatedBy = reader.IsDBNull(6) ? "" : reader.GetString(6),
                            ModifiedBy = reader.IsDBNull(7) ? "" : reader.GetString(7),
                            PasswordHash = reader.IsDBNull(8) ? "" : reader.GetString(8),
                            Role = (UserRole)reader.GetInt32(9)
                        });


                reader.Close();
                return rows.ToList();
            }
        }

        private UserEntity GetUserEntity(string login, SqlConnection connection)
        {
            return GetUserEntity(login, connection, null);
        }

        private UserEntity GetUserEntity(string login, SqlConnection connection, SqlTransaction transaction)
        {
            using (var cmd = new SqlCommand("SELECT [UserEntityId], [Name], [Surname], [Login], [Created], [Modified], [CreatedBy], [ModifiedBy], [PasswordHash], [Role] " +
                                            "FROM UserEntities " +
                                            "WHERE Login = @login", connection))
            {
                var rows = new List<UserEntity>();

                if (transaction != null) cmd.Transaction = transaction;
                cmd.Parameters.AddWithValue("@login", login);
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                    while (reader.Read())
                        rows.Add(new UserEntity
                        {
                            UserEntityId = reader.GetInt64(0),
                            Name = reader.IsDBNull(1) ? "" : reader.GetString(1),
                            Surname = reader.IsDBNull(2) ? "" : reader.GetString(2),
                            Login = reader.IsDBNull(3) ? "" : reader.GetString(3),
                            Created = reader.IsDBNull(4) ? default(DateTime?) : reader.GetDateTime(4),
                            Modified = reader.IsDBNull(5) ? default(DateTime?) : reader.GetDateTime(5),
                            CreatedBy = reader.IsDBNull(6) ? "" : reader.GetString(6),
                            ModifiedBy = reader.IsDBNull(7) ? "" : reader.GetString(7),
                            PasswordHash = reader.IsDBNull(8) ? "" : reader.GetString(8),
                            Role = (UserRole)reader.GetInt32(9)
                        });

                reader.Close();
                // SingleOrDefault returns null when no row has this login, but throws if more than
                // one row shares it.
                return rows.ToList().SingleOrDefault();
            }
        }

        /// <summary>
        /// Validates a password against the stored BCrypt hash for the login and returns the
        /// matching row, or null.
        /// </summary>
        private UserEntity GetUserEntity(string login, string password, SqlConnection connection)
        {
            var result = GetUserEntity(login, connection);
            if (result == null)
            {
                return null;
            }

            // A user with no stored hash is accepted here only when the given password is null or
            // empty. For example, an empty hash with password "x" falls through to the check below
            // and returns null.
            if (string.IsNullOrEmpty(result.PasswordHash) && string.IsNullOrEmpty(password))
            {
                return result;
            }

            // A null password becomes an empty string before Verify, and an empty stored hash is
            // rejected without calling Verify.
            if (password == null)  password = String.Empty;
            if(string.IsNullOrEmpty(result.PasswordHash) || !BCrypt.Net.BCrypt.Verify(password, result.PasswordHash))
            {
                return null;
            }

            return result;
        }
    }
}
