namespace ObvoRa.DataModel.Extensions
{
    using ObvoRa.DataModel.Containers.Administration;
    using ObvoRa.DataAccess.Entities.Administration;

    /// <summary>
    /// Provides extension on <see cref="User"/> objects.
    /// </summary>
    public static class UserExtension
    {
        /// <summary>
        /// Converts a database entity of a <see cref="User"/> to a BusinessObject.
        /// </summary>
        /// <param name="entity">Database entity of a <see cref="User"/>.</param>
        /// <returns>Converted <see cref="User"/> object.</returns>
        public static User ConvertToBusinessObject(this UserEntity entity)
        {
            // The mapping copies fields one to one; a null entity throws a NullReferenceException.
            return new User
            {
                UserId = entity.UserEntityId,
                Login = entity.Login,
                Role = entity.Role,
                Name = entity.Name,
                Surname = entity.Surname
            };
        }

        /// <summary>
        /// Converts a BusinessObject <see cref="User"/> to a database entity.
        /// </summary>
        /// <param name="model">Object to be converted.</param>
        /// <returns>Converted <see cref="UserEntity"/> object.</returns>
        public static UserEntity ConvertToEntity(this User model)
        {
            // The id is copied as is, so an id that does not match a stored user can make the
            // entity look like a new row.
            return new UserEntity
            {
                UserEntityId = model.UserId,
                Login = model.Login,
                Name = model.Name,
                Surname = model.Surname,
                Role = model.Role
            };
        }
    }
}
