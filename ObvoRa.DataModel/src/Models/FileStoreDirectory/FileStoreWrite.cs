/*
 * Writes a byte array to a uniquely named file in a destination folder. If the write fails, it
 * asks subscribers through one of three events for another directory and retries there. It returns
 * the path written, or null when no directory is left to try. Unlike copying, no source file is
 * involved: the caller supplies the name and body directly. SecurityException is also routed to
 * the permission event here. Any other exception is logged as an error and rethrown.
 */
using System;
using System.IO;
using System.Security;
using log4net;


namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class FileStoreWrite : IFileStoreWrite
    {
        public ILog Logger { get; set; }

        public event Delegates.StoreDirectoryPathIsIncorrect StoreDirectoryPathIsIncorrectEventHandler;
        public event Delegates.StoreDirectoryPathIsReadOnly StoreDirectoryPathIsReadOnlyEventHandler;
        public event Delegates.StoreDirectoryPathNoPermission StoreDirectoryPathNoPermissionEventHandler;

        public FileStoreWrite()
        {
            Logger = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// The fileName argument is used as given. The collision suffix, such as "data (1).bin", is
        /// added by UniqueFileNameCreator before the first attempt.
        /// </summary>
        public string WriteFile( string fileName, string destinationFolderPath, byte[] fileBody)
        {
            string storeFilePath = GetDestinetionFilePath(fileName, destinationFolderPath);
            if (storeFilePath == null)
            {
                return null;
            }

            string tempStoreFilePath = storeFilePath;
            while (tempStoreFilePath != null)
            {
                try
                {
                    // File.WriteAllBytes would overwrite an existing file. The unique name chosen
                    // beforehand is what keeps earlier files intact.
                    File.WriteAllBytes(tempStoreFilePath, fileBody);
                    return tempStoreFilePath;
                }
                catch (Exception ex)
                {
                    // These exception types must stay ahead of the general IOException test, since
                    // most of them derive from it.
                    if (ex is DirectoryNotFoundException || ex is ArgumentException || ex is System.IO.PathTooLongException || ex is System.IO.FileNotFoundException || ex is System.NotSupportedException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathIsIncorrectEventHandler(tempStoreFilePath, ex);
                        // A null directory from the handler turns into a null path and ends the
                        // loop, so the method returns null.
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
                    }
                    else if (ex is IOException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathIsReadOnlyEventHandler(tempStoreFilePath, ex);
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
                    }
                    else if (ex is UnauthorizedAccessException || ex is SecurityException)
                    {
                        Logger.Debug(ex);
                        string newDirectoryPath = OnStoreDirectoryPathNoPermissionEventHandler(tempStoreFilePath, ex);
                        tempStoreFilePath = GetNewStoreFilePath(newDirectoryPath, tempStoreFilePath);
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
        /// Unlike the copy class, this takes a bare file name, so callers must strip any directory
        /// part first.
        /// </summary>
        private string GetDestinetionFilePath(string fileName, string storeDirectoryPath)
        {
            return UniqueFileNameCreator.GetUniqueFileName(storeDirectoryPath, fileName);
        }

        /// <summary>
        /// It takes the name from the last attempted path, which may already carry a " (n)" suffix,
        /// and makes it unique again in the new directory.
        /// </summary>
        private string GetNewStoreFilePath(string newDirectoryPath, string storeFilePath)
        {
            if (newDirectoryPath == null || storeFilePath == null)
            {
                return null;
            }

            string fileName = Path.GetFileName(storeFilePath);
            return GetDestinetionFilePath(fileName, newDirectoryPath);
        }

        /// <summary>
        /// No subscriber means null, which stops retrying. Otherwise the handler's returned
        /// directory is the next place tried.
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
