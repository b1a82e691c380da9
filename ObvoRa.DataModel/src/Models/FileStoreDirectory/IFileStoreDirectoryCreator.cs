/*
 * Creates a directory when it does not already exist and returns a string, with the same three
 * store path events that the copy and write interfaces declare.
 */
using ObvoRa.DataModel.Delegates;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public interface IFileStoreDirectoryCreator
    {
        event StoreDirectoryPathIsIncorrect
            StoreDirectoryPathIsIncorrectEventHandler;

        event StoreDirectoryPathIsReadOnly
            StoreDirectoryPathIsReadOnlyEventHandler;

        event StoreDirectoryPathNoPermission
            StoreDirectoryPathNoPermissionEventHandler;

        string CreateDirectoryIfNotExist(string directoryPath);
    }
}
