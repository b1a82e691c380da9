/*
 * Makes sure a directory exists, creating it if needed. If creation throws, one of three events
 * lets a subscriber supply a replacement path, which is then tried. The method returns the path
 * that exists in the end, or null once a handler returns null or no subscriber is attached.
 * Unclassified exceptions are logged as errors and rethrown.
 */
using System;
using System.IO;
using log4net;


namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class FileStoreDirectoryCreator : IFileStoreDirectoryCreator
    {
        public ILog Logger { get; set; }

        public event Delegates.StoreDirectoryPathIsIncorrect StoreDirectoryPathIsIncorrectEventHandler;
        public event Delegates.StoreDirectoryPathIsReadOnly StoreDirectoryPathIsReadOnlyEventHandler;
        public event Delegates.StoreDirectoryPathNoPermission StoreDirectoryPathNoPermissionEventHandler;

        public FileStoreDirectoryCreator()
        {
            Logger = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// The returned path can differ from the argument when a handler supplies a replacement, so
        /// callers should use the return value.
        /// </summary>
        public string CreateDirectoryIfNotExist(string directoryPath)
        {
            // If the directory already exists, it is returned without creating anything or raising
            // any event.
            if (Directory.Exists(directoryPath))
            {
                return directoryPath;
            }

            while (directoryPath != null)
            {
                try
                {
                    Directory.CreateDirectory(directoryPath);
                    return directoryPath;
                }
                catch (Exception ex)
                {
                    // These are IOException subtypes or argument errors. They are checked before
                    // the IOException branch, which would otherwise catch
                    // DirectoryNotFoundException and PathTooLongException.
                    if (ex is DirectoryNotFoundException || ex is ArgumentException || ex is PathTooLongException || ex is NotSupportedException)
                    {
                        Logger.Debug(ex);
                        // The handler's answer becomes the next path tried. A null answer ends the
                        // loop.
                        directoryPath = OnStoreDirectoryPathIsIncorrectEventHandler(directoryPath, ex);
                    }
                    else if (ex is IOException)
                    {
                        Logger.Debug(ex);
                        directoryPath = OnStoreDirectoryPathIsReadOnlyEventHandler(directoryPath, ex);
                    }
                    else if (ex is UnauthorizedAccessException)
                    {
                        Logger.Debug(ex);
                        directoryPath = OnStoreDirectoryPathNoPermissionEventHandler(directoryPath, ex);
                    }
                    else
                    {
                        Logger.Error(ex);
                        throw;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when nothing is subscribed. With multicast subscribers, the last handler's
        /// return value wins.
        /// </summary>
        private string OnStoreDirectoryPathIsIncorrectEventHandler(string directoryPath, Exception ex)
        {
            if (StoreDirectoryPathIsIncorrectEventHandler != null)
            {
                return StoreDirectoryPathIsIncorrectEventHandler(this, directoryPath, ex);
            }
            return null;
        }

        private string OnStoreDirectoryPathIsReadOnlyEventHandler(string directoryPath, Exception ex)
        {
            if (StoreDirectoryPathIsReadOnlyEventHandler != null)
            {
                return StoreDirectoryPathIsReadOnlyEventHandler(this, directoryPath, ex);
            }
            return null;
        }

        private string OnStoreDirectoryPathNoPermissionEventHandler(string directoryPath, Exception ex)
        {
            if (StoreDirectoryPathNoPermissionEventHandler != null)
            {
                return StoreDirectoryPathNoPermissionEventHandler(this, directoryPath, ex);
            }
            return null;
        }
    }
}
