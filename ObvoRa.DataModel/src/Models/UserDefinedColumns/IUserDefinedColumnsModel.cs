/*
 * Gets and saves a column configuration keyed by a user id and a column type, and lists the
 * columns available for a type regardless of user.
 */
using ObvoRa.DataModel.Containers.Configuration;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.UserDefinedColumns
{
    public interface IUserDefinedColumnsModel
    {
        ColumnConfiguration GetColumnConfiguration(int userId, ColumnType type);

        void SaveColumnConfiguration(int userId, ColumnType type, ColumnConfiguration columnConfiguration);

        IEnumerable<Column> GetAvailableColumns(ColumnType columnType);
    }
}
