/*
 * Stores per-user column layouts, one row per user and column type, holding a ColumnConfiguration
 * as JSON text. LoadConfiguration finds that row and deserializes it. AddOrUpdate serializes a
 * configuration and then either inserts a row or overwrites the text of the row it found. Both go
 * through the same serializer settings, so stored text reads back into the same object shape.
 */
using Newtonsoft.Json;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Configuration;
using ObvoRa.DataModel.Storage.Interfaces;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters;

namespace ObvoRa.DataModel.Storage
{
    public class UserDefinedColumnsStorage : IUserDefinedColumnsStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// A new settings object is built on every read, so no caller can change a shared instance.
        /// Auto type names write the concrete type only where it differs from the declared one,
        /// which lets derived members survive a round trip. Simple keeps assembly versions out of
        /// those names. Null members are left out of the JSON.
        /// </summary>
        protected JsonSerializerSettings JsonSerializerSettings => new JsonSerializerSettings
        {
            TypeNameAssemblyFormat = FormatterAssemblyStyle.Simple,
            TypeNameHandling = TypeNameHandling.Auto,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore
        };

        public UserDefinedColumnsStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public ColumnConfiguration LoadConfiguration(int userId, ColumnType type)
        {
            // Type is stored as an int, so the enum is cast for the comparison.
            var columnEntity = _unitOfWork.UserDefinedColumns.GetByExpression(c => c.UserId == userId && c.Type == (int)type);

            // A missing row and an empty text both give a default configuration, never null.
            if (columnEntity != null && !string.IsNullOrEmpty(columnEntity.SerializedColumns))
            {
                return JsonConvert.DeserializeObject<ColumnConfiguration>(columnEntity.SerializedColumns, JsonSerializerSettings);
            }

            return new ColumnConfiguration();
        }

        public void AddOrUpdate(int userId, ColumnType type, ColumnConfiguration configuration)
        {
            var jsonSerializedConfiguration = JsonConvert.SerializeObject(configuration, JsonSerializerSettings);
            var columnEntity = _unitOfWork.UserDefinedColumns.GetByExpression(c => c.UserId == userId && c.Type == (int)type);

            // If no row exists for this user and type, one is inserted. Otherwise only its JSON
            // text is replaced.
            if (columnEntity == null)
            {
                _unitOfWork.UserDefinedColumns.Add(new UserDefinedColumnsEntity
                {
                    UserId = userId,
                    SerializedColumns = jsonSerializedConfiguration,
                    Type = (int)type
                });
            }
            else
            {
                columnEntity.SerializedColumns = jsonSerializedConfiguration;
                _unitOfWork.UserDefinedColumns.Update(columnEntity);
            }
        }
    }
}
