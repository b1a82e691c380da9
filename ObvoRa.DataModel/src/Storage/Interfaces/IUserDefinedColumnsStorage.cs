/*
 * Loads and adds or updates a column configuration keyed by the same user id and column type pair
 * that the columns model uses.
 */
using ObvoRa.DataModel.Containers.Configuration;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IUserDefinedColumnsStorage
    {
        ColumnConfiguration LoadConfiguration(int userId, ColumnType type);

        void AddOrUpdate(int userId, ColumnType type, ColumnConfiguration configuration);
    }
}
