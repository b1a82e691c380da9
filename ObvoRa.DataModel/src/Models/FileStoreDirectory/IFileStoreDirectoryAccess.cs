/*
 * Declares one operation that opens a directory given its path.
 */
namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public interface IFileStoreDirectoryAccess
    {
        void OpenDirectory(string path);
    }
}
