/*
 * Writes a byte array as a named file into a destination folder and returns a string. Its three
 * events match IFileStoreCopy and IFileStoreDirectoryCreator in name and delegate type, so one
 * class implementing all three can serve them with a single set of events.
 */
using ObvoRa.DataModel.Delegates;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public interface IFileStoreWrite
    {
        event StoreDirectoryPathIsIncorrect
            StoreDirectoryPathIsIncorrectEventHandler;

        event StoreDirectoryPathIsReadOnly
            StoreDirectoryPathIsReadOnlyEventHandler;

        event StoreDirectoryPathNoPermission
            StoreDirectoryPathNoPermissionEventHandler;

        string WriteFile(string fileName, string destinationFolderPath, byte[] fileBody);
    }
}
