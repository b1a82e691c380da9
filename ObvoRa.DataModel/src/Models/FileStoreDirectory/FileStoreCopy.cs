/*
 * Copies a source file into a destination folder under a name that does not clash with existing
 * files. If the copy throws, one of three events asks a subscriber for another directory, and the
 * copy is retried there. The loop continues until a copy succeeds, or until no subscriber or a
 * null answer leaves no directory to try, in which case the result is null. Exceptions outside the
 * handled kinds are logged as errors and rethrown.
 */
using System;
using System.IO;
using log4net;


namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class FileStoreCopy : IFileStoreCopy
    {
        /// <summary>
        /// Settable so a caller can replace the logger that the constructor creates for the
        /// concrete runtime type.
        /// </summary>
        public ILog Logger { get; set; }

        public event Delegates.StoreDirectoryPathIsIncorrect StoreDirectoryPathIsIncorrectEventHandler;
        public event Delegates.StoreDirectoryPathIsReadOnly StoreDirectoryPathIsReadOnlyEventHandler;
        public event Delegates.StoreDirectoryPathNoPermission StoreDirectoryPathNoPermissionEventHandler;

        public FileStoreCopy()
        {
            Logger = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// Returns the full path actually written, which may carry a " (n)" suffix or lie in a
        /// directory supplied by a handler. Returns null when nothing was copied.
        /// </summary>
        public string CopyFile(string sourceFilePath, string destinationFolderPath)
        {
            string storeFilePath = GetDestinetionFilePath(sourceFilePath, destinationFolderPath);
            // GetDestinetionFilePath gives null only when Path.GetFileName yields null, that is,
            // for a null source path.
            if (storeFilePath == null)
            {
                return null;
            }

            string tempStoreFilePath = storeFilePath;
            while (tempStoreFilePath != null)
            {
                try
                {
                    File.Copy(sourceFilePath, tempStoreFilePath);
                    return tempStoreFilePath;
                }
                catch (Exception ex)
                {
                    // These types derive from IOException, so they must be tested before the
                    // general IOException branch below, or they would be reported as read-only.
                    if (ex is DirectoryNotFoundException || ex is ArgumentException || ex is PathTooLongException || ex is FileNotFoundException || ex is NotSupportedException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathIsIncorrectEventHandler(tempStoreFilePath, ex);
                        // A null answer from the handler makes GetNewStoreFilePath return null,
                        // which ends the loop.
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
                    }
                    else if (ex is IOException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathIsReadOnlyEventHandler(tempStoreFilePath, ex);
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
                    }
                    else if (ex is UnauthorizedAccessException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathNoPermissionEventHandler(tempStoreFilePath, ex);
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
                    }
                    else
                    {
                        // Unclassified failures leave the loop and go to the caller.
                        Logger.Error(ex);
                        throw;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only the file name of the given path is used, so a full path from an earlier attempt
        /// works as well as the source path.
        /// </summary>
        private string GetDestinetionFilePath(string filePathToCopy, string storeDirectoryPath)
        {
            string fileName = Path.GetFileName(filePathToCopy);
            if (fileName == null)
            {
                return null;
            }

            return UniqueFileNameCreator.GetUniqueFileName( storeDirectoryPath, fileName);
        }

        /// <summary>
        /// Keeps the name from the last attempt. For example, after a failed "D:\a\x (1).txt" and
        /// new directory "E:\b", the next target is "E:\b\x (1).txt", or a further suffixed name if
        /// that exists.
        /// </summary>
        private string GetNewStoreFilePath(string newDirectoryPath, string storeFilePath)
        {
            if (newDirectoryPath == null || storeFilePath == null)
            {
                return null;
            }

            return GetDestinetionFilePath(storeFilePath, newDirectoryPath);
        }

        /// <summary>
        /// Returns the handler's chosen directory. With no subscriber it returns null, which stops
        /// retrying. With several subscribers, only the last one's return value is used.
        /// </summary>
        private string OnStoreDirectoryPathIsIncorrectEventHandler(string storeFilePath, Exception ex)
        {
            if (StoreDirectoryPathIsIncorrectEventHandler != null)
            {
                return StoreDirectoryPathIsIncorrectEventHandler(this, storeFilePath, ex);
            }
            return null;
        }

        private string OnStoreDirectoryPathIsReadOnlyEventHandler(string storeFilePath, Exception ex)
        {
            if (StoreDirectoryPathIsReadOnlyEventHandler != null)
            {
                return StoreDirectoryPathIsReadOnlyEventHandler(this, storeFilePath, ex);
            }
            return null;
        }

        private string OnStoreDirectoryPathNoPermissionEventHandler(string storeFilePath, Exception ex)
        {
            if (StoreDirectoryPathNoPermissionEventHandler != null)
            {
                return StoreDirectoryPathNoPermissionEventHandler(this, storeFilePath, ex);
            }
            return null;
        }
    }
}
