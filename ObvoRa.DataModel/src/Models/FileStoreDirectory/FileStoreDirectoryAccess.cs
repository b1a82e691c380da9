/*
 * Locates the folder of the running assembly and starts a process on a directory path if that
 * directory exists.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class FileStoreDirectoryAccess : IFileStoreDirectoryAccess
    {
        public static string GetExeDir()
        {
            // The assembly Location goes through Uri and FileInfo. The result is null when
            // FileInfo reports no parent directory.
            Uri uri = new Uri(Assembly.GetExecutingAssembly().Location);
            FileInfo fileInfo = new FileInfo(uri.OriginalString);
            if (fileInfo.Directory == null)
            {
                return null;
            }

            return fileInfo.Directory.FullName;
        }

        public void OpenDirectory(string path)
        {
            // A missing directory is ignored silently and starts nothing.
            if (Directory.Exists(path))
            {
                Process.Start(path);
            }
        }
    }
}
