// Stand-in for EntityFramework.BulkInsert (BulkInsertOptions, ProviderFactory, IEfBulkInsertProvider):
// inserts the rows one by one through the context's connection and the given transaction, using
// the table and column names of the context's EF mapping; null values leave the column to its default.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using EntityFramework.BulkInsert.Providers;

namespace EntityFramework.BulkInsert
{
    public class BulkInsertOptions
    {
        /// <summary>
        /// Run in this stub never reads these flags and sends plain INSERT commands; the library's
        /// SQL Server provider hands them to SqlBulkCopy.
        /// </summary>
        public SqlBulkCopyOptions SqlBulkCopyOptions { get; set; }

        /// <summary>Command timeout in seconds.</summary>
        public int TimeOut { get; set; } = 30;
    }

    public static class ProviderFactory
    {
        public static IEfBulkInsertProvider Get(DbContext context)
        {
            // Always returns the row-by-row provider, whatever the connection; the library instead
            // picks a registered provider by the type of the context's connection.
            return new EfBulkInsertProvider(context);
        }
    }
}

namespace EntityFramework.BulkInsert.Providers
{
    public interface IEfBulkInsertProvider
    {
        void Run<T>(IEnumerable<T> entities, IDbTransaction transaction, BulkInsertOptions options);
    }

    public class EfBulkInsertProvider : IEfBulkInsertProvider
    {
        private readonly DbContext _context;

        public EfBulkInsertProvider(DbContext context)
        {
            _context = context;
        }

        public void Run<T>(IEnumerable<T> entities, IDbTransaction transaction, BulkInsertOptions options)
        {
            var workspace = ((IObjectContextAdapter)_context).ObjectContext.MetadataWorkspace;
            var objectItems = (ObjectItemCollection)workspace.GetItemCollection(DataSpace.OSpace);
            var objectType = workspace.GetItems<EntityType>(DataSpace.OSpace).Single(e => objectItems.GetClrType(e) == typeof(T));
            var conceptualType = (EntityType)workspace.GetEdmSpaceType(objectType);
            var fragment = workspace.GetItems<EntityContainerMapping>(DataSpace.CSSpace).Single().EntitySetMappings
                .SelectMany(s => s.EntityTypeMappings)
                .First(m => m.EntityType == conceptualType || m.IsOfEntityTypes.Contains(conceptualType))
                .Fragments.Single();
            var table = fragment.StoreEntitySet;
            var columns = fragment.PropertyMappings.OfType<ScalarPropertyMapping>()
                .Where(m => m.Column.StoreGeneratedPattern == StoreGeneratedPattern.None)
                .Select(m => new { m.Column.Name, Property = typeof(T).GetProperty(m.Property.Name) })
                .ToList();
            var connection = transaction != null ? transaction.Connection : _context.Database.Connection;
            if (connection.State != ConnectionState.Open)
                connection.Open();

            foreach (var entity in entities)
            {
                // Like SqlBulkCopy without KeepNulls, a null leaves the column to its default.
                var values = columns.Select(c => new { c.Name, Value = c.Property.GetValue(entity) }).Where(c => c.Value != null).ToList();
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandTimeout = options.TimeOut;
                    command.CommandText = string.Format("INSERT INTO [{0}].[{1}] ({2}) VALUES ({3})",
                        table.Schema, table.Table ?? table.Name,
                        string.Join(", ", values.Select(c => "[" + c.Name + "]")),
                        string.Join(", ", values.Select((c, i) => "@p" + i)));
                    for (var i = 0; i < values.Count; i++)
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "@p" + i;
                        parameter.Value = values[i].Value is Enum ? Convert.ChangeType(values[i].Value, Enum.GetUnderlyingType(values[i].Value.GetType())) : values[i].Value;
                        // The columns are datetime2, as SqlBulkCopy writes them (DateTime.MinValue fits).
                        if (parameter.Value is DateTime)
                            parameter.DbType = DbType.DateTime2;
                        command.Parameters.Add(parameter);
                    }
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
