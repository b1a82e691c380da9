/*
 * Copies a source file into a destination folder and returns a string. It declares three events
 * for an incorrect, read-only or unpermitted store directory path, and handlers must be attached
 * before CopyFile is called to receive anything raised during that call.
 */
using ObvoRa.DataModel.Delegates;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public interface IFileStoreCopy
    {
        event StoreDirectoryPathIsIncorrect
            StoreDirectoryPathIsIncorrectEventHandler;

        event StoreDirectoryPathIsReadOnly
            StoreDirectoryPathIsReadOnlyEventHandler;

        event StoreDirectoryPathNoPermission
            StoreDirectoryPathNoPermissionEventHandler;

        string CopyFile(string sourceFilePath, string destinationFolderPath);
    }
}
